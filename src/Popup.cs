using UnityEngine;

/// <summary>
/// A popup that may pause the game while it shows, and calls back once it is hidden.
/// </summary>
public class Popup : MonoBehaviour {
	
	private bool					pausedGame;
	private System.Action			onComplete;
	
	public virtual void Show(){
		Show(true);
	}
	
	public void Show(bool pauseGame){
		gameObject.SetActive(true);
		pausedGame = pauseGame;
		if(pauseGame){
			Time.timeScale = 0f;
		}
	}
	
	/// <summary>
	/// Resumes the game only if this popup paused it.
	/// </summary>
	public void Hide(){
		gameObject.SetActive(false);
		if(pausedGame){
			pausedGame = false;
			Time.timeScale = 1f;
		}
		DidHide();
		if(onComplete != null){
			onComplete();
		}
	}
	
	protected virtual void DidHide(){
	}
	
	public void setOnComplete(System.Action onComplete){
		this.onComplete = onComplete;
	}
}
