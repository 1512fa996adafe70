using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirshipsController : MonoBehaviour
{
    public GameObject[] stage1;
    public GameObject[] stage2;
    public GameObject[] stage3;
    public GameObject testAirShip;
    public bool testFlight;

    int score;
    float gameSpeed;

    /// <summary>
    /// Spawns an airship passing the building.
    /// </summary>
    public void Spawn(Vector2 buildingSize)
    {
        GameObject selectedAirship;

        if (testFlight)
        {
            selectedAirship = testAirShip;
        }
        else
        {
            // When testFlight is set, testAirShip replaces the stage selection.
            selectedAirship = StageSmoother.ChooseObject(stage1, stage2, stage3);
        }

        // No airships appear until the score reaches 3.
        if (ScoreManager.score >=3)
            StartCoroutine(Attack(selectedAirship, buildingSize));
    }

    // Creates object pool of airship types
    void Awake()
    {
        // Attack fetches by the chosen prefab's name, so every airship that can be chosen gets a
        // pool; a prefab named in several stages shares one pool.
        CreateObjectPoolsForStage(stage1);
        CreateObjectPoolsForStage(stage2);
        CreateObjectPoolsForStage(stage3);
        if (testFlight)
            CreateObjectPool(testAirShip);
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
        // Three instances per prefab, created just off the right edge.
        Singleton<ObjectPoolingManager>.Instance.CreatePool(obj, 3, GetSpawnPosition(obj), Quaternion.identity);
    }

    /// <summary>
    /// Gets the airship spawn position.
    /// </summary>
    Vector2 GetSpawnPosition(GameObject airship)
    {
        float airshipSizeX = airship.GetComponentInChildren<SpriteRenderer>().bounds.size.x;
        // Relative to x = 0: background width 20 and airship width 4 give x = 10 + 2 = 12, fully
        // off screen.
        float x = (BackgroundController.size.x / 2) + (airshipSizeX / 2);
        return new Vector2(x, airship.transform.position.y);
    }

    /// <summary>
    /// Gets the airship spawn time order to pass the building.
    /// </summary>
    float GetWaitTime(Vector2 buildingSize, GameObject airShip)
    {
        // Delays the launch so the airship reaches the score line together with the building.
        // Example: speed 5, relativeSpeed 2, scoreDistance 10, airship width 4, building width 6
        // gives airway 12 / 10 = 1.2 s, building 13 / 5 = 2.6 s, wait 1.4 s.
        float airshipSpeed = airShip.GetComponent<AirshipMover>().relativeSpeed * SpawnController.speed;
        float distance = SpawnController.scoreDistance + (airShip.GetComponentInChildren<SpriteRenderer>().bounds.size.x / 2);
        float airwayTime = distance / airshipSpeed;

        float timeToScore = (SpawnController.scoreDistance + buildingSize.x / 2) / SpawnController.speed;        
        // Written to the prefab passed in, not to a pooled instance.
        airShip.GetComponent<AirshipMover>().GetScoreTime(timeToScore);

        float waitTime = timeToScore - airwayTime;
        // An airship too slow to arrive in time launches at once.
        if (waitTime < 0) return 0;
        return waitTime;
    }


    IEnumerator Attack(GameObject airship, Vector2 buildingSize)
    {
        print("ok");
        yield return new WaitForSeconds(GetWaitTime(buildingSize, airship));
        GameObject airshipObj = Singleton<ObjectPoolingManager>.Instance.GetObject(airship.name);    
        // KamikazeMovement reads this in Update rather than OnEnable, so setting it right after
        // GetObject still reaches it.
        airshipObj.GetComponent<AirshipMover>().targetBuildingSize = buildingSize;
    }
}
