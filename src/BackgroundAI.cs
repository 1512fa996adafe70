/*
 * Moves one background layer leftward in step with spawned buildings. Its images come from pools
 * made on Awake, and three instances are tracked as old, present and new, placed edge to edge and
 * given one shared velocity. Each GetBuildingInformation call raises a step count and recomputes
 * the speed, so that the present image reaches that step's displacement just as the building
 * covers its distance. After stageNumber / loopCount + 2 steps the images rotate and a new one is
 * added.
 */
using UnityEngine;

public class BackgroundAI : MonoBehaviour
{
    public GameObject[] Images;
    public GameObject ScoreLine;
    public int stageNumber = 100;
    public float initialSpeed = 0.1f;
    public int loopCount = 1;
    int pastLoopCount = 1;

    GameObject oldImage;
    GameObject presentImage;
    GameObject newImage;

    int index;
    float initialPositionX;
    float targetDistance;
    float unit;
    int nextDegree;
    float nextTime;
    float speed;

    // Creating fake background image object pool
    void Awake()
    {
        CreateObjectPoolsForStage(Images);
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
        Singleton<ObjectPoolingManager>.Instance.CreatePool(obj, 3, new Vector3(BackgroundController.size.y, 0, 0), Quaternion.identity);
    }

    /// <summary>
    /// Initial settings of backgrounds.
    /// </summary>
    void Start()
    {
        SetInitialImages();
        // Distance from the background's right edge to the score line.
        targetDistance = BackgroundController.position.x + (BackgroundController.size.x / 2) - ScoreLine.transform.position.x;
        speed = initialSpeed;
        SetSpeed();
    }

    /// <summary>
    /// Setting initial background images.
    /// </summary>
    void SetInitialImages()
    {

        // Both starting instances come from the first image's pool; anotherNewImage becomes the
        // old image, placed to the left of the present one.
        GameObject anotherNewImage = Singleton<ObjectPoolingManager>.Instance.GetObject(Images[index].name);
        GameObject newImage = Singleton<ObjectPoolingManager>.Instance.GetObject(Images[index].name);
        newImage.transform.position = Images[index].transform.position;

        oldImage = anotherNewImage;
        InitializeImage(newImage);
        ChangeIndex();
        AddNextImage();

        presentImage.transform.position = new Vector3(initialPositionX, presentImage.transform.position.y, presentImage.transform.position.z);
        // The old image's center sits one old-image width left of the present image's center, so
        // equal-width images meet edge to edge.
        oldImage.transform.position = new Vector3(initialPositionX - oldImage.GetComponentInChildren<SpriteRenderer>().bounds.size.x, presentImage.transform.position.y, presentImage.transform.position.z);
    }

    /// <summary>
    /// By receiving information of spawned building, actual ai movement is doing.
    /// </summary>
    public void GetBuildingInformation(Vector2 buildingSize)
    {
        nextDegree++;
        // Time for targetDistance plus the building's width to pass at the shared game speed.
        nextTime = (targetDistance + buildingSize.x) / SpawnController.speed;

        // Speed covers what is left of the target displacement in nextTime: unit 0.2, step 5
        // (target 1.0), already moved 0.7, nextTime 2 gives (1.0 - 0.7) / 2 = 0.15.
        speed = ((nextDegree * unit) - (initialPositionX - presentImage.transform.position.x)) / nextTime;

        // With stageNumber 100 and loopCount 1 the swap happens at step 102, and SetPresentImage
        // takes off 100, so counting goes on from 2 for the new image.
        if (nextDegree == (stageNumber / loopCount) + 2)
        {
            SetPresentImage();
            AddNextImage();
        }

        SetSpeed();
        TerminateGap();
    }

    /// <summary>
    /// Deactivate old background, assign present into old, and initialize new into present.
    /// </summary>
    void SetPresentImage()
    {
        if (oldImage != null)
            oldImage.SetActive(false);
        oldImage = presentImage;
        InitializeImage(newImage);
        ChangeIndex();

        nextDegree -= stageNumber / loopCount;
    }

    /// <summary>
    /// Initializing image.
    /// </summary>
    void InitializeImage(GameObject newImage)
    {
        float newImageSizeX = newImage.GetComponentInChildren<SpriteRenderer>().bounds.size.x;
        // Puts the image's left edge on the score line; displacement is measured from here.
        initialPositionX = ScoreLine.transform.position.x + newImageSizeX / 2;
        // A 20-wide image with loopCount 1 and stageNumber 100 gives a unit of 0.2, so 100 steps
        // move it one full width.
        unit = newImageSizeX * loopCount / stageNumber;
        presentImage = newImage;
    }

    /// <summary>
    /// Changing background images.
    /// </summary>
    void ChangeIndex()
    {
        // The index moves only after loopCount additions since the last move and stops at the last
        // image; with loopCount 2, each image is used twice.
        if (index < Images.Length - 1 && loopCount == pastLoopCount)
        {
            pastLoopCount = 0;
            index++;
        }
    }

    /// <summary>
    /// Adding background image objects from object pool.
    /// </summary>
    void AddNextImage()
    {
        // Places the new image's left edge flush against the present image's right edge.
        float x = presentImage.transform.position.x + presentImage.GetComponentInChildren<SpriteRenderer>().bounds.size.x / 2 + Images[index].GetComponentInChildren<SpriteRenderer>().bounds.size.x / 2;
        Vector3 imagePosition = Images[index].transform.position;
        newImage = Singleton<ObjectPoolingManager>.Instance.GetObject(Images[index].name);
        newImage.transform.position = new Vector3(x, imagePosition.y, 0);
        pastLoopCount++;
    }

    void SetSpeed()
    {
        if (oldImage != null)
            oldImage.GetComponent<Rigidbody2D>().velocity = transform.right * -speed;
        presentImage.GetComponent<Rigidbody2D>().velocity = transform.right * -speed;
        newImage.GetComponent<Rigidbody2D>().velocity = transform.right * -speed;
    }

    /// <summary>
    /// Preventing gap between background image objects.
    /// </summary>
    void TerminateGap()
    {
		float x = presentImage.transform.position.x + presentImage.GetComponentInChildren<SpriteRenderer>().bounds.size.x / 2 + newImage.GetComponentInChildren<SpriteRenderer>().bounds.size.x / 2;
        
		// Snaps the new image back against the present one, so no gap opens between them.
		if (x != newImage.transform.position.x)
        {
            newImage.transform.position = new Vector2(x, newImage.transform.position.y);
        }
    }

    public void Report()
    {
        // Logs the present image's displacement in units, which is the step it has reached.
        Debug.Log((initialPositionX - presentImage.transform.position.x) / unit);
    }
}
