using UnityEngine;
using UnityEngine.UI;

public class healthUI : MonoBehaviour
{
    public Sprite[] healthmeter;
    public GameObject player;
    private PlayerMovement move;

    public int score;

    // Start is called before the first frame update
    void Start()
    {
        move = player.GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        try 
        { 
            gameObject.GetComponent<Image>().sprite = healthmeter[move.health];
        }
        catch (System.Exception)
        {
 
        }
        
    }
}
