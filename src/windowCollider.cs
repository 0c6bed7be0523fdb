/*
 * Destroys objects tagged Red when they leave this trigger.
 */
using UnityEngine;

public class windowCollider : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Red")
        {
            Destroy(col.gameObject);
        }
    }
}
