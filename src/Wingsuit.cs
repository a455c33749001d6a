/*
 * Rates a pass of Cube_board through the trigger by the speed of bodyIs1 and shows the rating as
 * two GUI boxes at different horizontal positions. A collision after that replaces the shown
 * rating with the bingo text.
 */
using UnityEngine;

public class Wingsuit : MonoBehaviour 
{
    public bool show1;
    public bool show2;
    public bool show3;
    public Rigidbody bodyIs1;
    public string bingo = string.Empty;
    public double distance;

    void Start () 
    {
        bingo = "BINGO!";
    }
    
    void OnTriggerEnter(Collider other) 
    {
        if (other.name == "Cube_board")
        {
            // A speed strictly between 45 and 70 sets show1, and a speed above 70 sets show2. A
            // speed of exactly 70, or of 45 or less, sets nothing, so 70.0 leaves both flags
            // false.
            if (bodyIs1.velocity.magnitude > 45)
            {
                if (bodyIs1.velocity.magnitude < 70)
                {
                    show1 = true;
                }
            }
            
            if (bodyIs1.velocity.magnitude > 70)
            {
                show2 = true;
                
                // Distance to the main camera minus 4, shown to the player in metres.
                distance = Vector3.Distance(transform.position, Camera.main.transform.position) - 4;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (show1 || show2)
        {
            show1 = false;
            show2 = false;
            show3 = true;
        }
    }

    void OnGUI()
    {
        if (show1)
        {
            GUI.Box(new Rect(Screen.width/3.35f, Screen.height/2 - 7, 149, 40), "WINGSUIT!!!");
            GUI.Box(new Rect(Screen.width/1.45f, Screen.height/2 - 7, 149, 40), "WINGSUIT!!!");
        }

        if (show2)
        {
            GUI.Box(new Rect(Screen.width/3.35f, Screen.height/2 - 7, 249, 40), "YOU MAD. Proximity: " + distance + "m");
            GUI.Box(new Rect(Screen.width/1.45f, Screen.height/2 - 7, 249, 40), "YOU MAD. Proximity: " + distance + "m");
        }
        
        if (show3)
        {
            GUI.Box(new Rect(Screen.width/3.35f, Screen.height/2 - 7, 349, 40), bingo);
            GUI.Box(new Rect(Screen.width/1.45f, Screen.height/2 - 7, 349, 40), bingo);
        }
    }
}
