public interface FadeInOutInterface {
	void FadeInOutDidFadeIn();
	void FadeInOutlDidFadeOut();
}
