/*
 * For every physics step a Player-tagged body stays in contact, it triggers the bounce animation
 * and sound. It also replaces that body's whole velocity with launchForce straight up, which drops
 * its horizontal motion.
 */
using UnityEngine;

public class bouncePad : MonoBehaviour
{
    public float launchForce;
    public Animator Ann;
    public AudioSource s_Bounce;

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Ann.SetTrigger("Bounce");
            s_Bounce.Play();
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = launchForce * Vector2.up;
        }
    }
}
