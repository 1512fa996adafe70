/*
 * Starts and stops the obstacle flow. Spawn sets the shared static speed to spawnSpeed times the
 * game speed and hands off to the building controller; building sizes it reports are forwarded to
 * the airships.
 */
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public GameObject ScoreLine;
    public BuildingController buildingController;
    public AirshipsController airshipsController;
    public static float speed { get; private set; }
    public static float scoreDistance { get; private set; }
    public float spawnSpeed;

    public void Spawn(float gameSpeed)
    {
        speed = spawnSpeed * gameSpeed;
        SetSpawnValues();
        buildingController.Spawn();
    }

    public void GetBuildingInformation(Vector2 buildingSize)
    {
        airshipsController.Spawn(buildingSize);
    }

    public void StopSpawning()
    {
        buildingController.StopSpawning();
        speed = 0;
    }

    void SetSpawnValues()
    {
        // Half the background width minus the score line's x; for example, width 20 with the line
        // at x=2 gives 8.
        scoreDistance = (BackgroundController.size.x / 2) - ScoreLine.transform.position.x;
    }
}
