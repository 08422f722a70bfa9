/*
 * Platform that travels through nodes in a loop. Every frame it sets its velocity toward the
 * current target node. Colliding with that node advances the target, wrapping back to the first. A
 * Player-tagged object is parented to the platform while touching it so that it rides along, and
 * is unparented when it leaves.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public GameObject[] nodes;
    public int nodeTarget;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Normalizing makes the platform's speed the same at any distance from the target. At zero
        // distance the vector stays zero and the platform stops.
        Vector2 direction = nodes[nodeTarget].transform.position - transform.position;
        direction.Normalize();
        try
        { 
            GetComponent<Rigidbody2D>().velocity = direction * speed;
        }
        catch (System.Exception)
        {
 
            throw;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        GameObject col = collision.gameObject;
        if (col.tag == "Player")
        {
            // Leaving contact puts the player back at the scene root, whatever its parent was
            // before.
            col.transform.parent = null;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject col = collision.gameObject;
        if (col.tag == "Player")
        {
            col.transform.parent = this.transform;
        }
        else if (col == nodes[nodeTarget])
        {
            // With 3 nodes the target runs 0, 1, 2, 0 and so on. Nodes must have colliders, since
            // reaching one is detected only by collision.
            nodeTarget++;
            if (nodeTarget >= nodes.Length)
            {
                nodeTarget = 0;
            }
        }
    }
}
