using UnityEngine;

public class Enemy : CharecterMaster
{
    // Update is called once per frame
    public void LateUpdate()
    {
        if (health <= 0)
        {
            gameObject.active = false;
        }
    }
}
