/*
 * When the child Gun reports firing, clears that flag and logs once.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    public AudioSource shootsource;
    public void ShootSound()
    {
        if (gameObject.GetComponentInChildren<Gun>().IsFireing)
        {
            // Clearing the flag stops later calls logging again for the same shot.
            gameObject.GetComponentInChildren<Gun>().IsFireing = false;
            Debug.Log("Pew");
        }
    }
}
