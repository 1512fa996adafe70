using UnityEngine;

public class StageSmoother : MonoBehaviour
{
    public GameController gameController;
    /// <summary>
    /// Copied in Awake, so ChooseObject needs this Awake to have run. It needs at least four
    /// values, in ascending order.
    /// </summary>
    static int[] parameters;

    void Awake()
    {
        parameters = gameController.stageSmootherParameters;
    }

    /// <summary>
    /// 배경 오브젝트를 선정하는 함수 STAGE 1,2,3에 따라 배경 오브젝트를 선정
    /// </summary>
    public static GameObject ChooseObject(GameObject[] stage1, GameObject[] stage2, GameObject[] stage3)
    {
        int stage = DetermineStage();

        switch(stage)
        {
            case 1:
                // The int overload of Random.Range excludes its upper bound, so every index can be
                // drawn; an empty array throws.
                return (stage1[Random.Range(0, stage1.Length)]);
            case 2:
                return (stage2[Random.Range(0, stage2.Length)]);
            case 3:
                return (stage3[Random.Range(0, stage3.Length)]);
            default:
                return (stage3[Random.Range(0, stage3.Length)]);
        }
    }

    /// <summary>
    /// 점수에 따라 스테이지를 판단하는 함수. 스테이지는 1,2,3으로만 가도록 한쪽으로 치우쳐 있음
    /// </summary>
    private static int DetermineStage()
    {
        int score = ScoreManager.score;

        // Scores from p0 to p1 and from p2 to p3 fall through to Smooth, where the stage is picked
        // by chance.
        if(score<parameters[0])
        {
            return 1;
        }
        else if (score>parameters[1] && score<parameters[2])
        {
            return 2;
        }
        else if (score>parameters[3])
        {
            return 3;
        }

        return Smooth(score);
    }

    /// <summary>
    /// 점수에 따라 다음 스테이지로 넘어갈지 확률적으로 정해주는 함수
    /// </summary>
    private static int Smooth(int score)
    {
        int index;
        int stage;

        if (score <= parameters[1])
        {
            index = 0;
            stage = 1;
        }
        else
        {
            index = 2;
            stage = 2;
        }

        // Int bounds, so the upper one is excluded: with {10,20,30,40}, score 15 draws 10..19 and
        // stays stage 1 only on 16..19, 4 in 10.
        float randomLimit = Random.Range(parameters[index], parameters[index + 1]);

        if(score <randomLimit)
        {
            return stage;
        }

        return (stage + 1);
    }
}
