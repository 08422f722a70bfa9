using UnityEngine;
using UnityEngine.UI;

public class ScoreUI : MonoBehaviour
{
    Text scoreT;
    // Start is called before the first frame update
    void Start()
    {
        scoreT = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        try
        {
            scoreT.text = "Score:" + Camera.main.GetComponent<gameControl>().score;
        }
        catch (System.Exception)
        {
 
            throw;
        }
        
    }
}
