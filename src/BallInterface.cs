public interface BallInterface {
	void ballDidHitHoop(Ball ball);
	void ballDidHitFloor(Ball ball, int hitCount);
	void ballDidPot(Ball ball);
	void ballDidEndThrowing(Ball ball);
}
