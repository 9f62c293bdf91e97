/*
 * Runs one round of throwing. After setup it spawns a ball 0.25 s later. A press in the lower half
 * of the canvas followed by an upward drag throws it. Ball callbacks then report floor and hoop
 * hits, pots and the end of the throw. Each pot is scored from the streak in numOfPots, and each
 * end of throw spawns a new ball until the score panel reports game over. Game over starts a chain
 * of popups: level-up, then share, then the trophy or game-over popup, linked by completion
 * callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour , BallInterface, ScorePanelInterface, WebGLVideoPlayerInterface {
	
	[SerializeField]
	private Transform							tempCameraTransf;
	
	[SerializeField]
	private Transform							tempTargetTransf;

	[SerializeField]
	private Transform							tempBallTransf;

	[SerializeField]
	private CameraController					cameraController;
	
	[SerializeField]
	private Hoop								hoop;

	[SerializeField]
	private EnvironmentParticle					environmentParticle;

	[SerializeField]
	private SoundController						bgSoundController;
	
	[SerializeField]
	private SceneFadeInOut						sceneFadeInOut;
	
	[SerializeField]
	private ScorePanel							scorePanel;
	
	[SerializeField]
	private GameObject							basketballPrefb;
	
	[SerializeField]
	private Text								txtWindStrenth;

	[SerializeField]
	private Image								arrowImage;

	[SerializeField]
	private Canvas								canvas;
	
	[SerializeField]
	private PausePopup							pausePopup;
	
	[SerializeField]
	private GameOverPopup						gameOverPopup;
	
	[SerializeField]
	private HelpPopup							helpPopup;
	
	[SerializeField]
	private LevelUpPopup						levelUpPopup;
	
	[SerializeField]
	private Popup								tropyPopup;

	[SerializeField]
	private FBSharePopup						fbSharePopup;

	[SerializeField]
	private GameObject							framePerSec;

	private SoundController						soundController;
	/// <summary>
	/// The ball currently in play. It is replaced by makeBall and destroyed on game over.
	/// </summary>
	private Ball								currBall;				
	private bool								isMouseDown;
	private Vector3								mouseStartPoint;
	private Vector3								windForce = Vector3.zero;
	/// <summary>
	/// Count of consecutive pots. It is reset to 0 on a miss, and it drives both the wind range and
	/// the pot score.
	/// </summary>
	private int									numOfPots;
	/// <summary>
	/// False while a ball is in flight or after game over. Update ignores all input then.
	/// </summary>
	private bool								userInteraction   = true;
	private LevelModel							currLevelData;
	private bool								hasUnlockAchivement;

	void Start () {
		initSetup();
		Invoke("makeBall", 0.25f);
	}
	
	void Update () {
		// A timeScale of 0 means the game is paused, so drags are ignored.
		if (!userInteraction || Time.timeScale == 0)
			return;

		// A drag is only tracked if it started inside the throw area, as decided by onMouseDown.
		if (!isMouseDown && Input.GetMouseButtonDown(0)) {
			isMouseDown = onMouseDown();
		}
		else if (isMouseDown && Input.GetMouseButtonUp(0)) {
			isMouseDown = false;
			onMouseUp();
		}
		else if (isMouseDown && Input.GetMouseButton(0)) {
			onMouseUpdate();
		}
	}

	void playButtonClickAudio(){
		soundController.Play("ButtonClick",1f);
	}

	void initSetup(){
		soundController				= gameObject.GetComponent<SoundController>();
		// Read once here, so level data stays fixed for the whole round even if the level changes
		// at game over.
		currLevelData				= Global.Instance.curLevelData;
		canvas.gameObject.SetActive(true);
		scorePanel.scorePanelDelegate = this;
		Utility.videoPlayerDelegate = this;
		scorePanel.Reset();
		levelUpPopup.setOnComplete (onLevelUpPopupClose);
		fbSharePopup.setOnComplete (onSharePopupClose);
		framePerSec.SetActive (Constants.showFPS);
	}
	
	/// <summary>
	/// Called by the score panel when the round ends. It stops input and removes the ball. The
	/// player's experience is updated with the score before the score is submitted. If a level was
	/// unlocked, the level-up popup opens first. Otherwise the share popup opens for a positive
	/// score, and the game-over popup opens directly for zero.
	/// </summary>
	public void ScorePanelHasGameOver(){
		userInteraction	=	false;
		if(currBall != null){
			currBall.destroyBall();
		}
		
		hasUnlockAchivement = Utility.UpdateExp(scorePanel.Score);
		
		submitScore();
		
		if(hasUnlockAchivement){
			soundController.Play("UnlockLevel",1f);
			Utility.DeviceVibrate();
			levelUpPopup.Show(currLevelData);
		}else{
			soundController.Play("Whistle",1f);
			if(scorePanel.Score > 0){
				fbSharePopup.Show();
			}else{
				gameOverPopup.Show(scorePanel.Score, scorePanel.HighScore);
			}
		}
	}

	void submitScore(){
		// Saves the high score for the current mode, then posts the current score to that mode's
		// leaderboard. Nothing happens unless the score panel says a submission is due.
		if (scorePanel.HasToSubmitScore) {
			GameType gType = Global.Instance.gameType;
			if(gType == GameType.Arcade){
				UserPreferences.HighScoreArcade = scorePanel.HighScore;
			}else{
				UserPreferences.HighScoreTimeSmash = scorePanel.HighScore;
			}
			SocialPlatformsHelper.SharedInstance.SubmitScore (scorePanel.Score, gType == GameType.Arcade?Constants.ArcadeLeaderboardId:Constants.TimeSmasherLeaderboardId);
		}
	}
	
	public void backBtnHandler(){
		playButtonClickAudio();
		sceneFadeInOut.LoadLevel("MainMenu");
	}
	
	public void pauseBtnHandler(){
		playButtonClickAudio();
		pausePopup.Show();
	}
	
	Vector3 getMousePosition()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
	}
	
	bool onMouseDown()
	{
		mouseStartPoint = getMousePosition();
		return ballContainsPoint(mouseStartPoint);
	}

	void onMouseUpdate(){

	}
	
	/// <summary>
	/// A throw needs more than 0.03 world units of drag and an upward component. A short tap or a
	/// downward swipe is ignored, and the ball stays ready.
	/// </summary>
	void onMouseUp()
	{
		helpPopup.Hide();
		var point = getMousePosition();
		var dragDistance = Vector3.Distance(point, mouseStartPoint);
		if (dragDistance > 0.03)
		{
			Vector3 throwDirection = point - mouseStartPoint;
			
			if(throwDirection.y > 0){
				throwBall(throwDirection);
			}
		}
	}
	
	/// <summary>
	/// Works from the screen mouse position divided by the canvas scale factor, which gives canvas
	/// units. The result is true when that position is below half the canvas height. Example: with
	/// scale 2 and canvas height 800, a press at screen y 700 gives 350 &lt; 400, so it is true.
	/// </summary>
	bool ballContainsPoint(Vector3 point){

		Vector3 inputMousePos = Input.mousePosition/canvas.scaleFactor;
		
		Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;

		return inputMousePos.y < (canvasSize.y/2f);
	}
	
	void throwBall(Vector3 direction){
		// Input stays off until makeBall spawns the next ball.
		userInteraction = false;
		txtWindStrenth.gameObject.SetActive(false);
		arrowImage.gameObject.SetActive(false);
		// The camera only follows when the ball reports that the throw was accepted.
		if(currBall.throwBall(direction,windForce,tempTargetTransf.position)){
			LeanTween.move(cameraController.MainCamera.gameObject, tempCameraTransf.position, 1.25f).setEase(LeanTweenType.easeOutSine);
			LeanTween.rotateX(cameraController.MainCamera.gameObject, 25,1.25f).setEase(LeanTweenType.easeOutSine);
		}
	}

	void makeBall(){
		// The wind is recalculated first, so the hoop net and the environment particles below get
		// the new windForce.x.
		updateWindStrenth();
		userInteraction = true;
		cameraController.ResetCamera(false);
		GameObject ballObj = GameObject.Instantiate(basketballPrefb,tempBallTransf.position,tempBallTransf.rotation);
		currBall				= ballObj.GetComponent<Ball>();
		currBall.ballDelegate	= this;
		hoop.AddCollider(ballObj, windForce.x);
		environmentParticle.updateWindDirection (windForce.x);
		if (Utility.ToShowHelp()) {
			helpPopup.Show (windForce.x);
		}
	}

	void updateWindStrenth(){
		// The wind range grows with the streak, up to a cap. With windMinRange 0.1, windDelta 0.05
		// and windMaxRange 1, four pots in a row give 0.3, and eighteen or more give the cap of 1.
		float windRange  = Mathf.Min(currLevelData.windMinRange + (currLevelData.windDelta * numOfPots),currLevelData.windMaxRange);
		
		float randomValue= UnityEngine.Random.Range(-windRange,windRange);
		if(randomValue != 0){
			txtWindStrenth.gameObject.SetActive(true);
			arrowImage.gameObject.SetActive(true);
			// The label shows five times the magnitude, and the arrow is mirrored for negative
			// wind. Example: -0.2 shows "1.00" with a mirrored arrow, and windForce.x becomes -14.
			txtWindStrenth.text			= (Mathf.Abs(randomValue)*5f).ToString("0.00");
			arrowImage.rectTransform.localScale = new Vector3(randomValue>0?1:-1, 1f, 1f);
		}else{
			txtWindStrenth.gameObject.SetActive(false);
			arrowImage.gameObject.SetActive(false);
		}
		windForce.x					= randomValue * 70;
	}

	/// <summary>
	/// Runs at the end of each throw. A miss resets the streak and puts out the hoop fire. A pot
	/// with no hoop contact lights the fire for the following shots. A pot that touched the hoop
	/// leaves the fire as it was.
	/// </summary>
	void updatePotData(Ball ball){
		bool hasPot				= ball.HasPot;
		bool isFlawlessShot		= ball.HitOnHoopCount == 0;
		if(!hasPot){
			numOfPots = 0;
			scorePanel.BallDidNotPot();
			hoop.IsHoopOnFire	= false;
		}else if(isFlawlessShot)
		{
			hoop.IsHoopOnFire	= true;
		}
	}
	
	public void ballDidHitHoop(Ball ball){
		soundController.Play("BallHitsHoop",1f);
	}
	
	/// <summary>
	/// The next ball is only spawned while the game is running. After game over, only the camera is
	/// reset.
	/// </summary>
	public void ballDidEndThrowing(Ball ball){
		updatePotData (ball);
		if(!scorePanel.IsGameOver){
			makeBall();
		}else{
			cameraController.ResetCamera(true);
		}
	}
	
	public void ballDidHitFloor(Ball ball, int hitCount){
		// Volume falls with each bounce, down to a floor. Hit 1 gives 1.0, hit 3 gives 0.6, and
		// hit 5 or later gives 0.2.
		float bounceAudioValue	= 0.2f * Mathf.Max((6-hitCount),1f);
		soundController.Play("bounce_sound_final",bounceAudioValue);
	}
	
	public void ballDidPot(Ball ball){
		// Incremented before scoring, so the base score 2 * numOfPots counts this shot.
		numOfPots++;
		
		cameraController.Shaking = true;
		bool isFlawlessShot			 = ball.HitOnHoopCount == 0;
		int localScore				 = 2 * numOfPots;
		float localTime				 = 5f;
		bool isThreeXCombo			 = numOfPots % 3 == 0 ;//Every third shot, show special effect animation 
		
		// The fire state comes from earlier throws, because updatePotData only runs at the end of
		// a throw.
		if(hoop.IsHoopOnFire){
			localScore *= 2;
			ball.MakeFireOnBall();
		}
		if(isFlawlessShot){
			Utility.DeviceVibrate();
			localScore *= 2; 
			hoop.HitFlawlessShot();
		}
		// The multipliers stack. A flawless third pot in a row with the hoop on fire scores 2*3=6,
		// doubled three times to 48.
		if(isThreeXCombo){
			localScore *= 2; 
			hoop.ThreeXCombo();
		}
		
		if(isThreeXCombo){
			soundController.Play("3xCombo",1f);
		}else{
			soundController.Play("Bhar",1f);
		}
		
		hoop.DidPotABall();
		addToScore(localScore,localTime,ball);
	}
	
	void addToScore(int points, float timeInSec, Ball ball){
		// Points are capped at 100 per pot. For example, a ninth streak pot with all bonuses would
		// be 144, but it adds 100.
		scorePanel.AddToScore(points < 100?points:100);
		// Only the Timesmash mode gains 5 s per pot.
		if(Global.Instance.gameType == GameType.Timesmash){
			scorePanel.AddTime(timeInSec);
		}
	}

	public void pausePopupResumeBtnHandler(){
		playButtonClickAudio();
		pausePopup.Hide();
	}
	
	public void pausePopupReplayBtnHandler(){
		pausePopup.Hide();
		replayBtnHandler ();
	}
	
	public void pausePopupMainMenuBtnHandler(){
		pausePopup.Hide();
		// Leaving through the pause menu still saves and posts the score.
		submitScore ();
		mainMenuBtnHandler();
	}

	public void levelUpOkBtnHandler(){
		playButtonClickAudio();
		levelUpPopup.Hide();
	}

	void showTropyPopup(){
		tropyPopup.Show();
	}

	public void tropyCenterBtnHandler(){
		playButtonClickAudio();
		tropyPopup.Hide();
		sceneFadeInOut.LoadLevel("TrophyCenter");
	}
	
	public void tropyLinkBtnHandler(){
		playButtonClickAudio();
		Utility.OpenURL (currLevelData.promotionLink);
	}
	
	public void tropyReplayBtnHandler(){
		tropyPopup.Hide();
		replayBtnHandler();
	}
	
	public void tropyMainMenuBtnHandler(){
		tropyPopup.Hide();
		mainMenuBtnHandler();
	}
	
	public void gameoverPopupReplayBtnHandler(){
		gameOverPopup.Hide();
		replayBtnHandler();
	}
	
	public void gameoverPopupMainMenuBtnHandler(){
		gameOverPopup.Hide();
		mainMenuBtnHandler();
	}

	void mainMenuBtnHandler(){
		playButtonClickAudio();
		sceneFadeInOut.LoadLevel("MainMenu");
	}
	
	void replayBtnHandler(){
		playButtonClickAudio();
		sceneFadeInOut.ReloadLevel();
	}

	//****************************************************called when user clicks Share ******************************
	public void shareBtnHandler(){
		playButtonClickAudio();
		// A zero score shows an alert instead of sharing.
		if (scorePanel.Score == 0) {
			AlertPopup.Show("Facebook Share", "You must score some points\r\nto share.", canvas.GetComponent<RectTransform> ());
			return;
		}
		shareScore ();
	}
	
	void shareScore(){
		// If the share service is not initialized, this starts initialization and returns.
		// OnInitComplete then calls shareScore again.
		if (!FBConnect.SharedInstance.IsInitialized) {
			FBConnect.SharedInstance.init(OnInitComplete);
			return;
		}
		
		int score = scorePanel.Score;
		string link = "http://hoops.tissotwatches.example/";
		string name = "Hoops by Syrarex";
		string picture = Constants.ServerBaseURL+"syrarex/images/appIcon.png";
		string caption = string.Empty;
		// Uses "point" for a score of 0 or 1 and "points" otherwise.
		string description = "I scored "+score+(score <= 1?" point":" points") +" in Hoops by Syrarex! Try and beat me!";
		FBConnect.SharedInstance.ShareFeed(link,description,name,caption,picture,onShareComplete);
	}
	
	void OnInitComplete()
	{
		shareScore ();
	}
	
	void onShareComplete(bool success){
		if (success) {
			// On success, the share popup is hidden when the alert completes. A failed share shows
			// nothing.
			AlertPopup ap = AlertPopup.Show ("Facebook", "Shared Successfully!", canvas.GetComponent<RectTransform> ());
			ap.setOnComplete (fbSharePopup.Hide);
		}
	}

	/// <summary>
	/// Second step after a level-up: play the level's promotion video, then offer sharing.
	/// </summary>
	void onLevelUpPopupClose(){
		playPromoVideo ();
		fbSharePopup.Show ();
	}
	/// <summary>
	/// Closing the share popup leads to the trophy popup after a level-up, and to the game-over
	/// popup otherwise.
	/// </summary>
	void onSharePopupClose(){
		if (hasUnlockAchivement) {
			tropyPopup.Show ();
		} else {
			gameOverPopup.Show (scorePanel.Score, scorePanel.HighScore);
		}
	}

	public void sharePopupOKBtnHandler(){
		shareScore ();
	}

	void playPromoVideo(){
		Utility.PlayVideo (currLevelData.promotionVideo, true);
	}

	public void webGLVideoPlayerVideoDidPlay(){
		bgSoundController.MuteBgMusic (true);
	}
	/// <summary>
	/// Music is unmuted only if the player has music switched on.
	/// </summary>
	public void webGLVideoPlayerVideoDidStop(){
		if (UserPreferences.IsMusicOn)
			bgSoundController.MuteBgMusic (false);
	}
}
