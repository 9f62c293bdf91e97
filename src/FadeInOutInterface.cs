public interface FadeInOutInterface {
	void FadeInOutDidFadeIn();
	void FadeInOutDidFadeOut();
}
