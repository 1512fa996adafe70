using UnityEngine;

public class BalloonMovement : MonoBehaviour 
{
    /// <summary>
    /// The height of balloon's ping-pong movement.
    /// </summary>
    public float degree;
    /// <summary>
    /// The frequency of balloon's ping-pong movement.
    /// </summary>
    public float frequency;
    /// <summary>
    /// The initial height of balloon.
    /// </summary>
    public float height;

    // Balloon deviation timer
    float timer;

    /// <summary>
    /// Actual balloon movement.
    /// </summary>
    void OnEnable()
    {
        // Reset on each pooled reuse, so every balloon starts at the bottom of its swing.
        timer = 0;        
    }

    void Update()
    {
        // y moves between height - degree and height + degree. With degree 1 and frequency 2, one
        // full cycle takes 4 * 1 / 2 = 2 s.
        transform.position = new Vector2(transform.position.x, height - degree + Mathf.PingPong(timer * frequency, 2 * degree));
        timer += Time.deltaTime;
    }
}
