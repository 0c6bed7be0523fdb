/*
 * Runs a snake boss that must be hit by letter objects in the order of answer. Each correct hit
 * before the last removes the tail segment and lowers health; the fifth opens stage4_door1 and
 * destroys the snake. Movement steps the head toward the player and drags the body behind it, and
 * Update exposes the expected letter through nextAnswer.
 */
using System.Collections.Generic;
using UnityEngine;

public class npcSnake : MonoBehaviour
{

    int health = 5;


    Rigidbody2D rigiSnake;

    public Transform player;

    public List<Transform> snake;

    //The order in which the objects must be shot, by the names of the spawned prefabs

    string[] answer = new string[5] { "S(Clone)", "N(Clone)", "A(Clone)", "K(Clone)", "E(Clone)" };

    int answerIndex;

    public string nextAnswer;

    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.name == answer[answerIndex])
        {

            // Five correct hits drop health from 5 to 1 and answerIndex to 4, so the "E" hit lands
            // in the else branch.
            if (health > 1)
            {

                Destroy(snake[snake.Count - 1].gameObject);
                snake.RemoveAt(snake.Count - 1);
                health--;
                answerIndex++;

                FindObjectOfType<audioManager>().Play("Hit");

                Debug.Log("Ouch");
            }
            else
            {
                GameObject.Find("stage4_door1").GetComponent<SpriteRenderer>().sprite = FindObjectOfType<testColliderManager>().doorOpen;

                GameObject.Find("stage4_door1").GetComponent<BoxCollider2D>().enabled = false;

                FindObjectOfType<audioManager>().Play("doorOpen");

                Destroy(this.gameObject);

                Debug.Log("Died");
            }
        
        }

        // Runs for every trigger, so correct letters are destroyed too and the player is
        // respawned.
        if (col.tag != "Player")
        {


            Destroy(col.gameObject);
        }
        else
        {

            col.gameObject.transform.position = FindObjectOfType<gameManager>().respawnPos[4].position;

        }

    }

    void Movement()
    {

        float xdist = player.position.x - transform.position.x;
        

        Vector2 previousSnake = transform.position;

        // Example: head at x 3, player at x 5.2, xdist 2.2, so the head moves to x 4.
        if (xdist >= 0.99f)
        {

            transform.position += new Vector3(1, 0);

        }
        else if (xdist <= -0.99f)
        {

            transform.position += new Vector3(-1, 0);

        }



        if (snake.Count > 0)
        {
            // Walking from the tail forward copies each segment's old position before it is
            // overwritten.
            for (int i = snake.Count - 1; i >= 1; i--)
            {
                snake[i].position = snake[i - 1].position;
            }

            snake[0].position = previousSnake;
        }
    }


    // Start is called before the first frame update
    void Start()
    {

        rigiSnake = GetComponent<Rigidbody2D>();





    }

    // Update is called once per frame
    void Update()
    {
        nextAnswer = answer[answerIndex];
    }

}
