public interface WebGLVideoPlayerInterface {
	void webGLVideoPlayerVideoDidPlay();
	void webGLVideoPlayerVideoDidStop();
}
