/*
 * Runs the menu scene: on start it loads the best score from the score file, or creates the file
 * holding 0, and then initialises ads; the buttons load the next scene in build order or open a
 * store page.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    void Start()
    {
        FetchData();
        AdsManager.InitAds();
    }

    public void OnPlayClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnShareClick()
    {
        Application.OpenURL("market://details?id=com.lorbeza.RollTheTube");
    }

    private void FetchData()
    {
        if (File.Exists(DirPath.FILE_PATH))
        {
            using (var sr = File.OpenText(DirPath.FILE_PATH))
            {
                var scoreString = sr.ReadLine();
                float score;

                // If the first line does not parse as a float, BestScore keeps its current value.
                if (float.TryParse(scoreString, out score))
                {
                    PlayerManager.BestScore = score;
                }
            }
        }
        else
        {
            //Create and save file
            var data = new UTF8Encoding(true).GetBytes("0");
            // PlayerManager.SaveScoreToFile writes only when this file exists, so creating it here
            // is what allows later saves.
            File.WriteAllBytes(DirPath.FILE_PATH, data);
            Debug.Log("Created File");
        }
    }
}
