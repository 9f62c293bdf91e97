public interface ScorePanelInterface {
	void ScorePanelHasGameOver();
}
