using UnityEngine;

//making the enemies go back after they hit turnPoint
public class TurnPoint : MonoBehaviour
{
    public GameObject wisp;
    public EnemyMovement Movement;

    void Start()
    {
        // Looked up once at Start, so wisp must be assigned beforehand.
        Movement = wisp.GetComponent<EnemyMovement>(); 
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collider2d)
    {
        if (collider2d.CompareTag("Enemy"))
        {
            // The enemy touching this point turns.
            collider2d.GetComponent<EnemyMovement>().enemyTurn();
        }
            
    }
}
