using UnityEngine;

public class setupscene : MonoBehaviour {

	// 1 playing, 2 level complete, 3 game over
	public static int gameState;
	public static int tanksToKill;
	public static int score;
	public static GUIText scoreText;
	public static GUIText exitButton;

	public GUIText scoreLabel;
	public GUIText exitLabel;
	public enemytank enemy;
	bool ending;

	void Start () {
		scoreText = scoreLabel;
		exitButton = exitLabel;

		// One more enemy each level: two on level 1.
		tanksToKill = settings.gameLevel + 1;
		for (int i = 0; i < tanksToKill; i++) {
			enemytank tank = (enemytank) Instantiate(enemy, new Vector3(Random.Range(-8f, 8f), 0, Random.Range(-8f, 8f)), Quaternion.Euler(270, Random.Range(0, 360), 0));
			tank.moveType = 99;		//random
		}

		// The score carries over from level to level.
		if (settings.gameLevel == 1) score = 0;
		scoreText.text = "Score " + score;
		exitButton.enabled = false;
		gameState = 1;
	}

	void Update () {
		if (ending) return;
		if (gameState == 2) {
			ending = true;
			Invoke("nextLevel", 2);
		}
		if (gameState == 3) {
			ending = true;
			// Same default as settings shows on first run.
			if (score > PlayerPrefs.GetInt("high", 1000)) PlayerPrefs.SetInt("high", score);
			menu.showAd = true;
			Invoke("backToMenu", 2);
		}
	}

	void nextLevel () {
		settings.gameLevel++;
		if (settings.gameLevel > settings.maxLevel) Application.LoadLevel("menu");
		else Application.LoadLevel("playfield");
	}

	void backToMenu () {
		Application.LoadLevel("menu");
	}
}
