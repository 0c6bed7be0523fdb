using UnityEngine;

/// <summary>
/// Bird that must be hit with the letters B, I, R, D in that order. The fourth correct hit opens
/// stage4_door2.
/// </summary>
public class npcBird : MonoBehaviour
{
    int health = 4;

    public GameObject[] birdBody;

    //The order in which the objects must be shot, by the names of the spawned prefabs
    string[] answer = new string[4] { "B(Clone)", "I(Clone)", "R(Clone)", "D(Clone)" };

    int answerIndex;

    private void OnTriggerEnter2D(Collider2D col)
    {

        // Letters that are out of order are ignored here and are not destroyed.
        if (col.gameObject.name == answer[answerIndex])
        {

            if (health > 1)
            {
                health--;
                answerIndex++;

                FindObjectOfType<audioManager>().Play("Hit");

                Debug.Log("Ouch");

            }
            else
            {
                GameObject.Find("stage4_door2").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<testColliderManager>().doorOpen;

                GameObject.Find("stage4_door2").GetComponent<BoxCollider2D>().enabled = false;

                FindObjectOfType<audioManager>().Play("doorOpen");

                Destroy(this.gameObject);

                Debug.Log("Died");

            }

            Destroy(col.gameObject);

            // After the decrement, health is the index of the part to remove. The first hit
            // removes birdBody[3].
            Destroy(birdBody[health]);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
