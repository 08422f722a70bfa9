using UnityEngine;

public class Shooting : MonoBehaviour
{
    public Transform firepoint;
    public GameObject bulletPF;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Fire()
    {
        Instantiate(bulletPF, firepoint.position, firepoint.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the press frame, so holding Space fires once.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            Fire();
        }
    }
}
