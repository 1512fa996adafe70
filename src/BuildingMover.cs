/*
 * Sets a building's leftward velocity to the shared SpawnController.speed each time it is enabled.
 */
using UnityEngine;

public class BuildingMover : MonoBehaviour
{
    // Moves buildings horizontally
    void OnEnable()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity = transform.right * -1 * SpawnController.speed;
    }
}
