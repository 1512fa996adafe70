/*
 * Each frame, pulses the sprite's alpha between 0.2 and 1.0 over time.
 */
using UnityEngine;

public class Blinking : MonoBehaviour {

	public float speed = 1.5f;

    

    void Update()
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.2f + Mathf.PingPong(Time.time * speed, 0.8f));
    }
   
}
