/*
 * Stationary enemy whose charge grows by elapsed time every frame. fire, which is called from
 * outside, spawns a projectile only once charge has reached firerate. Each frame it also runs the
 * inherited death check.
 */
using UnityEngine;

public class DryadMain : CharecterMaster
{
    public GameObject Projectile;
    public float LaunchForce;
    public int damage;

    public float charge;
    public float firerate;
    public Animator AnnFire;

    // Update is called once per frame
    void Update()
    {
        charge += Time.deltaTime;
        
        checkDeath();
    }

    public void fire(Vector2 direction)
    {
        if (charge >= firerate)
        {
            AnnFire.SetTrigger("SnareFire");
            GameObject go = Instantiate(Projectile);
            go.SetActive(true);
            // The shot spawns 5 units above the parent's position, not at this object, and copies
            // this object's rotation.
            go.transform.position = transform.parent.position + new Vector3(0f, 5f, 0f);
            go.transform.rotation = transform.rotation;
            Projectile shot = go.GetComponent<Projectile>();
            shot.damage = damage;
            shot.isOG = false;
            go.GetComponent<Rigidbody2D>().AddForce(direction * LaunchForce);
            // Resetting to zero after a shot means that with firerate 2 a player who stays in the
            // zone is shot at most once every 2 seconds.
            charge = 0;
        }
    }
}
