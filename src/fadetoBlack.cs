using UnityEngine;

public class fadetoBlack : MonoBehaviour
{
    SpriteRenderer me;
    public float faderate;

    // Start is called before the first frame update
    void Start()
    {
        me = gameObject.GetComponent<SpriteRenderer>();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Lowers alpha a step per call and returns true once fully transparent; alpha can dip just
    /// below zero on the last step.
    /// </summary>
    public bool fade()
    {
        if (me.color.a > 0)
        {
            me.color += new Color(0,0,0,-faderate*Time.deltaTime);
            return false;
        }
        else
        {
            return true;
        }

    }
}
