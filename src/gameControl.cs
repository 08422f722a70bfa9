/*
 * Game controller on the main camera. It holds the score, starts the music, drops the exit sign on
 * Escape and reloads the scene when the player falls faster than speedlimit. LateUpdate moves the
 * camera. While camTracker, which AlterCamTrach sets, is above zero, the camera follows the player
 * in x and y. Otherwise it follows x only and moves vertically toward the player only after the
 * player comes to rest outside a band on screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameControl : MonoBehaviour
{
    public int score = 0;

    public AudioSource music;
    public float dropspeed = 1f;
    public GameObject exitSign;
    public GameObject player;
    /// <summary>
    /// Taken in Start as the camera's position minus the player's, so follow mode keeps that
    /// horizontal gap.
    /// </summary>
    Vector3 offset;

    /// <summary>
    /// Both thresholds are compared with the player's screen-space y, so they are measured in
    /// pixels from the bottom of the screen.
    /// </summary>
    [Tooltip("How far the player is allowed to fall before the camera scrolls")]
    public float BottomThreshold;
    [Tooltip("How far the player is allowed to rise before the camera scrolls")]
    public float TopThreshold = 400;
    public bool DebugCamHeight;
    [HideInInspector]
    public Vector3 targetPosition;
    public bool onRouteToTarget;
    public float verticalSpeed;

    /// <summary>
    /// With 208, any downward speed of 208 units per second or more reloads the scene.
    /// </summary>
    public float speedlimit = 208f;

    /// <summary>
    /// Seconds of full follow. It is lowered every LateUpdate and may go negative; a new value from
    /// AlterCamTrach restarts the count.
    /// </summary>
    public float camTracker;

	private void Update()
	{
        CheckSignDrop();

        if (player.GetComponent<Rigidbody2D>().velocity.y <= -speedlimit)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
	}

	// Start is called before the first frame update
	void Start()
    {
        offset = transform.position - player.transform.position;
        try
        {
            music.Play();
        }
        catch (System.Exception)
        {

            throw;
        }
    }

    void LateUpdate()
    {
        if (camTracker <= 0)
        {
            camTrack();
        }
        else
        {
            // Full follow uses the player's y without offset.y, so the camera sits level with the
            // player in this mode.
            transform.position = new Vector3(player.transform.position.x + offset.x, player.transform.position.y, transform.position.z);
        }
        
        camTracker -= Time.deltaTime;
    }

    private void camTrack()
	{
        if (DebugCamHeight)
        {
            Vector3 positionOnScreen = Camera.main.WorldToScreenPoint(player.transform.position);

            Debug.Log(positionOnScreen.y.ToString());

        }
        transform.position = new Vector3(player.transform.position.x + offset.x, transform.position.y, transform.position.z);

        //Check if player has gone off camera
        Vector3 playerWorldPoint = player.transform.position;

        //Convert world space into screen space
        Vector3 playerPositionToScreenPoint = Camera.main.WorldToScreenPoint(playerWorldPoint);

        bool playerWentToLow = playerPositionToScreenPoint.y < BottomThreshold;
        bool playerWentTooFar = playerPositionToScreenPoint.y > TopThreshold;

        // The camera waits until vertical speed is about zero, so it does not start moving during
        // a jump or fall.
        bool playerIsStationary = Mathf.Abs(player.GetComponent<Rigidbody2D>().velocity.y) <= 0.00001f;

        if (!onRouteToTarget && playerIsStationary && (playerWentToLow || playerWentTooFar))
        {
            // Only the y of this target is used, placing the player at the starting vertical
            // offset.
            targetPosition = new Vector3(0, player.transform.position.y + offset.y, 0);

            onRouteToTarget = true;
            // Returning here means the camera starts moving on the next frame.
            return;
        }

        if (onRouteToTarget)
        {
            // Above the target by more than 1 unit, the camera moves down by verticalSpeed *
            // deltaTime; below by more than 1, it moves up. Within 1 unit it stops. For example,
            // verticalSpeed 50 at 0.02 s per frame moves 1 unit each frame.
            if ((this.transform.position.y - targetPosition.y) > 1.0f)
            {
                Vector3 upspeed = new Vector3(0, verticalSpeed, 0) * Time.deltaTime;

                this.transform.position -= upspeed;
            }
            else if ((this.transform.position.y - targetPosition.y) < -1.0f)
            {
                Vector3 dnspeed = new Vector3(0, verticalSpeed, 0) * Time.deltaTime;

                this.transform.position += dnspeed;
            }
            else
            {
                onRouteToTarget = false;
            }
        }
    }

	private void CheckSignDrop()
	{
        // Skipped while time scale is 0, so Escape does nothing while the sign has the game
        // paused.
        if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale != 0)
        {
            exitSign.SetActive(true);
            // The sign appears 50 units above the camera and falls at dropspeed with its
            // constraints released, undoing the freeze ExitSign applied when it landed.
            exitSign.transform.position = new Vector3(transform.position.x, transform.position.y + 50, 0);
            exitSign.GetComponent<Rigidbody2D>().velocity = Vector2.down * dropspeed;
            exitSign.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
    }
}
