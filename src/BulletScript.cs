using UnityEngine;

public class BulletScript : MonoBehaviour
{

    public float bulletspeed;
    public Rigidbody2D BB;

    // Update is called once per frame
    void Update()
    {
        BB.velocity = new Vector2(this.bulletspeed, 0);
    }
}
