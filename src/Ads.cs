using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene shown between runs to play a video ad, then always returns to the game scene.
/// </summary>
public class Ads : MonoBehaviour
{
    private const int GAME_SCENE = 1;
    private int times;

    void Start()
    {
        times = 0;
        ShowAdWhenReady();
    }

    /// <summary>
    /// Polls once a second; after about 11 failed checks it gives up and loads the game scene
    /// instead of waiting forever. Once the ad is ready it is shown.
    /// </summary>
    IEnumerator WaitForAd(string adName = "")
    {
        while (!Advertisement.IsReady(adName))
        {
            if (times++ > 10)
            {
                LoadGameScene();
            }

            yield return new WaitForSeconds(1);
        }

        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(adName, options);
    }

    void ShowAdWhenReady()
    {
        StartCoroutine(WaitForAd(AdsManager.AdName));
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        // Every result, including a failed or skipped ad, leads back to the game.
        LoadGameScene();
    }

    private void LoadGameScene()
    {
        SceneManager.LoadScene(GAME_SCENE);
    }
}
