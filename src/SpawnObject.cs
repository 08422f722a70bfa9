using UnityEngine;

public class SpawnObject : MonoBehaviour
{
    public GameObject bollet;
    // Start is called before the first frame update
    void Start()
    {
        // The field now holds the spawned copy, not the prefab; the prefab needs Projectile and
        // Rigidbody2D.
        bollet = Instantiate(bollet);
        bollet.transform.position = transform.position;
        bollet.GetComponent<Projectile>().damage = 10;
        bollet.GetComponent<Rigidbody2D>().AddForce(new Vector2(100, 0));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
