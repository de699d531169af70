/*
 * Reads sound, control and high-score preferences from PlayerPrefs on wake, shows the high score
 * in a TextMesh, and writes them back on quit. Static fields let other code read and change them;
 * Return restarts at level 1 in the playfield scene.
 */
using UnityEngine;

public class settings : MonoBehaviour {

    public static bool soundOn = true;
    public static int gameLevel = 1;
    public static int maxLevel = 20;
    public static int platformVersion;
    public static int controls;

    public GameObject highScore;
    static int highScoreValue;

    void Awake()
    {
        // Stops the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        getSettings();
    }

	void Start () {
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            startLevel();
        }
	}

    public static void startLevel()
    {
        gameLevel = 1;
        Application.LoadLevel("playfield");
    }

    void OnApplicationQuit()
    {
        saveSettings();
    }

    void OnGUI()
    {
       
    }

    public static void saveSettings()
    {
        // Sound is stored as 1 or 0; getSettings treats only 1 as on, and an unset key counts as
        // on.
        if (soundOn) PlayerPrefs.SetInt("sound", 1);
        else PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("controls", controls);

        PlayerPrefs.SetInt("high", highScoreValue);
    }

    void getSettings()
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            soundOn = true;
            AudioListener.volume = 1.0f;
        }
        else
        {
            soundOn = false;
            AudioListener.volume = 0.0f;
        }

        controls = PlayerPrefs.GetInt("controls", 1);
        // A platformVersion of 2 always overrides the saved scheme with 2.
        if (platformVersion == 2) controls = 2;

        // With no saved score, 1000 is shown.
        highScoreValue = PlayerPrefs.GetInt("high", 1000);
        highScore.GetComponent<TextMesh>().text = "High Score " + highScoreValue;
    }

    
}
