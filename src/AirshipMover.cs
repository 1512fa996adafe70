/*
 * Sets an airship's leftward velocity each time it is enabled, and holds the building size and
 * score time its spawner gives it.
 */
using UnityEngine;

public class AirshipMover : MonoBehaviour
{
    public float relativeSpeed;
    public float scoreTime;
    public Vector2 targetBuildingSize;

    // Moves airships horizontally
    void OnEnable()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * -1 * SpawnController.speed * relativeSpeed;
    }

    public void GetScoreTime(float st)
    {
        scoreTime = st;
    }

}
