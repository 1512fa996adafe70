/*
 * Controls a 2D player. While the fire button is held, each physics step pushes the body upward,
 * with the force chosen by the sunny flag that CheckSunny sets. The body is tilted to follow its
 * vertical speed. Touching a Hurdle or Floor trigger ends the game.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public WeatherController weatherController;
	public float[] angle = {-90,90};

	public float risingPower;
	public float unrisingPower;
	public bool flatter;
    public bool sunny = true;

	public Animator anim;
    private Rigidbody2D rb;
    private AudioSource audioSource;

    private bool soundPlaySwitch = true;
    private double nextTouch;

    public void Rise() {
        if (sunny)
        {
            // Applies half the inspector value on each physics step, so risingPower 20 adds 10
            // units of upward force every FixedUpdate while the button is held.
            rb.AddForce(new Vector2(0, risingPower * 0.5f));
        }
        else
        {
            rb.AddForce(new Vector2(0, unrisingPower * 0.5f));
        }
    }

    public void CheckSunny(bool sunny)
    {
        if (sunny)
        {
            this.sunny = true;
            anim.SetBool("sunny", true);
        }
        else
        {
            this.sunny = false;
            anim.SetBool("sunny", false);
        }
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        Move();
    }

    void Move()
    {
        if (Input.GetButton("Fire1") && weatherController != null)
        {
            // The sound plays once per press, and the switch opens again only after the button is
            // released.
            if (soundPlaySwitch)
            {
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
                audioSource.Play();
                soundPlaySwitch = false;
            }
            Rise();
            rb.rotation = rb.velocity.y;
        }
        else
        {
            soundPlaySwitch = true;
        }
        // Rotation is in degrees, so a vertical speed of -4 sets the rotation to -4 degrees.
        rb.rotation = rb.velocity.y;
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Hurdle") || other.CompareTag("Floor"))
        {
            GameController gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
            gameController.GameOver(gameObject);
        }
    }
}
