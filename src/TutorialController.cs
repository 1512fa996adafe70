/*
 * Runs the pre-game idle screen. While tutorialMode is on, each physics step blinks the localized
 * prompt and bobs the player. A tap while no ad is showing, or limitTime seconds passing, triggers
 * GameStart, which hands the player to physics and starts the GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TutorialController : MonoBehaviour
{
    public GameObject Player;
    public GameController gameController;
    public float limitTime;

    private float timer = 0;
    private bool tutorialMode = true;

    void Start()
    {
        SetText();
    }

    void SetText()
    {
        GetComponent<Text>().text = Singleton<Localizer>.Instance.GetLocalizedValue("TAPTAP");
    }

    void FixedUpdate()
    {
        if (timer > limitTime && tutorialMode)
        {
            GameStart();
        }

        if (Input.GetButton("Fire1"))
        {
            if(tutorialMode && !Advertisement.isShowing)
            {
                GameStart();
            }
        }

        if (tutorialMode)
        {
            BlinkText();
            // PingPong over timer*0.1 keeps the player's y between 0 and 0.1; for example, timer
            // 1.5 gives y 0.05.
            Player.transform.position = new Vector2(Player.transform.position.x, Mathf.PingPong(timer * 0.1f, 0.1f));
            timer += Time.deltaTime;
        }
    }

    void GameStart()
    {
        Player.GetComponent<AudioSource>().enabled = true;
        Player.GetComponent<AudioSource>().Play();
        tutorialMode = false;
        // Turning off kinematic lets physics move the player from now on.
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
        Player.GetComponent<PlayerController>().Rise();
        FadeOut();
        gameController.GameStart();
        // Only the updates stop; the text stays up to fade out before FadeOut destroys it.
        enabled = false;
    }

    void FadeOut()
    {
        float fadeTime = 0.5f;

        GetComponent<Text>().CrossFadeAlpha(0, fadeTime, false);
        Destroy(gameObject, fadeTime);
    }

    void BlinkText()
    {
        Text text = GetComponent<Text>();

        Color color = text.color;
        // Alpha moves between 0.4 and 1.0 as Time.time ping-pongs over 0.6.
        color.a = 0.4f + Mathf.PingPong(Time.time, 0.6f);
        text.color = color;
    }
}
