/*
 * Clicking this object's collider loads the scene named Level, restores normal time scale and
 * tries to play a click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{
    public string Level;
    public AudioSource s_playbutton;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
        }
    }
    private void OnMouseDown()
    {
        AssetBundle.GetAllLoadedAssetBundles();
        // A non-additive LoadScene finishes after this frame, so the lines below still run in the
        // current scene.
        SceneManager.LoadScene(Level);
        // This undoes the pause set by the exit sign, because time scale is not reset by loading a
        // scene.
        Time.timeScale = 1.0f;
        try
        {
            s_playbutton.Play();
        }
        catch (System.Exception)
        {

        }

    }
}
