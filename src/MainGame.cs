/*
 * Runs one stage of the scrolling game. StartGame needs stageIndex set first; it rebuilds the
 * scene, randomizes platform sprites and spawns water and mouse objects, and while isActive,
 * Update scrolls the camera, spikes and scoreboard right at Speed. CheckUnlock awards up to three
 * stars as Score reaches successive goals from Goal.GoalUnlock. LoseGame and CompleteGame hide the
 * stage and reuse the LostGame panel as the result screen; completion also saves stars, unlocks
 * the next stage in PlayerPrefs under stage-number keys and checks achievements.
 */
using UnityEngine;

public class MainGame : MonoBehaviour {
	public Transform Player;
	public Transform[] Stage;
	public Transform Background;
	public Transform Spikes, ScoreBoard;
	public Transform LostGame;
	public Transform CompleteSign;
	public Transform Pause;
	public Transform[] Unlock;
    public Sprite[] Platform;
    public Transform[] Dims; 

	public float Speed;
	public bool isActive;

	public int  Score;
	int StarCount;
	int GoalScore;

	public Transform HighScore;
	public Transform CurrentScore;
	public Transform StageLable;
	public Transform StageLable2;

	public Sprite Over;
	public Sprite Complete;
	public Sprite RetryOn, NextOn, MenuOn;
	public Sprite RetryOff, NextOff, MenuOff;

	internal int stageIndex;

    public Transform Mouse, FallingWater;
    public Transform RandObject;
    public void ResetPosition()
    {
		Camera.main.transform.position = new Vector3 (0, 0, -10);
        Background.position = new Vector2();
        // The view's half-width is orthographicSize times the aspect ratio, so the spikes' centre
        // sits half a sprite inside the left edge; their "spikes" child is placed two sprite
        // widths beyond the right edge.
        Spikes.position = new Vector3(Camera.main.transform.position.x - Camera.main.orthographicSize * Screen.width / Screen.height + Spikes.GetComponent<SpriteRenderer>().bounds.size.x / 2, -0.18f);
        Spikes.FindChild("spikes").position =
            new Vector3(Camera.main.transform.position.x + Camera.main.orthographicSize * Screen.width / Screen.height + 
            Spikes.GetComponent<SpriteRenderer>().bounds.size.x*2, 0.18f);

        // Puts the scoreboard flush with the top-right corner of the view by insetting it half its
        // size on each axis.
        float X = Camera.main.transform.position.x + Camera.main.orthographicSize * Screen.width / Screen.height - ScoreBoard.GetComponent<SpriteRenderer>().bounds.size.x / 2;
        float Y = Camera.main.transform.position.y + Camera.main.orthographicSize - ScoreBoard.GetComponent<SpriteRenderer>().bounds.size.y / 2;
        ScoreBoard.localPosition = new Vector2(X, Y);
        // stageIndex must be set before this call; the player starts at that stage's flag.
        Player.position = Stage[stageIndex].FindChild("flag").position;
    }
	
	public void PauseGame()
	{
		isActive = !isActive;
		Player.GetComponent<PlayerController> ().isActive = isActive;
		// The pause overlay shows whenever the game is inactive.
		Pause.gameObject.SetActive (!isActive);
	}

	// Update is called once per frame
    void Update()
    {
		if (LostGame.gameObject.activeInHierarchy)
			return;
		
		if (Input.GetKeyDown (KeyCode.Escape) && PlayerPrefs.GetInt("Tutorial") != 0)
		{
			PauseGame();
		}
		// The D key wipes every saved preference, including unlocked stages, stars, achievement
		// flags and the tutorial flag.
		if (Input.GetKeyDown(KeyCode.D))
		{
			PlayerPrefs.SetInt("Tutorial", 0);
			PlayerPrefs.DeleteAll();
		}

		if (!isActive)
        {
			return;
        }
		
        // All three move by the same amount each frame, so the offsets set in ResetPosition hold
        // while the view scrolls.
        Spikes.Translate(Vector2.right * Time.deltaTime * Speed);
        ScoreBoard.Translate(Vector2.right * Time.deltaTime * Speed);
		Camera.main.transform.Translate (Vector2.right * Time.deltaTime * Speed);
	}

    void FixedUpdate()
    {
		if (!isActive)
			return;

	    CurrentScore.GetComponent<TextMesh>().text = Score.ToString();
	    HighScore.GetComponent<TextMesh>().text = "/ " + GoalScore.ToString();
	}

	public void StartGame()
	{
		ResetPosition ();
		// CompleteSign now points to this stage's "Complete" child; CreateRandomObject uses its x
		// as the stage length.
		CompleteSign = Stage [stageIndex].FindChild ("Complete");
		
		Player.gameObject.SetActive (true);
		Player.GetComponent<PlayerController> ().isActive = true;
		Stage [stageIndex].gameObject.SetActive (true);
		Spikes.gameObject.SetActive (true);
		ScoreBoard.gameObject.SetActive (true);
		LostGame.gameObject.SetActive (false);
		LostGame.FindChild ("Retry").gameObject.SetActive (true);
		isActive = true;

		//random platform
		Transform[] trans = Stage [stageIndex].GetComponentsInChildren<Transform>();
		for (int i =0; i < trans.Length; i++)
		{
			// The int Range excludes 6, so Platform needs at least six sprites, and every child
			// with "obs" in its name needs a SpriteRenderer.
			if(trans[i].gameObject.name.Contains("obs"))
				trans[i].GetComponent<SpriteRenderer>().sprite = Platform[Random.Range(0,6)];
		}
        Score = 0;
		StarCount = 0;
        // GoalScore starts at the first star threshold; CheckUnlock moves it along the stage's
        // row.
        GoalScore = Goal.GoalUnlock[stageIndex, 0];     
        // The label is zero-padded below stage 10: index 4 gives "STAGE 05" and index 11 gives
        // "STAGE 12".
        StageLable.GetComponent<TextMesh>().text = stageIndex < 9 ? "STAGE 0" + (stageIndex + 1) : "STAGE " + (stageIndex + 1);
        StageLable2.GetComponent<TextMesh>().text = stageIndex < 9 ? "STAGE 0" + (stageIndex + 1) : "STAGE " + (stageIndex + 1);

		for (int i = 0; i < Unlock.Length; i++) {
			Unlock[i].GetComponent<UnlockEffect>().InitEffect();		
		}
		// Dims holds every transform of the stage so the end-of-game loops can switch on its "dim"
		// children.
		Dims = Stage [stageIndex].GetComponentsInChildren<Transform> ();
		SoundManager.PlayMusic ();

        CreateRandomObject();
		//Start Pause
		if (stageIndex == 0 && PlayerPrefs.GetInt("Tutorial") == 0)
		{
			// Stage 1 starts paused while the tutorial flag is 0, and Escape in Update won't
			// toggle the pause while that flag stays 0.
			PauseGame();
		}
    }

    void CreateRandomObject()
    {
        Transform[] trans = RandObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            if(trans[i].gameObject.name == "Mouse" || trans[i].gameObject.name == "Water")
                Destroy(trans[i].gameObject);
        }
        
        //Create Random Object
        int number;
        // The count runs from CompleteSign x/20 up to x/10, excluding x/10, and the objects are
        // spaced evenly so that the last one lands at CompleteSign's x; for x = 200 and number =
        // 10 they go at 20, 40, … 200. Below x = 20 both bounds are 0 and nothing spawns.
        number = Random.Range((int)(CompleteSign.position.x / 20), (int)(CompleteSign.position.x / 10));
        for (int i = 0; i < number; i++)
        {
            float X;
            X = CompleteSign.position.x / number;
            GameObject water = Instantiate(FallingWater.gameObject);
            water.transform.position = new Vector2(X * (i +1), FallingWater.position.y);
            water.name = "Water";
            water.transform.parent = RandObject;
            water.SetActive(true);
        }

        number = Random.Range((int)(CompleteSign.position.x / 20), (int)(CompleteSign.position.x / 10));
        for (int i = 0; i < number; i++)
        {
            float X;
            X = CompleteSign.position.x / number;
            GameObject mouse = Instantiate(Mouse.gameObject);
            mouse.transform.position = new Vector2(X * (i + 1), Mouse.position.y);
            mouse.SetActive(true);
            mouse.name = "Mouse";
            mouse.transform.parent = RandObject;
        }
    }

	public void LoseGame()
	{
		// ResetPosition returns the camera to x 0, so the panel placed at the camera's x is
		// centred in the view.
		ResetPosition ();
		//LostGame
		Player.gameObject.SetActive (false);
		Stage [stageIndex].gameObject.SetActive (false);
		Spikes.gameObject.SetActive (false);
		ScoreBoard.gameObject.SetActive (false);
		LostGame.gameObject.SetActive (true);

		LostGame.position = new Vector2(Camera.main.transform.position.x, LostGame.position.y);
		LostGame.FindChild ("UI").FindChild ("Title").GetComponent<SpriteRenderer>().sprite = Over;
		// The shared button is re-skinned as Retry because CompleteGame turns it into Next.
		LostGame.FindChild ("Retry").GetComponent<GameOver>().SubmitOn = RetryOn;
		LostGame.FindChild ("Retry").GetComponent<GameOver>().SubmitOff = RetryOff;
		LostGame.FindChild ("Retry").GetComponent<SpriteRenderer> ().sprite = RetryOff;
		LostGame.FindChild ("Retry").GetComponent<GameOver> ().status = GameOver.Status.Retry;

		LostGame.GetComponent<GameOver>().Lost();
		isActive = false;
		for (int i =0; i<Dims.Length; i++)
		{
			if(Dims[i].gameObject.name.Contains("dim"))
				Dims[i].gameObject.SetActive(true);
		}
	}

    public void CompleteGame()
    {
		ResetPosition ();
        
		//LostGame
		Player.gameObject.SetActive (false);
		Stage [stageIndex].gameObject.SetActive (false);
		Spikes.gameObject.SetActive (false);
		ScoreBoard.gameObject.SetActive (false);
		LostGame.gameObject.SetActive (true);
		
		LostGame.position = new Vector2(Camera.main.transform.position.x, LostGame.position.y);
		LostGame.FindChild ("UI").FindChild ("Title").GetComponent<SpriteRenderer>().sprite = Complete;
		LostGame.FindChild ("Retry").GetComponent<GameOver>().SubmitOn = NextOn;
		LostGame.FindChild ("Retry").GetComponent<GameOver>().SubmitOff = NextOff;
		LostGame.FindChild ("Retry").GetComponent<SpriteRenderer> ().sprite = NextOff;
		LostGame.FindChild ("Retry").GetComponent<GameOver> ().status = GameOver.Status.Next;
		
		LostGame.GetComponent<GameOver>().Complete(StarCount);
		if (stageIndex == Stage.Length - 1) 
		{
			LostGame.FindChild ("Retry").gameObject.SetActive(false);
		}
        isActive = false;

		// Key stageIndex+2 is the next stage; it is set to 1 only while it is still 0, so an
		// existing star record there is kept.
		if(PlayerPrefs.GetInt((stageIndex + 2).ToString()) == 0){
			PlayerPrefs.SetInt((stageIndex + 2).ToString(), 1);
		} 
		// The stored value is stars + 1 and only ever rises; stageIndex 2 with 2 stars sets key
		// "3" to 3 unless it already holds 3 or more.
		if (PlayerPrefs.GetInt ((stageIndex + 1).ToString ()) < StarCount + 1) 
		{
			PlayerPrefs.SetInt ((stageIndex + 1).ToString (), StarCount + 1);
			PlayerPrefs.Save();
		}
		CheckAchievement ();
		for (int i =0; i<Dims.Length; i++)
		{
			if(Dims[i].gameObject.name.Contains("dim"))
				Dims[i].gameObject.SetActive(true);
		}
    }

	void CheckAchievement()
	{
		//1 - complete more than half
		//2 - complete all stages
		//3 - 3 stars or more 1/3 stages
		//4 - 3 stars or more 2/3 stages
		//5 - all 3 star stages

		int completedStages = 0;
		int threeStarStages = 0;
		int leaderboardScore = 0;

		for (int i = 0; i < Stage.Length; i++) 
		{
			// A stage counts as completed once its completion has unlocked the next key; an unlocked
			// stage already stores 1.
			if(PlayerPrefs.GetInt((i + 2).ToString()) > 0)
				completedStages ++;
			// A value above 3 means all three stars; each stage adds 5 times its stored value, so
			// a three-star stage adds 20 and an unlocked stage with no stars adds 5.
			if(PlayerPrefs.GetInt((i + 1).ToString()) > 3)
				threeStarStages ++;
			leaderboardScore += 5 * PlayerPrefs.GetInt((i + 1).ToString());
		}
		GameCenter.SubmitScore (leaderboardScore);
        // The thresholds use integer division: with 20 stages, achievement 1 needs more than 10
        // completed, and achievements 3 and 4 need at least 6 and 13 three-star stages; each
        // "Archieve0N" flag stops a second submit.
        if (completedStages > Stage.Length / 2 && PlayerPrefs.GetInt("Archieve01") != 1)
        {
			GameCenter.SubmitAchievement(1);
            PlayerPrefs.SetInt("Archieve01", 1);
        }
        if (completedStages == Stage.Length && PlayerPrefs.GetInt("Archieve02") != 1)
        {
			GameCenter.SubmitAchievement(2);
            PlayerPrefs.SetInt("Archieve02", 1);
        }
		if (threeStarStages >= Stage.Length / 3 && PlayerPrefs.GetInt("Archieve03") != 1)
		{
			GameCenter.SubmitAchievement(3);
			PlayerPrefs.SetInt("Archieve03", 1);
		}
		if (threeStarStages >= Stage.Length * 2 /3 && PlayerPrefs.GetInt("Archieve04") != 1)
		{
			GameCenter.SubmitAchievement(4);
			PlayerPrefs.SetInt("Archieve04", 1);
		}
		if ( threeStarStages == Stage.Length && PlayerPrefs.GetInt("Archieve05") != 1)
		{
			GameCenter.SubmitAchievement(5);
			PlayerPrefs.SetInt("Archieve05", 1);
		}
	}

    internal void CheckUnlock()
    {
        // Score must equal the goal exactly. With goals 10, 20 and 30, reaching 10 gives star 1
        // and goal 20, reaching 20 gives star 2 and goal 30, and reaching 30 gives star 3 with the
        // goal left at 30; StarCount 3 then blocks further stars, so Goal.GoalUnlock needs three
        // columns per stage.
        if (Score == GoalScore && StarCount < 3)
        {
            Unlock[StarCount].GetComponent<UnlockEffect>().PlayEffect();
	        GoalScore = StarCount == 2 ? GoalScore : Goal.GoalUnlock[stageIndex, StarCount + 1];
            StarCount++;
        }
    }
}
