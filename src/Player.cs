/*
 * Moves the object one unit for each arrow-key press read in Update. The dir field holds a
 * heading, starting at 1, that turn rotates and move consults.
 */
using UnityEngine;
using UnityEngine.UI;


public class Player : MonoBehaviour
{
    int dir;
    // Start is called before the first frame update
    void Start()
    {
        dir = 1; 
    }

    // Update is called once per frame
    void Update()
    {
        // Only one arrow is applied per frame because of the else-if chain. Writing a Vector2 back
        // to the position sets z to 0.
        Vector2 selfPos = transform.position;

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            selfPos.x += 1;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            selfPos.x -= 1;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            selfPos.y -= 1;
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            selfPos.y += 1;
        }

        transform.position = selfPos;
    }


    void move(int steps)
    {
        Vector2 selfPos = transform.position;

        if (Input.GetKeyDown(KeyCode.RightArrow) && dir==1)
        {
            selfPos.x += steps;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) && dir==3)
        {
            selfPos.x -= steps;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) && dir==4)
        {
            selfPos.y -= steps;
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow) && dir==1)
        {
            selfPos.y += steps;
        }

        transform.position = selfPos;
    }

    /// <summary>
    /// A tdir of 1 adds one mod 4. Any other value subtracts one and replaces 0 with 4, so a dir of
    /// 1 turned this way becomes 4.
    /// </summary>
    void turn(int tdir)
    {

        if (tdir==1)
        {
            dir=(dir+1)%4;
        }
        else{
            dir--;
            if(dir==0)
                dir=4;
        }
        
    }
    
}
