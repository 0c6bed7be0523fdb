/*
 * Handles hits on answer colliders across the stage puzzles, with stageType picking the puzzle. An
 * object whose name equals answer advances a counter or array on the shared testColliderManager,
 * usually destroys this collider, then calls missionManage so the manager can open doors or play
 * animations when a goal value is reached. Wrong objects are destroyed, and a player touching the
 * solid collider is moved to a fixed spot for the stage.
 */
using System.Collections;
using UnityEngine;

public class colliderReturn : MonoBehaviour
{
    private testColliderManager testColliderManager;

    public int stageType;
    /*Stage number
     * 1.Stage 1 QUIZES
     * 2.Hide
     * 3.Exit
     * 4.Room3 WORD MINIGAME
     * 5.Trickyroom
     * 6.Stage 2 QUIZES
     * 7.Stage 3 QUIZES
     * 8.Stage 4 QUIZES
     */
    public string answer;
    //InStage1, InStage3_4, stage3Answer1-2-3-4, mathText1-2-3
    public string quizNumber;
    //quizzes for stage 3
    IEnumerator Room5()
    {
        yield return new WaitForSeconds(0.2f);

        // After a 0.2 second delay, colliders are enabled from the highest index down: with room5
        // starting at 6, successive hits enable indices 6 to 0 and leave room5 at -1, so the next
        // hit hides activeObjs[6] instead.
        if (testColliderManager.room5 >= 0)
        {
            testColliderManager.Room5Colliders[testColliderManager.room5].enabled = true;
            testColliderManager.room5--;
        }
        else
        {
            testColliderManager.activeObjs[6].SetActive(false);
        }

        Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == answer) //deletes correct colliders
        {
            switch(stageType)
            {
                case 1:
                    // Capped at 3, the value missionManage needs to open the stage 1 door, so
                    // extra hits change nothing.
                    if (testColliderManager.corInt != 3)
                    {
                        testColliderManager.corInt++;
                    }
                    Destroy(gameObject);
                    break;
                case 2:
                    // Reveals the hidden child once and keeps this object, so later hits add
                    // nothing.
                    if (transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled == false)
                    {
                        transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                        transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                    break;
                case 3:
                    // Capped at 4; reaching 4 lets missionManage activate the exit.
                    if (testColliderManager.corInt_exit != 4)
                    {
                        testColliderManager.corInt_exit++;
                    }
                    Destroy(gameObject);
                    break;
                case 4:
                    // Capped at 15; missionManage plays room 3 door animations at 4, 6, 10 and 15.
                    if (testColliderManager.corInt_room3 != 15)
                    {
                        testColliderManager.corInt_room3++;
                    }

                    Destroy(gameObject);
                    break;
                case 5:
                    {
                        testColliderManager.activeObjs[5].transform.position += new Vector3(0, 1);

                        StartCoroutine(Room5());
                        break;
                    }
                case 7:
                    {
                        // Each entry counts remaining answers for its quiz; at 0 the manager adds
                        // that quiz's points and marks it -1.
                        switch(quizNumber) //Sets -1 in quiz array if the answer/collider is correct a.k.a destroyed
                        {
                            case "quiz1":
                                testColliderManager.quiz[0] = testColliderManager.quiz[0] - 1;
                                break;
                            case "quiz2":
                                testColliderManager.quiz[1] = testColliderManager.quiz[1] - 1;
                                break;
                            case "quiz3":
                                testColliderManager.quiz[2] = testColliderManager.quiz[2] - 1;
                                break;
                            case "quiz4":
                                testColliderManager.quiz[3] = testColliderManager.quiz[3] - 1;
                                break;
                            case "quiz5":
                                testColliderManager.quiz[4] = testColliderManager.quiz[4] - 1;
                                break;
                            case "quiz6":
                                testColliderManager.quiz[5] = testColliderManager.quiz[5] - 1;
                                break;
                            case "quiz7":
                                testColliderManager.quiz[6] = testColliderManager.quiz[6] - 1;
                                break;
                        }
                        Destroy(gameObject);
                        break;
                    }
                case 8:
                    testColliderManager.stage_End++;

                    // Destroy(this) removes only this component, leaving the object in place; the
                    // third such hit lets missionManage open stage4_door3.
                    Destroy(this);
                   break;
            }

            // Untagging keeps later checks for the Player or Red tags from matching the answer
            // object.
            col.gameObject.tag = "Untagged";
            testColliderManager.missionManage(stageType);
        }
        else if(col.gameObject.tag != "Player")
        {
            Debug.Log("false");

            Destroy(col.gameObject);
        }
        else if(stageType == 5)
        {
            col.gameObject.transform.position = new Vector2(18.5f , -36.5f);
        }
    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        // Non-player objects are destroyed unless they carry the answer name.
        if (col.collider.tag != "Player")
        {
            Debug.Log(col.collider.gameObject.name);
            if (col.collider.gameObject.name != answer)
            Destroy(col.gameObject);
        }
        else
        {
           switch(stageType)
            {
                case 2: 
                    col.gameObject.transform.position = new Vector2(49, -20);
                    break;
                case 3:
                    col.gameObject.transform.position = new Vector2(52.5f, -37.5f);
                    break;
                case 4:
                    col.gameObject.transform.position = new Vector2(72.5f, -2.5f);
                    break;
                case 5:
                    Animator animator5 = GetComponent<Animator>();

                    // The trigger is set only when the animator is not already in that state, so
                    // repeated touches do not set it again.
                    if (!animator5.GetCurrentAnimatorStateInfo(0).IsName("up_stageType5"))
                    {
                        animator5.SetTrigger("up_stage5");

                    }
                    break;
                case 6:
                    col.gameObject.transform.position = new Vector2(18.5f, -36.5f);
                    break;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        testColliderManager = GameObject.Find("TestColliderManager").GetComponent<testColliderManager>();
    }
}
