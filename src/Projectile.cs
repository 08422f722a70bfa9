/*
 * Moves and resolves a fired shot. Each frame it counts down its lifespan, and it can follow a
 * sine wave in height. When it touches an object whose tag equals target, it damages it, adds any
 * leftover lifespan to the score if that hit kills, and then destroys itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int damage;
    public int lifespan;

    /// <summary>
    /// When true, lifespan never counts down, so time never removes the shot.
    /// </summary>
    public bool isOG = false;

    public enum ShotMovment
    {
        streight, wiggly
    }

    public string target;

    public ShotMovment tragetory;

    [System.Serializable]
    public class Wiggly
    {
        public float wiggleHeight = 0.25f;
        //how far the shot moves up and down in a sin wave
        public float wiggleLength = Mathf.PI;
        //how long between teh peaks and valleys of the sin wave
    }

    public Wiggly wiggle;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == target)
        {
            try
            {
                CharecterMaster hit = other.GetComponent<CharecterMaster>();
                hit.giveDamage(damage);

                if(hit.health <= 0)
                {
                    // A quicker kill leaves more lifespan, so it scores more; lifespan 40 adds 40.
                    Camera.main.GetComponent<gameControl>().score += lifespan;
                }
            }
            catch (System.Exception)
            {

                throw;
            }
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isOG)
        {
            lifespan--;
        }
        // Destroy takes effect after this frame, so the movement below still runs once more.
        if(lifespan < 0)
        {
            Destroy(gameObject);
        }

        switch (tragetory)
        {
            case ShotMovment.streight:
                break;
            case ShotMovment.wiggly:
                // x is left unchanged. y is wiggleHeight·sin(lifespan/wiggleLength) plus the
                // root's y, so with wiggleLength π one full wave spans about 19.7 frames.
                transform.position = new Vector3(transform.position.x, wiggle.wiggleHeight * Mathf.Sin(lifespan / wiggle.wiggleLength ) + transform.root.position.y, 0);
                break;
            default:
                break;
        };
    }
}
