/*
 * Plays scripted rounds of the game scene and checks what they produce. Each test picks a game
 * type with start, then feeds GamePlayScene.Execute command strings such as wait, swipe, hit and
 * click through run. It then checks named scene objects, their Text labels, the popup list from
 * Status(), and the console lines the scene writes. The constructor resets stored preferences, the
 * level, the random seed and the console target, so every test begins from the same state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests {
	/// <summary>
	/// Upward drag starting low on the screen, used as the standard throw; the other swipes in the
	/// input test must not throw.
	/// </summary>
	const string Throw = "swipe 400 100 420 600";
	/// <summary>
	/// Receives all console output once the constructor redirects Console to it, so sounds,
	/// vibration and scene loads can be asserted as text.
	/// </summary>
	StringWriter log = new StringWriter();

	public GamePlayTests(){
		PlayerPrefs.DeleteAll();
		// Setting -1 makes the level follow stored experience, which DeleteAll has just cleared.
		Global.Instance.userLevel = -1;
		// A fixed seed makes the random wind the same on every run, so the wind and score
		// assertions stay repeatable.
		UnityEngine.Random.InitState(7);
		Console.SetOut(log);
	}

	static void start(GameType type){
		Global.Instance.gameType = type;
		GamePlayScene.Build();
	}

	string run(params string[] commands){
		// Clearing first means the returned string holds only the output of this call's commands.
		log.GetStringBuilder().Clear();
		foreach (string command in commands)
			GamePlayScene.Execute(command);
		return log.ToString();
	}

	/// <summary>
	/// Yields null when no object has that name; the object is assumed to carry a Text component.
	/// </summary>
	static string text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;
	/// <summary>
	/// Takes everything after the "popups: " marker in the status string; indexing [1] throws if
	/// the marker is absent.
	/// </summary>
	static string popups => GamePlayScene.Status().Split("popups: ")[1];
	static Ball ball => UnityEngine.Object.FindObjectOfType<Ball>();

	[Fact]
	public void RoundStartsWithFadeBallWindRainNetAndHelp(){
		start(GameType.Arcade);
		run("wait 0.2");
		Assert.Null(ball);
		Assert.NotNull(GameObject.Find("FadeImage"));
		run("wait 0.4");
		Assert.NotNull(ball);
		Assert.Null(GameObject.Find("FadeImage"));
		// The label shows the cloth acceleration divided by 140, times 5, to two decimals; an
		// acceleration of 28 gives 0.2 and the label "1.00".
		float wind = UnityEngine.Object.FindObjectOfType<Cloth>().externalAcceleration.x / 140f;
		Assert.Equal((Math.Abs(wind) * 5f).ToString("0.00"), text("WindText"));
		Assert.Equal((float)Math.Sign(wind), GameObject.Find("WindArrow").transform.localScale.x);
		// Rain appears on the left for zero or positive wind and on the right for negative wind,
		// never both.
		Assert.Equal(wind >= 0, GameObject.Find("LeftRain") != null);
		Assert.Equal(wind < 0, GameObject.Find("RightRain") != null);
		// The help hand must keep rotating, so its angle 0.3 seconds later has to differ.
		float hand = GameObject.Find("Hand").transform.rotation.eulerAngles.z;
		run("wait 0.3");
		Assert.NotEqual(hand, GameObject.Find("Hand").transform.rotation.eulerAngles.z);
	}

	[Fact]
	public void OnlyAnUpwardSwipeFromTheLowerHalfThrowsWhilePlaying(){
		start(GameType.Arcade);
		// Rejected gestures: a drag starting at y 700, a one-pixel drag, a downward drag, and the
		// standard throw while paused.
		run("wait 0.5", "swipe 400 700 400 1200", "swipe 400 100 401 101", "swipe 400 300 400 100",
			"click GamePlay pauseBtnHandler", Throw, "click GamePlay pausePopupResumeBtnHandler");
		Assert.NotNull(text("WindText"));
		// After a real throw the wind label is gone and the camera has moved to height 30 with a
		// 25 degree tilt.
		run(Throw, "wait 1.3");
		Assert.Null(text("WindText"));
		Assert.Null(GameObject.Find("HelpPopup"));
		Assert.Equal(30f, Camera.main.transform.position.y, 1);
		Assert.Equal(25f, Camera.main.transform.rotation.eulerAngles.x, 1);
	}

	[Fact]
	public void PotsScoreByStreakFireFlawlessAndThirdPotCappedAtHundred(){
		start(GameType.Arcade);
		// A net hit makes the phone vibrate, shakes the camera rig and spawns pot particles.
		Assert.Contains("Vibrate", run("wait 0.5", Throw, "hit net", "wait 0.1"));
		Assert.NotEqual(0f, GameObject.Find("CameraRig").transform.localPosition.x);
		Assert.NotNull(GameObject.Find("PotParticle"));
		run("wait 3", Throw, "hit hoop", "hit net");
		// Two pots, the second of them touching the rim, give 12 points and set the ball on fire.
		Assert.Equal("12", text("ScoreText"));
		Assert.NotNull(GameObject.Find("BallFire"));
		Assert.Contains("Sound 3xCombo", run("wait 3.1", Throw, "hit net", "wait 3.1"));
		// The third pot adds 48 points, for 60 in total, and the camera shake has settled back to
		// zero.
		Assert.Equal("60", text("ScoreText"));
		Assert.Equal(0f, GameObject.Find("CameraRig").transform.localPosition.x);
		for (int i = 4; i <= 9; i++)
			run(Throw, "hit net", "wait 3.1");
		// Pots four to nine add 388 more points, ending at 448.
		Assert.Equal("448", text("ScoreText"));
	}

	[Fact]
	public void MissesEndArcadeAtThreeResetTheStreakAndPutOutTheFire(){
		start(GameType.Arcade);
		// Three misses in a row end the arcade round with a whistle and a game-over popup showing
		// 0.
		string end = run("wait 0.5", Throw, "wait 3.1", Throw, "wait 3.1", Throw, "wait 3.1");
		Assert.Contains("Sound Whistle", end);
		Assert.Equal("GameOverPopup", popups.Trim());
		Assert.Equal("0", text("GameOverScore"));

		run("click GamePlay gameoverPopupReplayBtnHandler", "wait 1", Throw, "hit net", "wait 3.1");
		Assert.NotNull(GameObject.Find("HoopFire"));
		run(Throw, "wait 3.1");
		Assert.Null(GameObject.Find("HoopFire"));
		// One miss after the replay puts out the hoop fire, and the status label counts down to 2.
		Assert.Equal("2", text("StatusText"));
		run(Throw, "hit net", "wait 3.1");
		// The score of 8 comes from two pots with a miss between them, so the streak was reset.
		Assert.Equal("8", text("ScoreText"));
	}

	[Fact]
	public void WindRangeGrowsWithTheStreakAndShrinksAfterAMiss(){
		start(GameType.Arcade);
		run("wait 0.5");
		bool grew = false;
		for (int pots = 0; pots < 8; pots++) {
			float label = float.Parse(text("WindText"));
			// The label is at most 5 × (0.1 + 0.05 × pots); with no pots the limit is 0.5, and
			// after seven pots it is 2.25. The extra 0.005 allows for rounding to two decimals.
			Assert.True(label <= 5f * (0.1f + 0.05f * pots) + 0.005f);
			grew |= label > 0.5f;
			run(Throw, "hit net", "wait 3.1");
		}
		Assert.True(grew);
		run(Throw, "wait 3.1");
		// One miss brings the wind back within the no-streak limit of 0.5.
		Assert.True(float.Parse(text("WindText")) <= 0.5f);
	}

	[Fact]
	public void SoundsForRimBouncesPotAndButtons(){
		start(GameType.Arcade);
		string sounds = run("wait 0.5", Throw, "hit hoop", "hit floor", "hit floor", "hit floor", "hit floor", "hit floor", "hit floor", "hit net",
			"click GamePlay pauseBtnHandler");
		Assert.Contains("Sound BallHitsHoop volume 1.0", sounds);
		// Each floor bounce is 0.2 quieter than the one before, and the volume stops falling at
		// 0.2. Trim removes the line-ending characters that the capture group picks up.
		Assert.Equal("1.0 0.8 0.6 0.4 0.2 0.2", string.Join(" ", Regex.Matches(sounds, "bounce_sound_final volume (.*)").Select(m => m.Groups[1].Value.Trim())));
		Assert.Contains("Sound Bhar", sounds);
		Assert.Contains("Sound ButtonClick", sounds);
	}

	[Fact]
	public void TimeSmashClockRunsDownGainsFivePerPotAndEndsAtZero(){
		start(GameType.Timesmash);
		run("wait 10");
		// The clock starts at 30, so 20 seconds remain after waiting 10.
		Assert.Equal("20", text("StatusText"));
		run(Throw, "hit net");
		// Each pot adds five seconds to the clock.
		Assert.Equal("25", text("StatusText"));
		run("wait 24");
		Assert.Equal("1", text("StatusText"));
		// The clock reaching zero blows the whistle and brings up the share popup.
		Assert.Contains("Whistle", run("wait 1"));
		Assert.Contains("SharePopup", popups);
	}

	[Fact]
	public void PassingTheHighScoreShowsTheBadgeOnceAndStoresIt(){
		UserPreferences.HighScoreArcade = 5;
		start(GameType.Arcade);
		run("wait 0.5", Throw, "hit net");
		// The first pot does not pass the stored high score of 5; the second pot does and shows
		// the badge, and the third pot does not show it again.
		Assert.Null(GameObject.Find("HighScoreBadge"));
		run("wait 3.1", Throw, "hit net");
		Assert.NotNull(GameObject.Find("HighScoreBadge"));
		run("wait 3.1", Throw, "hit net");
		Assert.Null(GameObject.Find("HighScoreBadge"));
		// Three misses end the round, and the final 68 is sent to the arcade leaderboard and
		// stored.
		Assert.Contains("Leaderboard arcade_high_scores: 68", run("wait 3.1", Throw, "wait 3.1", Throw, "wait 3.1", Throw, "wait 3.1"));
		Assert.Equal(68, UserPreferences.HighScoreArcade);

		start(GameType.Timesmash);
		Assert.Contains("Leaderboard time_smash_high_scores: 4", run("wait 0.5", Throw, "hit net", "click GamePlay pauseBtnHandler",
			"click GamePlay pausePopupMainMenuBtnHandler", "wait 1"));
		Assert.Equal(4, UserPreferences.HighScoreTimeSmash);
		// The whole log is read here, because it still holds the output of the previous run call.
		Assert.Contains("LoadLevel MainMenu", log.ToString());
	}

	[Fact]
	public void LevelUpChainsVideoWithMusicMutedShareAndTrophy(){
		UserPreferences.UserExp = 90;
		start(GameType.Arcade);
		// Starting at 90 experience, two pots followed by three misses are enough to gain a level.
		Assert.Contains("Sound UnlockLevel", run("wait 0.5", Throw, "hit net", "wait 3.1", Throw, "hit net", "wait 3.1",
			Throw, "wait 3.1", Throw, "wait 3.1", Throw, "wait 3.1"));
		Assert.Equal("LevelUpPopup", popups.Trim());
		Assert.Equal("1", text("LevelText"));
		string video = run("click GamePlay levelUpOkBtnHandler");
		// Music is muted while the level-up movie plays and unmuted afterwards.
		Assert.Matches("BackgroundMusic muted\\s+Movie .*\\s+BackgroundMusic unmuted", video);
		Assert.Equal("SharePopup", popups.Trim());
		run("click SharePopup Hide");
		// Closing the share popup leads on to the trophy popup.
		Assert.Equal("TrophyPopup", popups.Trim());
		Assert.Contains("OpenURL", run("click GamePlay tropyLinkBtnHandler"));
	}

	[Fact]
	public void SharingNeedsPointsPostsTheScoreAndItsAlertClosesTheSharePopup(){
		start(GameType.Arcade);
		Assert.DoesNotContain("Facebook", run("wait 0.5", "click GamePlay shareBtnHandler"));
		// Sharing at zero points posts nothing and shows an alert instead.
		Assert.Equal("You must score some points\r\nto share.", text("AlertMessage"));
		run("click AlertPopup Hide", Throw, "hit net", "wait 3.1", Throw, "wait 3.1", Throw, "wait 3.1", Throw, "wait 3.1");
		// The posted text carries the final score of 4.
		Assert.Contains("I scored 4 points", run("click GamePlay sharePopupOKBtnHandler"));
		Assert.Equal("Shared Successfully!", text("AlertMessage"));
		run("click AlertPopup Hide");
		Assert.Equal("GameOverPopup", popups.Trim());
	}

	[Fact]
	public void PauseStopsTimeAndInputAndReplayReloads(){
		start(GameType.Timesmash);
		// While paused, two seconds pass and a throw is sent; neither the clock nor the round
		// state changes.
		run("wait 0.4", "click GamePlay pauseBtnHandler", "wait 2", Throw);
		Assert.Equal("30", text("StatusText"));
		Assert.NotNull(text("WindText"));
		run("click GamePlay pausePopupResumeBtnHandler", "wait 1");
		Assert.Equal("29", text("StatusText"));
		// Replay from the pause popup loads the GamePlay level again, and the clock is back at 30.
		Assert.Contains("LoadLevel GamePlay", run("click GamePlay pauseBtnHandler", "click GamePlay pausePopupReplayBtnHandler", "wait 0.6"));
		Assert.Equal("30", text("StatusText"));
	}

	[Fact]
	public void SceneChangesFadeToBlackBeforeLoading(){
		start(GameType.Arcade);
		// 0.2 seconds after pressing back, the fade is still in progress and no level has been
		// loaded yet.
		Assert.DoesNotContain("LoadLevel", run("wait 1", "click GamePlay backBtnHandler", "wait 0.2"));
		Assert.InRange(GameObject.Find("FadeImage").GetComponent<Image>().color.a, 0.2f, 0.9f);
		// Called directly instead of through run, so the log is not cleared and the MainMenu load
		// stays readable.
		Assert.False(GamePlayScene.Execute("wait 1"));
		Assert.Contains("LoadLevel MainMenu", log.ToString());
	}

	[Fact]
	public void EffectsPopInRiseCircleTheRimAndGo(){
		start(GameType.Arcade);
		run("wait 0.5", Throw, "hit net", "wait 0.5");
		Transform flawless = GameObject.Find("FlawlessText").transform;
		// Half a second after the pot, the flawless text has risen to height 46.36 and grown to
		// three times its scale.
		Assert.Equal(46.36f, flawless.position.y, 2);
		Assert.Equal(3f, flawless.localScale.x, 2);
		Assert.Equal(-360f, GameObject.Find("HighScoreImage").transform.rotation.eulerAngles.z, 1);
		run("wait 1.6");
		Assert.Null(GameObject.Find("FlawlessText"));
		Assert.NotNull(GameObject.Find("HighScoreBadge"));
		run("wait 0.5");
		Assert.Null(GameObject.Find("HighScoreBadge"));
		run("wait 0.5");
		Vector3 fire = GameObject.Find("HoopFireParticle").transform.localPosition;
		run("wait 0.2");
		Vector3 later = GameObject.Find("HoopFireParticle").transform.localPosition;
		// The hoop fire particle circles at radius 4.6 around its parent.
		Assert.Equal(4.6f, later.magnitude, 2);
		// The angle difference is wrapped into the range 0 to 2π; for example, 0.517 − 5.8 + 6.283
		// = 1.0, so the particle turns one radian in 0.2 seconds.
		Assert.Equal(1.0, (Math.Atan2(later.z, later.x) - Math.Atan2(fire.z, fire.x) + 2 * Math.PI) % (2 * Math.PI), 2);
	}
}
