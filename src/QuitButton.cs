/*
 * On click, tries the quit sound, then quits even if playback throws.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
   public AudioSource s_quitbutton;
   private void OnMouseDown()
   {
        try
        {
            s_quitbutton.Play();
        }
        catch (System.Exception)
        {
        }
        Application.Quit();
   }
}
