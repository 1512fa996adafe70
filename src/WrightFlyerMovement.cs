/*
 * Bobs the object up and down on a sine wave of amplitude degree while tilting it with the
 * matching cosine. The phase restarts on each enable, and x is left to other movement.
 */
using UnityEngine;

public class WrightFlyerMovement : MonoBehaviour
{
    public float interval;
    public float degree;
    public float rotationDegree;

    Rigidbody2D rb;
    float timer;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        timer = 0;
    }

    /// <summary>
    /// Actual wrightflyer movement.
    /// </summary>
    void FixedUpdate()
    {
        transform.position = new Vector2(transform.position.x, Mathf.Sin(timer * interval) * degree);
        rb.rotation = -Mathf.Cos(timer * interval) * rotationDegree;
        timer += Time.deltaTime;
    }
}
