/*
 * Abstract base for characters that keeps a health counter and runs death. giveDamage lowers
 * health. checkDeath must be polled every frame by a subclass: once health reaches zero it starts
 * the death sound and, when playback passes deathwait, calls death. Death works in one of two
 * ways. An object named "Player" reloads the active scene after deathclip's length. Any other
 * object deactivates its parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CharecterMaster : MonoBehaviour
{
    public enum damageTypes
    {
        Peirce,
        Slash,
        Blugoning
    }

    public AudioSource s_Die;
    public float deathwait;
    public AnimationClip deathclip;
    public AudioSource s_playerhurt;

    public int health;
    public virtual void giveDamage(int damage)
    {
        health -= damage;
        // The hurt sound is tied to the object's name rather than its type, so only an object
        // named exactly "Player" needs s_playerhurt assigned.
        if (gameObject.name == "Player")
        {
            s_playerhurt.Play();
        }
    }
    public void giveDamage(int damage, damageTypes damagetype)
    { 
    
    }

    public void checkDeath()
    {
        if (health <= 0)
        {
            Debug.Log("A");
            // The play position is 0 before playback begins, so this starts the die sound on the
            // first frame of death instead of restarting it every frame.
            if (s_Die.time == 0)
            {
                Debug.Log("B");
                s_Die.Play();
            }
            
            // death is reached only after the sound has played for deathwait seconds; for example,
            // with deathwait 0.8 it fires on the first frame whose time is at least 0.8.
            if (s_Die.time >= deathwait)
            {
                death();
            }
        }
    }

    public void Start()
    {
    }

    public void startDeath()
    {
    }
    public void death()
    {
        if (gameObject.name == "Player")
        {
            StartCoroutine(reloadAfterClip(deathclip));
        }
        else
        {
            // Non-player characters switch off their parent, so the whole enemy group goes away;
            // the character must sit under a parent transform.
            gameObject.transform.parent.gameObject.SetActive(false);
        }
        
    }

    IEnumerator reloadAfterClip(AnimationClip deathclip)
	{
        yield return new WaitForSeconds(deathclip.length);
        // Time.timeScale is not reset by a scene load, so it is restored to normal here before the
        // reload.
        Time.timeScale = 1.0f;
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

}
