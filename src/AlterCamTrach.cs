/*
 * Entering this object's 2D trigger sets the main camera's gameControl.camTracker to
 * fullTrackTime, so the camera follows the player's height for that many seconds.
 */
using UnityEngine;

public class AlterCamTrach : MonoBehaviour
{
    public float fullTrackTime;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Camera.main.gameObject.GetComponent<gameControl>().camTracker = fullTrackTime;
    }
}
