/*
 * On Awake, publishes the background sprite's world position and bounds size as static values for
 * other components to read.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public static Vector2 position { get; private set; }
    public static Vector2 size { get; private set; }

    void Awake()
    {
        GetBackgroundValues();
    }

    void GetBackgroundValues()
    {
        position = this.transform.position;
        size = GetComponent<SpriteRenderer>().bounds.size;
    }
}
