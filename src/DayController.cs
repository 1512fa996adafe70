/*
 * Fades the background and player sprites between day and night colors each time the score reaches
 * a threshold, first at firstScore and then every intervalScore. GetScore checks the threshold and
 * calls ChooseEffect, which sets the from/to colors and the star particles and then resets timer
 * so that FixedUpdate runs the fade.
 */
using UnityEngine;

public class DayController : MonoBehaviour {

    public int firstScore = 15; // 최초 낮/밤 변경 점수
    public int intervalScore = 30; // 낮/밤 변경 간격 점수
	public UnityEngine.Color dayColor = UnityEngine.Color.white;
	public UnityEngine.Color nightColor = UnityEngine.Color.black;
	public SpriteRenderer player;
    public ParticleSystem stars; // 밤일때 나타나는 별
	public UnityEngine.Color dayAlpha;
    public UnityEngine.Color nightAlpha;

    private SpriteRenderer background;
    private float timer;
    private int nextChangingScore; // 다음 낮/밤 변경 점수
    private UnityEngine.Color fromAlpha;
    private UnityEngine.Color toAlpha;
    private UnityEngine.Color fromColor;
    private UnityEngine.Color toColor;
    private bool isDay = true;

    // Use this for initialization
    void Start () {
        background = GetComponent<SpriteRenderer>();

        nextChangingScore = firstScore;
        // Starting above 1.5 keeps FixedUpdate from fading until the first threshold is reached.
        timer = 2;
        fromAlpha = dayColor;
        toAlpha = nightColor;

        fromColor = dayColor;
        toColor = nightColor;

        stars.Stop();


    }

    void FixedUpdate () {
        // Lerp clamps its factor at 1, so the colors reach their target after one second and hold
        // there until timer passes 1.5.
        if(timer <= 1.5f) {
            background.color = UnityEngine.Color.Lerp(fromAlpha, toAlpha, timer);
            player.color = UnityEngine.Color.Lerp(fromColor, toColor, timer);
            timer += Time.deltaTime;
        }
    }

    public void GetScore(int score)
    {
        // Only an exact match counts; with the defaults 15 and 30, changes happen at scores 15,
        // 45, 75 and so on.
        if (score == nextChangingScore)    // PointController에서 전달받은 Point가 nextChangingScore가 같다면
        {
            nextChangingScore += intervalScore;   // nextChangingScore 갱신
            ChooseEffect();
            timer = 0;
        }
    }

    void ChooseEffect()
    {
        // isDay starts true, so the first change goes to night.
        if (isDay)
            ToNight();
        else            
            ToDay();
        isDay = !isDay;
    }

    # region 배경, 빛 변경
    void ToDay()
    {
        fromAlpha = nightAlpha;
        toAlpha = dayAlpha;

        fromColor = nightColor;
        toColor = dayColor;

        stars.Stop();
    }
    
    void ToNight()
    {

        fromAlpha = dayAlpha;
        toAlpha = nightAlpha;

        fromColor = dayColor;
        toColor = nightColor;

        stars.Play();
    }

    #endregion    
}
