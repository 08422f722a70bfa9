/*
 * Player bow. In each LateUpdate it first resets its height, then runs the charge mode chosen by
 * style, which decides when a shot fires and how much damage it does. After that it runs the aim
 * mode chosen by aim, which sets direction and rotates and places the bow around its parent. fire
 * clones the arrow template and pushes it along direction. Because charging runs before aiming, a
 * shot fired in a frame uses the direction left by the previous frame's aim.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    /// <summary>
    /// Each value maps to one charge method in LateUpdate's first switch.
    /// </summary>
    public enum ChargeType
    { 
        Linear,
        Curve, //Time charges by a curve
        Flat,
        Auto

    }

    /// <summary>
    /// Each value maps to one aim method in LateUpdate's second switch.
    /// </summary>
    public enum AimType
    { 
        PauseFire,  //Pause in place to fire
        DualControlPent, //Press two buttons whilst firing to fire diagonal up, pentagonal or straight up, left, or right
        FullMouse, // Aims whereever the mouse is
        DualControlTri, //Press two buttons whilst firing to fire straight up, left, or right
        NoAim // the character is locked aim where they are looking
    }
    [Tooltip("The key to fire the bow")]
    public KeyCode shoot = KeyCode.Space;

    public ChargeType style;
    public AimType aim;

    [Tooltip("The particle system in the bow object that is used for arrows")]
    public GameObject arrow;
    //offset keeps the gun held in the same place
    private Rigidbody2D player;
    /// <summary>
    /// Start overwrites this with the bow's starting distance from its parent, so the initializer
    /// only holds until then.
    /// </summary>
    private float offset = 0.6f;
    public float charge;
    public float LaunchForce;
    /// <summary>
    /// Scales the base damage of 10. Flat and Auto shots deal 10 * damageScaler, for example 100
    /// with the default of 10.
    /// </summary>
    public float damageScaler = 10;
    /// <summary>
    /// Written by the aim methods and read by fire as the push direction. It is a unit vector after
    /// findDirection or rotatebow, and it starts as zero.
    /// </summary>
    Vector2 direction;
    public Animator ann;

    //aimguns
    public KeyCode aimLeft = KeyCode.LeftArrow;
    public KeyCode aimRigh = KeyCode.RightArrow;
    public KeyCode aimUp = KeyCode.UpArrow;
    public float bowOffset;

    [Tooltip("How long it can be charged")]
    public float maxCharge;
    [Tooltip("How quickly shots charge")]
    public float chargeRate;
    [Tooltip("Minimum charge time")]
    public float minCharge;
    public AnimationCurve chargeLevels;
    /// <summary>
    /// Shots per second in Auto mode. At 0 the interval 1f / fireRate is infinite and Auto never
    /// fires.
    /// </summary>
    public int fireRate;
    public AudioSource s_charge;
    public AudioSource s_fire;
    public float volume;

    public bool IsFireing;
    // Start is called before the first frame update
    void Start()
    {
        ann = GetComponentInParent<Animator>();
        player = GetComponentInParent<Rigidbody2D>();
        offset = transform.localPosition.magnitude;
        // This replaces any key set in the Inspector, so Space always shoots.
        shoot = KeyCode.Space;
        bowOffset = transform.localPosition.y;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        try
        {
            // Pins the local height to the Start value. An aim mode that calls rotatebow later in
            // the same frame overwrites it again, so the pin only shows in frames where no
            // rotation is applied.
            transform.localPosition = new Vector3(transform.localPosition.x, bowOffset, 0);
        }
        catch (System.Exception)
        {

        }
        
        // Release sets the animator's HasFired flag in every charge mode, whether or not a shot is
        // spawned.
        if (Input.GetKeyUp(shoot))
            ann.SetBool("HasFired", true);

        switch (style)
        {
            case ChargeType.Linear:
                LinearShot();
                break;

            case ChargeType.Curve:
                curveCharge();
                break;

            case ChargeType.Flat:
                flatShot();
                break;

            case ChargeType.Auto:
                autoFire();
                break;

            default:
                break;
        }
        switch (aim)
        {
            case AimType.DualControlPent:
                DualControlPentBow();
                break;
            case AimType.FullMouse:
                MouseControlledBow();
                break;
            case AimType.PauseFire:
                pauseFire();
                break;
            case AimType.DualControlTri:
                DualControlTriBow();
                break;
            case AimType.NoAim:
                NoAim();
                break;

        }
    }

    /// <summary>
    /// Only stops the parent body while shoot is held. direction is not set here, so shots keep
    /// whatever direction was last written, which is zero unless another mode ran.
    /// </summary>
    private void pauseFire()
    {
        if (Input.GetKey(shoot))
            gameObject.GetComponentInParent<Rigidbody2D>().velocity = Vector2.zero;

    }

    private void NoAim()
    {
        // Reads the facing flag kept by PlayerMovement on the parent. -180 and 0 give the left and
        // right bow rotations.
        if(gameObject.GetComponentInParent<PlayerMovement>().playerfaceR == false)
        {
            direction = Vector2.left;
            rotatebow(-180);
        }
        else
        {
            direction = Vector2.right;
            rotatebow(0);
        }
    }

    /// <summary>
    /// Rotates the bow about z and places it at distance offset along direction in the parent's
    /// space. For example, with offset 0.6 and direction (0, 1), it is placed at local (0, 0.6).
    /// Normalizing first lets the mouse mode pass a vector of any length.
    /// </summary>
    private void rotatebow(float angle)
    {
        Quaternion rotation = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
        transform.rotation = rotation;
        direction.Normalize();
        transform.localPosition = direction * offset;
    }
    
    /// <summary>
    /// Converts degrees to a unit vector. 45 gives about (0.707, 0.707), and -225 gives about
    /// (-0.707, 0.707), the same as 135.
    /// </summary>
    private void findDirection(float angle)
    {
        //angle = radian
        angle = angle * Mathf.PI / 180;
        direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }

    private void MouseControlledBow()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        // Only x and y are kept. The vector runs from the player body to the cursor.
        direction = mousePos - player.transform.position;

        // Atan2 returns -180 to 180 degrees, measured from +x.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        rotatebow(angle);
    }

    /// <summary>
    /// Up with left aims at 135 degrees, up with right at 45 and up alone at 90. Left alone aims at
    /// 180 and right at 0. With no aim key held, the previous direction stays.
    /// </summary>
    private void DualControlPentBow()
    {

        if (Input.GetKey(aimUp))
        {
            if (Input.GetKey(aimLeft))
            {
                findDirection(-225);
                rotatebow(-225);
            }
            else if (Input.GetKey(aimRigh))
            {
                findDirection(45);
                rotatebow(45);
            }
            else
            {
                findDirection(90);
                rotatebow(90);
            }
        } else
        {
            if (Input.GetKey(aimLeft))
            {
                findDirection(180);
                rotatebow(180);
            }
            else if (Input.GetKey(aimRigh))
            {
                findDirection(0);
                rotatebow(0);
            }
        }
    }

    /// <summary>
    /// Up wins over left, and left wins over right. No diagonal is possible, and with no key held
    /// the last direction stays.
    /// </summary>
    private void DualControlTriBow()
    {
            if (Input.GetKey(aimUp))
            {

                findDirection(90);
                rotatebow(90);
            }
            else if (Input.GetKey(aimLeft))
            {
 
                findDirection(180);
                rotatebow(180);
            }
            else if (Input.GetKey(aimRigh))
            {

                findDirection(0);
                rotatebow(0);
            }
        
    }


    /// <summary>
    /// Charge grows by chargeRate per second while held, up to about maxCharge; a release at or
    /// above minCharge fires with damage in proportion to the charge.
    /// </summary>
    private void LinearShot()
    {
        if (Input.GetKeyUp(shoot) && charge >= minCharge) //fire the shot
        {
            // Damage grows in step with charge; with damageScaler 10 and charge 1.5 it is 150. A
            // release below minCharge fires nothing and keeps charge, so the next hold starts from
            // that value.
            fire((int)(10 * damageScaler * charge));
            charge = 0;
        }
        else if (Input.GetKey(shoot) && charge < maxCharge) // charge
        {
            // Charge is added only while below maxCharge, so it can go past maxCharge by one
            // frame's increment.
            charge = charge + chargeRate * Time.deltaTime;
        }
    }
    private void curveCharge()
    {
        if (Input.GetKeyUp(shoot)) //fire the shot
        {
            // The curve maps held time to a damage factor. A release where the curve is 0 or below
            // fires nothing and keeps charge. The key-down frame adds no charge because it takes
            // the other branch.
            if (chargeLevels.Evaluate(charge) > 0)
            {
                fire((int)(10 * damageScaler * chargeLevels.Evaluate(charge)));
                charge = 0;
                // Audio and animator errors are only logged, and the shot has already been spawned
                // before they run.
                try
                {
                    ann.SetBool("HasFired", true);
                    s_charge.Pause();
                    s_fire.Play();
                }
                catch (System.Exception)
                {
                    Debug.Log("Darn");
 
                }
            }
        }
        else 
        {
            if (Input.GetKeyDown(shoot))
            {
                try
                {
                    s_charge.Play();
                    Debug.Log("TEST");
                }
                catch (System.Exception)
                {

                }
                ann.SetBool("HasFired", false);
                Debug.Log("Space Down");
                ann.SetTrigger("FireTrig");
            }
            else if (Input.GetKey(shoot) && charge < maxCharge) // charge
            {
                charge = charge + chargeRate * Time.deltaTime;
            }
        }
    }

    private void flatShot()
    { 
        // Each release fires a fixed 10 * damageScaler, with no charge involved.
        if (Input.GetKeyUp(shoot))
            fire((int)(10 * damageScaler));
    }

    /// <summary>
    /// While held, fires every 1 / fireRate seconds; charge counts the time.
    /// </summary>
    private void autoFire()
    { 
        if (Input.GetKey(shoot))
        {
            charge += Time.deltaTime;
            // With fireRate 4 the interval is 0.25 s. Subtracting instead of zeroing carries
            // leftover time forward, so the average stays at 4 shots per second, though at most
            // one shot fires per frame. Charge is not cleared on release.
            if (charge >= 1f / fireRate)
            {
                fire((int)(10 * damageScaler));
                charge -= 1f / fireRate;
            }
        }
    }

    /// <summary>
    /// The template may be inactive, so the clone is switched on. It takes the bow's position and
    /// rotation, and isOG is set false on the clone. IsFireing is set here and not cleared anywhere
    /// in this class.
    /// </summary>
    private void fire(int damage)
    {
        IsFireing = true;
        GameObject go = Instantiate(arrow);
        go.SetActive(true);
        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
        Projectile shot = go.GetComponent<Projectile>();
        shot.damage = damage;
        shot.isOG = false;
        // With a zero direction, the arrow gets no push.
        go.GetComponent<Rigidbody2D>().AddForce(direction * LaunchForce);

    }
}
