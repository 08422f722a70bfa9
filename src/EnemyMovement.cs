/*
 * Patrol enemy that moves along x at xspeed every physics step in the direction held by faceleft.
 * enemyTurn reverses that direction and mirrors the sprite. When a Player-tagged collider enters
 * its trigger, it deals damage at most once per delay seconds. Health and death come from
 * CharecterMaster through checkDeath.
 */
using UnityEngine;

public class EnemyMovement : CharecterMaster
{
    public float xspeed;
    [HideInInspector]
    public int faceleft = 1;
    public int damage;
    public float delay = 0.5f;
    private float delaytime;

    Transform MyTransform;
    // Start is called before the first frame update
    void Start()
    {
        MyTransform = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        checkDeath();
        if (faceleft == 1)
        {
            MyTransform.position += new Vector3(xspeed * Time.deltaTime, 0, 0);
        }

        if (faceleft == -1)
        {
            MyTransform.position += new Vector3(-xspeed * Time.deltaTime, 0, 0);

        }
        // This cooldown runs down every step and may go negative. The damage check only asks
        // whether it is at most zero.
        delaytime -= Time.deltaTime;
    }

   public void enemyTurn()
    {
        faceleft *= -1;
        // Negating the x scale mirrors the sprite and its children together with the change of
        // direction.
        MyTransform.localScale = new Vector3((MyTransform.localScale.x * -1), MyTransform.localScale.y, MyTransform.localScale.z);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameObject col = collision.gameObject;
            try
            {
                // Damage is dealt only on entry, not while contact stays. With delay 0.5, a hit at
                // time 0 and a re-entry at 0.3 s deals no damage, while a re-entry at 0.6 s does.
                if (delaytime <= 0)
                {
                    col.GetComponent<CharecterMaster>().giveDamage(damage);
                    delaytime = delay;
                }
            }
            catch (System.Exception)
            {
                Debug.Log("Make sure player has all propper scripts");
                // The message is logged and the error is then thrown again, so a Player without a
                // CharecterMaster component still raises an error.
                throw;
            }
        }
    }

}
