/*
 * While WeatherController reports rain, waits timeToLightning seconds, then hides both background
 * sprites for 0.1 seconds to flash the sky, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightningController : MonoBehaviour {
    public GameObject snow;
    public SpriteRenderer NightBackground;
    public SpriteRenderer DayBackground;
    public float timeToLightning = 5.0f;

    bool isRunning;

    void FixedUpdate () {

        if (WeatherController.instance.rainSwitch && !isRunning)
        {
            StartCoroutine(LightningEffect());
        }
	}

    public IEnumerator LightningEffect()
    {
        // This is set before the first yield, so the FixedUpdate check sees it at once and starts
        // no second coroutine.
        isRunning = true;
        yield return new WaitForSeconds(timeToLightning);

        DayBackground.enabled = false;
        NightBackground.enabled = false;
        yield return new WaitForSeconds(0.1f);
        DayBackground.enabled = true;
        NightBackground.enabled = true;
        isRunning = false;
    }
}
