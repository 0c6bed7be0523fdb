/*
 * A trigger that moves any collider tagged "Player" to world point (50, -89) and destroys the
 * GameObject of any other collider that enters it.
 */
using UnityEngine;


public class birdBody : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)   //닿임을 감지하는 함수
    {
        if(col.tag == "Player")
        {
            col.gameObject.transform.position = new Vector2(50, -89);
        }
        else
            Destroy(col.gameObject);
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
