using UnityEngine;

public class WeatherController : MonoBehaviour {

    public static WeatherController instance;
    public PlayerController playerController;
    public ParticleSystem snow;
    public ParticleSystem rain;
    public int firstScore = 20; // 최초 날씨 변경 점수
    public int intervalScore; // 일정 간격으로 날씨를 바꾸는 점수 계산
    public bool snowSwitch;
    public bool rainSwitch;

    private AudioSource audioSource;
    private int nextChangingScore; // 다음 날씨 변경 점수

    void Awake () {
        // Only the first instance registers here. LightningController reads rainSwitch through
        // this field.
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        nextChangingScore = firstScore; // 맨 처음 날씨 변경 점수
        snow.Stop();
        rain.Stop();
        audioSource = GetComponentInChildren<AudioSource>();
    }

    public void GetScore(int score)
    {
        if (score == nextChangingScore)    // PointController에서 전달받은 Point가 nextChangingScore가 같다면
        {
            // If intervalScore is 0, nextChangingScore stays at firstScore and no later score
            // matches.
            nextChangingScore += intervalScore;   // nextChangingScore 갱신
            ChooseWeather();
        }
    }

    void ChooseWeather()
    {
        // The int overload excludes 4, so 0 is rain, 1 is snow and 2 or 3 are clear. Clear is
        // picked half the time.
        int whatWeather = Random.Range(0, 4);  // 0~3 중 하나를 뽑아서 비, 눈, 또는 맑음 결정
        WeatherEffect(whatWeather);
    }

    #region 음악, 파티클 변경
    void WeatherEffect(int num)
    {
        switch (num)
        {
            case 0:     // num == 0 이면 비가 옴
                snow.Stop();
                rain.Play();
                audioSource.Play();
                rainSwitch = true;
                snowSwitch = false;
                ChangePlayerMovement(false);
                break;
            case 1:     // num == 1 이면 눈이 옴
                snow.gameObject.SetActive(true);
                snow.Play();
                rain.Stop();
                audioSource.Stop();
                rainSwitch = false;
                snowSwitch = true;
                ChangePlayerMovement(false);
                
                
                break;
            default:    // 그 외는 맑음                 
                snow.Stop();
                rain.Stop();
                audioSource.Stop();
                rainSwitch = false;
                snowSwitch = false;
                ChangePlayerMovement(true);
                break;
        }
    }

    /// <summary>
    /// Rain and snow pass false, and clear passes true.
    /// </summary>
    void ChangePlayerMovement(bool sunny)
    {
       playerController.CheckSunny(sunny);
    }
    #endregion    
}
