/*
 * Player character built on CharecterMaster. FixedUpdate sets horizontal velocity from A and D,
 * using separate speeds on the ground, while rising and while falling. It also handles jumping and
 * crouching, which resizes the capsule. Update polls death, buffers the jump key and sets animator
 * flags. Collision callbacks keep IsOnGround, which chooses the movement path. Start passes the
 * audio sources to the child Gun. The hidden checkDeath starts the Dead animation before the base
 * check runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerMovement : CharecterMaster
{
    [HideInInspector]
    public Rigidbody2D player;
    public int speed;
    public int jumpHight;
    public CapsuleCollider2D col2D;
    public AudioSource s_Land;
    public AudioSource s_charge;
    public AudioSource s_fire;
    /// <summary>
    /// Set true only by a default-layer contact lying below the player. It is cleared by a jump or
    /// by leaving any default-layer collider.
    /// </summary>
    public bool IsOnGround;
    [HideInInspector]
    public Animator Ann;

    [HideInInspector]
    public bool playerfaceR = true;
    
    [Tooltip("Horsontal movment speed whilst traveling up")]
    public float HorUp;
    [Tooltip("Horisontal Movement speed whilst falling down")]
    public float HorDown;
    public bool SendToStart;
    /// <summary>
    /// Seconds counted down by checkDeath once Dead is set; death is called again each frame once
    /// it runs out.
    /// </summary>
    public float DeathTime;
    bool IsCrouching = false;
    /// <summary>
    /// Carries a W press seen in Update to the next physics step.
    /// </summary>
    bool JumpPressed = false;

    public void Start()
    {
        base.Start();
        // The child Gun plays these sources in its Curve charge mode.
        gameObject.GetComponentInChildren<Gun>().s_charge = s_charge;
        gameObject.GetComponentInChildren<Gun>().s_fire = s_fire;

        playerfaceR = true;
        try
        {
            player = gameObject.GetComponent<Rigidbody2D>();
            Ann = gameObject.GetComponent<Animator>();
        }
        catch (System.Exception)
        {
 
            throw;
        }
    }

    private void HorMoveOnGround()
    {
        // Holding Space pins horizontal velocity to 0, so the player cannot walk while drawing the
        // bow.
        if (!Input.GetKey(KeyCode.Space))
        {
 
            // D is checked first, so holding D and A together moves right.
            if (Input.GetKey(KeyCode.D))
            {
                Ann.SetBool("IsRunning", true);
                player.velocity = new Vector2(speed, player.velocity.y);
                playerfaceR = true;
                gameObject.GetComponent<SpriteRenderer>().flipX = false;
            } 
            else if (Input.GetKey(KeyCode.A))
            {
                if (IsOnGround)
                {
                    Ann.SetBool("IsRunning", true);
                }
                player.velocity = new Vector2(-speed, player.velocity.y);
                playerfaceR = false;
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (Input.GetKey(KeyCode.S))
			{
                // Crouching is allowed only with no direction key held. FixedUpdate then zeroes
                // the velocity and shrinks the collider.
                IsCrouching = true;
                Ann.SetBool("IsRunning", false);
            }
            else
            {
                player.velocity = new Vector2(0, player.velocity.y);
                Ann.SetBool("IsRunning", false);
            }
				

		} else
		{
            player.velocity = new Vector2(0, player.velocity.y);
            Ann.SetBool("IsRunning", false);
        }
	}

    private void HorMoveInAir()
    {
        // An airborne step with vertical velocity of exactly 0 takes neither branch and keeps the
        // current horizontal velocity.
        if (player.velocity.y > 0)
        {
            if (Input.GetKey(KeyCode.D))
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = false;
                Ann.SetBool("IsRunning", true);
                // HorUp sets horizontal speed while rising and HorDown while falling, in place of
                // speed.
                player.velocity = new Vector2(HorUp, player.velocity.y);
                playerfaceR = true;
            }
            else if (Input.GetKey(KeyCode.A))
            {
                if (IsOnGround)
                {
                    Ann.SetBool("IsRunning", true);
                }
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
                player.velocity = new Vector2(-HorUp, player.velocity.y);
                playerfaceR = false;
                
            }

            else
            {
                player.velocity = new Vector2(0, player.velocity.y);
                Ann.SetBool("IsRunning", false);
            }


        }
        else if (player.velocity.y < 0)
        {
            if (Input.GetKey(KeyCode.D))
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = false;
                Ann.SetBool("IsRunning", true);
                player.velocity = new Vector2(HorDown, player.velocity.y);
                playerfaceR= true;
            }
            else if (Input.GetKey(KeyCode.A))
            {
                if (IsOnGround)
                {
                    Ann.SetBool("IsRunning", true);
                }
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
                player.velocity = new Vector2(-HorDown, player.velocity.y);
                playerfaceR= false;
            }
            else
            {
                player.velocity = new Vector2(0, player.velocity.y);
                Ann.SetBool("IsRunning", false);
            }
        }
    }

    // Update is called once per frame
    public void FixedUpdate()
    {

        if (IsOnGround)
        {
            HorMoveOnGround();
        } else
		{

            HorMoveInAir();
        }


        // A press in a frame with no physics step is kept by Update for the next step.
        if ((Input.GetKeyDown(KeyCode.W) || JumpPressed) && IsOnGround)
		{
            // Velocity is set rather than added, so a jump always starts at jumpHight upward
            // whatever the previous fall speed.
            player.velocity = Vector2.up * jumpHight;
            // Clearing the flag at once stops a buffered press from jumping again before the
            // contact ends.
            IsOnGround = false;
        }
        // The buffer is cleared every step, so a press made in the air is dropped, not kept until
        // landing.
        JumpPressed = false;
        //crouch ends
        if (!Input.GetKey(KeyCode.S))
        {
            IsCrouching = false;
        }

        if (IsCrouching == true)
        {
            Ann.SetBool("Crouch", true);
            // Both axes are zeroed, so a crouch also stops any vertical motion.
            player.velocity = new Vector2(0, 0);
            // The bottom edge stays close to where it was. When crouching it sits at -6.283 -
            // 6.869/2 ≈ -9.72, and when standing at -2.849 - 13.538/2 ≈ -9.62.
            col2D.size = new Vector2(col2D.size.x, 6.8691f);
            col2D.offset = new Vector2(col2D.offset.x, -6.2834454f);

        } 
        else
        {
            Ann.SetBool("Crouch", false);
            col2D.size = new Vector2(col2D.size.x, 13.5382f);
            col2D.offset = new Vector2(col2D.offset.x, -2.848895f);
        }
    }


    public void death()
    {
        // The base reloads the scene only if this object is named "Player"; otherwise it
        // deactivates the parent.
        base.death();
    }

    private void Update()
	{
        // This calls the checkDeath declared in this class, which also runs the base check.
        checkDeath();
        if (Input.GetKeyDown(KeyCode.W))
        {
            JumpPressed = true;
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            Ann.SetBool("HasFired", true);
        }

        if (IsOnGround == false)
        {
            Ann.SetBool("IsJumping", true);
        } else if (IsOnGround == true) {
            Ann.SetBool("IsJumping", false);
        }

        // Holding D and A together flips the sprite left here, while FixedUpdate has moved the
        // player right and flipped it the other way.
        if (Input.GetKey(KeyCode.D) == true)
        {
            if (Input.GetKey(KeyCode.A))
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
            }

            if (!IsOnGround)
            {
                Ann.SetBool("IsRunning", false);
            }


        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 0)
        {
            s_Land.Play();
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        
        if(collision.gameObject.layer == 0)
        {
            // A contact counts as ground only when the collider's top lies below the player's
            // pivot, so walls beside the player and ceilings above do not set the flag.
            if(collision.collider.bounds.max.y < player.transform.position.y)
            {
                IsOnGround = true;
            }
        }
        
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving any default-layer collider, a wall included, clears the flag. The next stay step
        // sets it again if the player is still standing on something.
        if (collision.gameObject.layer == 0)
        {
            IsOnGround = false;
        }


    }



    



    public void startDeath()
    {
        Ann.SetBool("Dead", true);
    }

    public new void checkDeath()
    {
        if (health <= 0)
        {
            
            // On the first frame of death the Dead flag is set and death is called at once. After
            // that, DeathTime counts down. The base check below also runs, so death can be reached
            // more than once, and each call on an object named "Player" starts its own reload
            // wait.
            if (!Ann.GetBool("Dead"))
            {
                startDeath();
                death();
            }
            else
            {
                if (DeathTime > 0)
                    DeathTime -= Time.deltaTime;
                else
                    death();
            }
        }
        base.checkDeath();
    }
}
