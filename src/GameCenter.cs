/*
 * Static helpers look up a scene object named GameCenter and forward to this component, which
 * reports achievements and scores through the Social API, shows the Play Games leaderboard, or
 * opens store URLs. If no such object exists, Find returns null and each helper throws.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;

public class GameCenter : MonoBehaviour {
	public static void ShowHighScore(){
		GameObject.Find("GameCenter").GetComponent<GameCenter>().HighScore();
	}
	public static void SubmitAchievement(int stage){
		GameObject.Find("GameCenter").GetComponent<GameCenter>().Achievement(stage);
	}
	public static void Rate(){
		GameObject.Find("GameCenter").GetComponent<GameCenter>().RateGame();
	}
	public static void More(){
		GameObject.Find("GameCenter").GetComponent<GameCenter>().MoreGame();
	}
	public static void SubmitScore(int score){
		GameObject.Find("GameCenter").GetComponent<GameCenter>().Score(score);
	}


	public void Achievement(int index){
		Debug.Log("Complete Stage " + index);
		// Only stages 1 to 5 map to an achievement, each reported as fully complete; other values
		// are only logged.
		switch(index)
		{
		case 1:
			// The callback ignores the result, so failed reports go unnoticed.
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_1" , 100f , (bool success) => {});
			break;
		case 2:
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_2" , 100f , (bool success) => {});
			break;
		case 3:
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_3" , 100f , (bool success) => {});
			break;
		case 4:
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_4" , 100f , (bool success) => {});
			break;
		case 5:
			Social.ReportProgress("ACHIEVEMENT_ID_STAGE_5" , 100f , (bool success) => {});
			break;
		}	

	}
	public void Score(int score){
		// Unlike HighScore, this submits without authenticating first.
		Social.ReportScore(score,"LEADERBOARD_ID" , (bool success) => {});
	}

	public void HighScore(){
		Debug.Log ("Show High Score");
		// The leaderboard UI is shown only after authentication succeeds; on failure nothing is
		// shown.
		Social.localUser.Authenticate((bool success) => {
			if(success){
				PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
			}
		});
	}
	public void MoreGame(){
		Debug.Log ("More Game");
		// The market scheme is handled by the Android store app.
		Application.OpenURL("market://search?q=pub:ZalreTec");
	}
	public void RateGame(){
		Debug.Log ("Rate Game");
		Application.OpenURL("market://details?id=com.zalretec.waterga");
	}

 }
