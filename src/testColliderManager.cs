using UnityEngine;

/// <summary>
/// Holds shared stage counters and reacts to them after each correct hit reported by
/// colliderReturn.
/// </summary>
public class testColliderManager : MonoBehaviour
{
    /*activeObjs
     * Most other objects used in stages are put in this array, this order reflects array indexes.
     * Index - object
     * 0. Exit_stage1
     * 1. VoidStage
     * 2. hidden1
     * 3. Exit_canver2
     * 4. hidden2
     * 5. invisibleStageWall
     * 6. invisibleFakeGround
     * 7. Exit_Tricky
     */
    public GameObject[] activeObjs;


    /* animator_rooms
     * animators that control room3 rock doors
     * index
     * 0.bottom animator
     * 1.up animator
     * 2.left animator
     * 3.right animator
     */
    public Animator[] animator_room3;


    //Room5 var
    public BoxCollider2D[] Room5Colliders;
    /// <summary>
    /// This is the next Room5Colliders index to enable. A value below 0 means all of them are on.
    /// Start resets it to 6.
    /// </summary>
    public int room5;

    public int corInt;
    public int corInt_exit;
    public int corInt_room3;

    //Storages answerPoints - quizValue
    private int[] answerPoints = new int[7] { 10, 10, 15, 15, 25, 25, 30 };

    /// <summary>
    /// Holds the remaining hits for each quiz. 0 means just solved and -1 means already scored. It
    /// needs 7 entries.
    /// </summary>
    public int[] quiz;

    public Sprite doorOpen;

    public int stage_End;

    /// <summary>
    /// This method is used to control stages type 1,3,4,7,8
    /// </summary>
    public void missionManage(int stageType)
    {
        switch(stageType)
        {
            case 1: //Delete hidden object and open door
                Debug.Log(corInt);

                if (corInt == 3)
                {
                    GameObject.Find("stage1_door").GetComponent<SpriteRenderer>().sprite = doorOpen;

                    GameObject.Find("stage1_door").GetComponent<BoxCollider2D>().enabled = false;
                    FindObjectOfType<audioManager>().Play("doorOpen");

                }
                break;

            case 3:
                if (corInt_exit == 4)
                {
                    activeObjs[0].SetActive(true);
                }
                break;

            case 4:
                switch(corInt_room3)
                {
                    case 4:
                        animator_room3[0].SetTrigger("down");
                        break;
                    case 6:
                        animator_room3[1].SetTrigger("up");
                        break;
                    case 10:
                        animator_room3[2].SetTrigger("left");
                        break;
                    case 15:
                        animator_room3[3].SetTrigger("right");
                        break;

                }
                break;

            case 7:
                // Points are awarded only for a counter at exactly 0. Setting it to -1 prevents a
                // second award on later calls.
                for(int i = 0; i < answerPoints.Length;i++)
                {
                    if (quiz[i] == 0)
                    {
                        FindObjectOfType<Player>().currentPoints += answerPoints[i]; //Adds correct score to current score
                        FindObjectOfType<audioManager>().Play("correctSound");
                        quiz[i] = -1; //Sets quiz as finished by setting it to -1
                    }
                }

                // The 100-point threshold is checked after every stage 7 hit.
                if (FindObjectOfType<Player>().currentPoints >= 100)//If score is over or equal to 100, open door
                {
                    GameObject.Find("stage3_door").GetComponent<SpriteRenderer>().sprite = doorOpen;
                    GameObject.Find("stage3_door").GetComponent<BoxCollider2D>().enabled = false;

                    FindObjectOfType<Player>().pointsText.color = Color.red;

                    FindObjectOfType<audioManager>().Play("doorOpen");
                }
                break;

            case 8:
                // stageType 8 targets increment stage_End. Three of them open stage4_door3.
                if (stage_End >= 3)
                {
                    GameObject.Find("stage4_door3").GetComponent<SpriteRenderer>().sprite = doorOpen;
                    GameObject.Find("stage4_door3").GetComponent<BoxCollider2D>().enabled = false;

                    FindObjectOfType<audioManager>().Play("doorOpen");

                }
                break;
        }
    }

        // Start is called before the first frame update
    void Start()
    {
        // This overrides any value set in the inspector.
        room5 = 6;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
