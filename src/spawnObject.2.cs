/*
 * On start, spawns one copy of the assigned object at this position, sets its damage and pushes it
 * along positive x.
 */
using UnityEngine;

public class spawnObject : MonoBehaviour
{
    public GameObject bollet;
    private void Start()
    {
        // After this line the field holds the spawned copy, not the template it was cloned from.
        bollet = Instantiate(bollet);
        bollet.transform.position = transform.position;
        bollet.GetComponent<Projectile>().damage = 10;
        bollet.GetComponent<Rigidbody2D>().AddForce(new Vector2(100.0f, 0.0f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
