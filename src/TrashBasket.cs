/*
 * Acts as the off-screen catch area: a Player leaving it ends the game, Floor is ignored, and
 * anything else goes back to the object pool.
 */
using UnityEngine;

public class TrashBasket : MonoBehaviour
{
    public GameController gameController;

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            gameController.GameOver(other.gameObject);
        }
        else if (!(other.CompareTag("Floor")))
        {
            // A collider on a child object returns its parent to the pool, so the whole object is
            // deactivated.
            Transform parent = other.gameObject.transform.parent;

            if (parent != null)
            {
                Singleton<ObjectPoolingManager>.Instance.DeactivateObject(parent.gameObject);
            }
            else
            {
                Singleton<ObjectPoolingManager>.Instance.DeactivateObject(other.gameObject);
            }
        }
    }
}
