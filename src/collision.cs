/*
 * Entering a trigger on an object named End completes the level, and any other trigger ends the
 * game.
 */
using UnityEngine;

public class collision : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "End")
        {
            FindObjectOfType<GameController>().LevelComplete();
        }

        else
        {
            FindObjectOfType<GameController>().EndGame();
        }
    }
}
