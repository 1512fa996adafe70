using UnityEngine;

/// <summary>
/// 낮/밤 변경 & 날씨 변경 시기를 관리
/// </summary>

public class SkyController : MonoBehaviour {

    public DayController dayController;
    public WeatherController weatherController;

    /// <summary>
    /// Every score goes to both controllers, and each decides on its own whether to change.
    /// </summary>
    public void GetScore(int score)
    {
        dayController.GetScore(score);  // DayController에게 score 전달
        weatherController.GetScore(score);  // WeatherController에게 score   전달
    }
}
