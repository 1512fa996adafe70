/*
 * Builds pools of two for each of three junior prefabs, guarded by a static flag, and takes one of
 * each from them on every enable. The pools start at staggered x positions of 1, 3 and 5 times
 * startingPoint, at heights height, 0 and -height.
 */
using UnityEngine;

public class ComboMovement : MonoBehaviour
{
    public GameObject ComboJuniorUpper;
    public GameObject ComboJuniorCenter;
    public GameObject ComboJuniorLower;
    public float startingPoint = 14f;
    public float height = 10f;

    /// <summary>
    /// Static, so it is shared by all instances; once set, later instances skip creating the pools,
    /// since nothing here resets it.
    /// </summary>
    static bool isJuniors = false;

    void Awake()
    {
        if (!isJuniors)
            SetJuniors();
    }

    // Creating Combo Junior object pool
    void SetJuniors()
    {
        isJuniors = true;

        Singleton<ObjectPoolingManager>.Instance.CreatePool(ComboJuniorUpper, 2, new Vector3(startingPoint, height, 0), Quaternion.identity);
        Singleton<ObjectPoolingManager>.Instance.CreatePool(ComboJuniorCenter, 2, new Vector3(3 * startingPoint, 0, 0), Quaternion.identity);
        Singleton<ObjectPoolingManager>.Instance.CreatePool(ComboJuniorLower, 2, new Vector3(5 * startingPoint, -height, 0), Quaternion.identity);
    }

    // Getting new Combo Juniors
    void OnEnable()
    {
        Singleton<ObjectPoolingManager>.Instance.GetObject(ComboJuniorUpper.name);
        Singleton<ObjectPoolingManager>.Instance.GetObject(ComboJuniorCenter.name);
        Singleton<ObjectPoolingManager>.Instance.GetObject(ComboJuniorLower.name);
    }
}
