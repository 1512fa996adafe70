/*
 * Drives a round's lifecycle. GameStart starts spawning and music; Scoring updates the score text,
 * sound and sky while the round is live; GameOver stops music and spawning, hides the player and
 * shows the results. Restart and GoHome may show an ad, deactivate pooled objects and load a
 * scene. PauseGame and ResumeGame stop and restore time through Time.timeScale, and isGame blocks
 * scoring and pausing after game over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public Text scoreText;
    public GameObject GameOverManager;
    public GameObject OpenYourEye;
    public Text finalScoreText;
    public Text topScoreText;
    public SpawnController spawnController;
    public SkyController skyController;
	public AudioSource scoringAudioSource;          // scoring audio source
    public float gameSpeed;                         // initial game speed
    public GameObject ResumePanel;
    public GameObject PauseButton;
    public GameObject ResumeButton;
	public AudioSource awakeAudioSource;
	public int[] stageParameters = new int[] { 60, 120, 180 };
	public int[] stageSmootherParameters = new int[] {70, 80, 110, 130};
    private AudioSource bgm;

    /// <summary>
    /// Static, so it outlives scene loads; this class only ever sets it to true.
    /// </summary>
    public static bool gameStart = false;
    bool isGame = true;

    /// <summary>
    /// Check whether ingame or not.
    /// </summary>
    public void Scoring(int score)
    {
        // Scores that arrive after GameOver are ignored.
        if (isGame)
        {
            scoreText.text = score.ToString();
            scoringAudioSource.Play();
            skyController.GetScore(score);
        }
    }

    /// <summary>
    /// Start game : spawn bulidings, play bgm.
    /// </summary>
    public void GameStart()
    {
        spawnController.Spawn(gameSpeed);
        gameStart = true;
        // bgm is assigned in Start, so GameStart has to come after Start has run.
        bgm.Play();
    }

    /// <summary>
    /// Game over : stop spawn, stop bgm, return high score.
    /// </summary>
    public void GameOver(GameObject player)
    {
        bgm.Stop();
        isGame = false;
		awakeAudioSource.Play();
        spawnController.StopSpawning();
        player.SetActive(false);
        AnimateGameOver();
    }

    /// <summary>
    /// Game over : animation, return high score.
    /// </summary>
    void AnimateGameOver()
    {
        HandleFinalScore();
        scoreText.text = string.Empty;
		OpenYourEye.SetActive(true);
        GameOverManager.SetActive(true);
    }

    void ShowAdmob()
    {
    }

    /// <summary>
    /// Restart.
    /// </summary>
    public void Restart()
    {
        GetComponent<UnityAds>().ShowAd();
        Singleton<ObjectPoolingManager>.Instance.DeactivateAllObject();
        SceneManager.LoadScene("Inception");
    }

    /// <summary>
    /// Go to Home.
    /// </summary>
    public void GoHome()
    {
        GetComponent<UnityAds>().ShowAd();
        Singleton<ObjectPoolingManager>.Instance.DeactivateAllObject();
        SceneManager.LoadScene("Home");
    }

    /// <summary>
    /// Return high score by saving it if new record.
    /// </summary>
    void HandleFinalScore()
    {
        int sc = ScoreManager.score;
        int topScore = PlayerPrefs.GetInt("highscore", 0);
        // The top score shown is the earlier record even when beaten: with an old record of 10 and
        // a score of 12, 12 is saved, the final score shows 12 and the top score shows 10.
        if (sc > topScore)
        {
            PlayerPrefs.SetInt("highscore", sc);
            PlayerPrefs.Save();
            SocialAPIController.Instance.Score(sc);
        }
        finalScoreText.text = sc.ToString();
        topScoreText.text = topScore.ToString();
    }

    void Start()
    {
        bgm = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void PauseGame()
    {        
        if (isGame)
        {
            // A time scale of 0 also halts physics and the WaitForSeconds-based spawn loops, since
            // these use scaled time.
            Time.timeScale = 0;
            ResumePanel.SetActive(true);
            PauseButton.SetActive(false);
            ResumeButton.SetActive(true);
        }

    }

    public void ResumeGame()
    {
        // Unlike pausing, resuming is not gated by isGame.
        Time.timeScale = 1;
        ResumePanel.SetActive(false);
        PauseButton.SetActive(true);
        ResumeButton.SetActive(false);

    }
}
