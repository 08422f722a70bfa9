/*
 * Pause prompt. gameControl drops it from above the camera. When it touches a default-layer
 * collider it freezes and sets the game time scale to 0. A click to the right of its centre loads
 * the start scene, and a click to the left resumes play and sends the sign upward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitSign : MonoBehaviour
{
    Rigidbody2D me;

    public float raisespeed;
    // Start is called before the first frame update
    void Start()
    {
        me = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 0)
        {
            me.constraints = RigidbodyConstraints2D.FreezeAll;
            // A time scale of 0 halts physics and scaled time. gameControl.CheckSignDrop checks
            // for this so Escape cannot drop the sign again while paused.
            Time.timeScale = 0.0f;

        }
    }


    private void OnMouseDown()
    {
        // The click's world x is compared with the sign's own x, so the two halves of the sign act
        // as two buttons.
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > this.transform.position.x)
        {
            Yes();
        }
        else
        {
            No();
        }
    }

    void Yes()
    {
        SceneManager.LoadScene("StartScene");
        Time.timeScale = 1.0f;
    }

    void No()
    {
        Time.timeScale = 1.0f;
        // Releasing all constraints and setting an upward velocity lets the sign rise out of view
        // at raisespeed.
        me.constraints = RigidbodyConstraints2D.None;
        me.velocity = Vector2.up * raisespeed;

    }
}
