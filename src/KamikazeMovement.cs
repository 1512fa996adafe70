/*
 * Flies a pooled airship in two phases. On its first Update after enabling, it heads at a fixed
 * speed toward a point at the player's x, just above the target building. Later, once it is left
 * of x = -3, level with or right of the player and below them, it dives straight at the player at
 * three times that speed, only once. OnDisable clears both flags, so a reused instance runs the
 * sequence again.
 */
using UnityEngine;

public class KamikazeMovement : MonoBehaviour
{
    public float space;

    Rigidbody2D rb;
    GameObject player;
    Vector3 targetPosition;
    float speed;
    /// <summary>
    /// Setup reads targetBuildingSize in the first Update rather than on enable, which lets a
    /// spawner assign it just after taking the object from the pool.
    /// </summary>
    bool initialSetting;     // Check whether settings are done or not (if done, switch to true)
    bool attack;             // Check whether attacks are done or not (if done, switch to true)

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (!initialSetting)
            InitialSet();
    }

    void OnDisable()
    {
        initialSetting = false;
        attack = false;
    }

    void FixedUpdate()
    {
        if (player != null)
        {
            if (player.transform.position.x <= transform.position.x)
            {
                if (transform.position.x < -3)
                {
                    if (player.transform.position.y > transform.position.y)
                    {
                        Attack();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Setting initial state of missile.
    /// </summary>
    void InitialSet()
    {
        initialSetting = true;
        speed = SpawnController.speed * GetComponent<AirshipMover>().relativeSpeed;
        player = GameObject.FindGameObjectWithTag("Player");

        if (player != null)
        {
            // The bottom of the background plus the building height plus space: a background
            // height of 10, a building height of 3 and space 1 give -5 + 3 + 1 = -1.
            float y = -(BackgroundController.size.y / 2) + GetComponent<AirshipMover>().targetBuildingSize.y + space;
            targetPosition = new Vector3(player.transform.position.x, y, 0);
            
            SetRotation(targetPosition);
            rb.velocity = SetSpeed(targetPosition);       
        }
    }

    /// <summary>
    /// Missile rotation.
    /// </summary>
    void SetRotation(Vector3 targetPosition)
    {
        Vector3 vectorToTarget = transform.position - targetPosition;
        // The angle of the vector from the target to this object, so the local +x axis points away
        // from the target.
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /// <summary>
    /// Setting missile speed after rotating.
    /// </summary>
    Vector2 SetSpeed(Vector3 targetPosition)
    {
        Vector3 distance = targetPosition - transform.position;
        float mag = Vector3.Distance(targetPosition, transform.position);

        // Scales the unit direction by speed: a distance of (3,4), a magnitude of 5 and a speed of
        // 2 give (1.2,1.6).
        float dirX = distance.x * speed / mag;
        float dirY = distance.y * speed / mag;

        return new Vector2(dirX, dirY);
    }

    /// <summary>
    /// Missile attack.
    /// </summary>
    void Attack()
    {
        if (!attack)
        {
            SetRotation(player.transform.position);
            // Aims at the player's current position rather than at the first target point.
            rb.velocity = SetSpeed(player.transform.position) * 3;
            attack = true;
        }
    }
}
