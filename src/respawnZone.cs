using UnityEngine;

public class respawnZone : MonoBehaviour
{

    //Public parameters
    public Transform stagecheckPoint;

    //Objects need to touch checkpoints and stage preparement/reset
    private void OnCollisionEnter2D(Collision2D col)
    {

        // The player returns to this zone's checkpoint. Any other colliding object is destroyed.
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.position = stagecheckPoint.position;


        }
        else
        {
            Destroy(col.gameObject);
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
