/*
 * Shows a Unity ad only once a static counter, fed more heavily by higher scores, reaches 30. The
 * ad then waits until the service is initialized and ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
    /// <summary>
    /// Static, so it keeps adding up across scene loads.
    /// </summary>
    static int count = 0;

    public void ShowAd()
    {
        if (ScoreManager.score < 1)
            return;
        if (ScoreManager.score < 3)
        {
            count += 3;
        }
        else if (ScoreManager.score < 10)
        {
            count += 6;
        }
        else if (ScoreManager.score < 20)
        {
            count += 10;
        }else if(ScoreManager.score <30)
        {
            count += 15;
        }else
        {
            count += 27;
        }

        // At a score of 5 each call adds 6, so the fifth call reaches 30 and shows an ad; a score
        // of 0 adds nothing.
        if (count < 30)
        {
            return;
        }

        StartCoroutine(StartUnityAds());
        count = 0;
        
    }

    IEnumerator StartUnityAds()
    {
       

        while (!Advertisement.isInitialized || !Advertisement.IsReady())
        {
            yield return new WaitForSeconds(0.5f);
        }

        Advertisement.Show();
    }

}
