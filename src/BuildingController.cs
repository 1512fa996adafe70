/*
 * Spawns buildings in an endless coroutine. Each building is chosen from the stage arrays and
 * taken from a pool built on Awake, and its size is passed to SpawnController and the three
 * background layers so they can pace themselves. The wait before the next spawn is the time for
 * the building's width plus buildingsGap to pass at SpawnController.speed. Spawn starts the loop
 * and StopSpawning ends it.
 */
using UnityEngine;
using System.Collections;

public class BuildingController : MonoBehaviour
{
    public GameObject Background;
    public BackgroundAI backgroundAIMid;
    public BackgroundAI backgroundAIFore;
    public BackgroundAI backgroundAIFloor;
    public SpawnController spawnController;

    public GameObject[] stage1;
    public GameObject[] stage2;
    public GameObject[] stage3;
    public float buildingsGap;

    Coroutine spawning;
    
    public void Spawn()
    {
        spawning = StartCoroutine(SpawnBuildings());
    }

    public void StopSpawning()
    {
        // Guards against StopSpawning being called before Spawn.
        if (spawning != null)
            StopCoroutine(spawning);
    }

    /// <summary>
    /// Spwans buildings.
    /// </summary>
    IEnumerator SpawnBuildings()
    {
        while (true)
        {
            GameObject building = StageSmoother.ChooseObject(stage1, stage2, stage3);
            Vector2 buildingSize = GetBuildingSize(building);
            Singleton<ObjectPoolingManager>.Instance.GetObject(building.name);
            spawnController.GetBuildingInformation(buildingSize);
            // The three background layers are updated only when backgroundAIFore is assigned.
            if (backgroundAIFore != null)
            {
                backgroundAIMid.GetBuildingInformation(buildingSize);
                backgroundAIFore.GetBuildingInformation(buildingSize);
				backgroundAIFloor.GetBuildingInformation(buildingSize);
            }
            

            yield return new WaitForSeconds(GetNextSpawningTime(buildingSize));
        }
    }

    /// <summary>
    /// Creates object pool of buildings.
    /// </summary>
    void Awake()
    {
        CreateObjectPoolsForStage(stage1);
        CreateObjectPoolsForStage(stage2);
        CreateObjectPoolsForStage(stage3);
    }

    void CreateObjectPoolsForStage(GameObject[] objs)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            CreateObjectPool(objs[i]);
        }
    }

    void CreateObjectPool(GameObject obj)
    {                
        Vector2 buildingSize = GetBuildingSize(obj);
        // Pools start just past the right edge of the Background sprite, measured from x = 0, with
        // the building's left edge touching that edge.
        Vector2 buildingSpawnPosition = GetSpawningPosition(buildingSize);
        Singleton<ObjectPoolingManager>.Instance.CreatePool(obj, 3, buildingSpawnPosition, Quaternion.identity);
    }

    Vector2 GetBuildingSize(GameObject building)
    {
        return building.GetComponentInChildren<SpriteRenderer>().bounds.size;
    }

    /// <summary>
    /// Gets the building's new spawn position.
    /// </summary>
    Vector2 GetSpawningPosition(Vector2 buildingSize)
    {
        float x = Background.GetComponent<SpriteRenderer>().bounds.size.x / 2 + buildingSize.x / 2;
        float y = 0;
		return new Vector2(x, y);
    }

    /// <summary>
    /// Calculates the time which passed to spwan the next building.
    /// </summary>
    float GetNextSpawningTime(Vector2 buildingSize)
    {
        // With a gap of 2, a width of 4 and a speed of 2, this gives 1 + 2 = 3 seconds, so the
        // leading edges of successive buildings are width plus gap apart.
        return (buildingsGap / SpawnController.speed) + (buildingSize.x / SpawnController.speed);
    }
}
