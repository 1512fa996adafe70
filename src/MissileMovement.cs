/*
 * On every enable, aims at the object tagged Player and sets a straight-line velocity toward it.
 * The speed is SpawnController.speed times the AirshipMover's relativeSpeed. When no player is
 * found, no aiming happens.
 */
using UnityEngine;

public class MissileMovement : MonoBehaviour
{
    float speed;

    // Missile rotates and shoots on one shot
    void OnEnable()
    {
        speed = SpawnController.speed * GetComponent<AirshipMover>().relativeSpeed;
        GameObject target = GameObject.FindGameObjectWithTag("Player");

        if (target != null)
        {
            SetRotation(target);
            SetSpeed(target);
        }
    }

    /// <summary>
    /// Missile rotation.
    /// </summary>
    void SetRotation(GameObject target)
    {
        Vector3 vectorToTarget = transform.position - target.transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /// <summary>
    /// Setting missile speed after rotating.
    /// </summary>
    void SetSpeed(GameObject target)
    {
        Vector3 distance = target.transform.position - transform.position;
        float mag = Vector3.Distance(target.transform.position, transform.position);
        // Dividing the offset by the travel time keeps the velocity's magnitude equal to speed: a
        // distance of 10 at speed 5 takes 2 seconds, so offset / 2 has length 5.
        float time = mag / speed;

        float dirX = distance.x / time;
        float dirY = distance.y / time;

        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(dirX, dirY);
    }
}
