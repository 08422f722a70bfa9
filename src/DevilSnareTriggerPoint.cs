/*
 * Trigger zone that fires a DryadMain enemy at the player. Enter and exit events keep a flag set
 * while a Player-tagged collider is inside. While that flag holds, every frame faces the snare
 * toward this zone's side and calls fire in that direction. DryadMain's own charge check limits
 * how often a shot is really spawned.
 */
using UnityEngine;

public class DevilSnareTriggerPoint : MonoBehaviour
{
    /// <summary>
    /// Chooses the side: true faces the snare and shoots along -x, false faces it and shoots along
    /// +x.
    /// </summary>
    public bool isLeft;
    public GameObject DevilSnare;
    DryadMain dev;
    bool inbond;
    

    // Start is called before the first frame update
    void Start()
    {
        dev = DevilSnare.GetComponent<DryadMain>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            inbond = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            inbond = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (inbond)
        {
            if (isLeft)
            {
                DevilSnare.GetComponent<SpriteRenderer>().flipX = false;
                // Flipping the template projectile's sprite here means each clone that fire
                // instantiates starts with the matching orientation.
                dev.Projectile.GetComponent<SpriteRenderer>().flipX = false;
                dev.fire(Vector2.left);
            }
            else
            {
                DevilSnare.GetComponent<SpriteRenderer>().flipX = true;
                dev.Projectile.GetComponent<SpriteRenderer>().flipX = true;
                dev.fire(Vector2.right);
            }
        }
    }
}
