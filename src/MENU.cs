/*
 * Scene-navigation handlers for menu buttons: load the next build index, the Instructions or Menu
 * scene, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MENU : MonoBehaviour
{

    public void StartGame(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }

    public void loadInstructions(){
        SceneManager.LoadScene("Instructions");
    }

    public void loadMenu(){
        SceneManager.LoadScene("Menu");
    }

    public void Quit(){
        Application.Quit();
    }


}
