/*
 * Runs one game. It starts paused until the first touch, then adds score each physics step, and
 * raises both the level and the obstacle speed when the score reaches the level target. On death
 * it saves the best score, explodes the player and loads the next scene after 3 seconds. The
 * static Score, Die and Pause values are shared with the obstacle and tube scripts through
 * isPlaying. To continue after death, the score and level are stored in PlayerData, a rewarded-ad
 * scene loads, and the next Awake restores them.
 */
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public Text ScoreText;
    public Text LevelScoreText;
    public Text BestScoreText;
    public Slider ScoreSlider;
    public Image Arrows;
    public GameObject Mask;
    public GameObject ContinuePanel;
    public GameObject ExplosionPrefab;
    public GameObject Player;

    private const int FIRST_LEVEL = 15;
    private const int ADS_SCENE = 2;

    public PlayerData playerData;

    private Camera cam;
    private int lastColor;

    public static float Score { get; set; }
    public static float BestScore { get; set; }
    public static bool Die { get; set; }
    private bool firstTimeDie { get; set; }
    public static bool Pause { get; set; }
    public static bool isPlaying => !Pause && !Die;

    private bool enableContinue;

    /// <summary>
    /// Continue is offered only past 50 points and only once per run, because Awake clears
    /// enableContinue after a rewarded ad.
    /// </summary>
    private bool AskToContinue => Score > 50 && enableContinue;
    

    private void Awake()
    {
        Die = false;
        // Pause starts true so nothing moves until CheckStart sees the first touch.
        Pause = firstTimeDie = enableContinue = true;

        Score = PlayerData.Score;
        // Speed is static and keeps the last run's value, including the 0.1 set on collision,
        // until it is reset here.
        ObstacleMovement.ResetSpeed();

        if (AdsManager.IsReward)
        {
            AdsManager.AdName = string.Empty;
            enableContinue = false;
        }


        InitScoreSlider(PlayerData.Level);
        InitCamera();

        BestScoreText.text = $"Best: {(int) BestScore}";
    }

    private void InitScoreSlider(int level = FIRST_LEVEL)
    {
        LevelScoreText.text = level.ToString();
        ScoreSlider.maxValue = level;
        ScoreSlider.value = Score;
        ScoreText.text = PlayerData.Score.ToString();
    }

    private void InitCamera()
    {
        cam = FindObjectOfType<Camera>();
        lastColor = -1;
    }

    void Update()
    {
        CheckStart();
        CheckDied();
    }

    void CheckStart()
    {
        // Once Arrows is destroyed it compares as null, so the pause is toggled only on the first
        // touch.
        if (Input.touchCount > 0 && !isPlaying && Arrows)
        {
            Destroy(Arrows);
            OnPauseClick();
        }
    }

    void CheckDied()
    {
        // firstTimeDie makes the death handling run once, even though Die stays true every frame
        // afterwards.
        if (Die && firstTimeDie)
        {
            OnRestartClick();
        }
    }

    public void OnContinueClick()
    {
        PlayerData.Score = (int)Score;
        // The level target is kept only in LevelScoreText, so it is parsed back from that text.
        int.TryParse(LevelScoreText.text, out PlayerData.Level);
        AdsManager.AdName = AdsManager.REWARD_VIDEO;
        SceneManager.LoadScene(ADS_SCENE);
    }
    void FixedUpdate()
    {
        if (!isPlaying) return;

        //Add Score 
        UpdateScore();
    }

    void UpdateScore()
    {
        Score += .05f;
        int score = (int) Score;

        ScoreSlider.value = Score;
        ScoreText.text = score.ToString();

        if (Score > BestScore)
        {
            BestScore = Score;
        }

        int levelScore;
        // Reaching the target triples it: 15 becomes 45, then 135.
        if (int.TryParse(LevelScoreText.text, out levelScore) && Score >= levelScore)
        {
            NextLevel(levelScore);
        }

        BestScoreText.text = $"Best: {(int) BestScore}";
    }

    private void NextLevel(int levelScore)
    {
        levelScore *= 3;

        LevelScoreText.text = levelScore.ToString();
        ScoreSlider.maxValue = levelScore;
        ChangeBackgroundColor();
        // Each level subtracts 0.18 from the speed: -0.4, then -0.58, then -0.76, so obstacles
        // move faster.
        ObstacleMovement.Speed -= 0.18f;
    }

    private void ChangeBackgroundColor()
    {
        cam.backgroundColor = GenerateRandomColor();
    }

    private Color GenerateRandomColor()
    {
        int randomColor;

        do
        {
            // Retries until the pick differs from lastColor, so two levels in a row never share a
            // background; lastColor starts at -1, so any color can come first.
            randomColor = Random.Range(0, 5);
        } while (randomColor == lastColor);

        lastColor = randomColor;

        switch (randomColor)
        {
            case 0:
                return new Color(0.75f, 0.99f, 0.73f);
            case 1:
                return new Color(0.85f, 0.7f, 0.8f);
            case 2:
                return new Color(0.3f, 0.7f, 0.8f);
            case 3:
                return new Color(0.17f, 0.32f, 0.43f);
            case 4:
                return new Color(0.9f, 0.8f, 0.4f);
            default:
                return Color.black;
        }
    }

    public void SaveScoreToFile()
    {
        // Writes only once MenuManager has created the file, and replaces its whole content with
        // the best score text.
        if (!File.Exists(DirPath.FILE_PATH)) return;

        var data = new UTF8Encoding(true).GetBytes(BestScore.ToString());
        File.WriteAllBytes(DirPath.FILE_PATH, data);
    }

    public void OnPauseClick()
    {
        Pause = !Pause;
    }

    public void OnRestartClick()
    {
        firstTimeDie = false;

        SaveScoreToFile();
        Explode();
        NextScene();
    }

    void NextScene()
    {
        Mask.SetActive(true);
        if (AskToContinue)
        {
            ContinuePanel.SetActive(true);
        }

        StartCoroutine(LoadScene());
    }

    void Explode()
    {
        Instantiate(ExplosionPrefab);
        Destroy(Player);
    }

    static IEnumerator LoadScene()
    {
        // If continue loads another scene during this wait, the coroutine stops with this object,
        // so PlayerData keeps the saved score.
        yield return new WaitForSeconds(3f);
        PlayerData.Reset();
        // Reading ShowAd advances the AdsManager play counter once for each game over.
        if (AdsManager.ShowAd)
        {
            SceneManager.LoadScene(ADS_SCENE);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("oq");
        SaveScoreToFile();
    }

    /// <summary>
    /// Pauses the game when the app goes to the background, and toggles it only when the state
    /// actually differs and the first touch has removed the arrows.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause != Pause && !Arrows) OnPauseClick();
    }
}
