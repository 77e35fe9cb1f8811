/*
 * Runs a small text program that steers the player. onRun parses the editor text into a queue of
 * single-step instructions held in code, and FixedUpdate executes one queued instruction per fixed
 * step, keeping the heading in dir and the queue position in i. Reaching the end of the queue
 * calls EndGame, which freezes time, while LevelComplete clears the queue instead. Restart resumes
 * time and either reloads the scene or loads the next one, depending on levelCompleted.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameController : MonoBehaviour
{

    public Text EditorText;
    public Text game_over;
    public Text write_code;
    public Text Ans;
    public GameObject player;
    public GameObject test;
    public GameObject restart;
    public GameObject editor;
    public GameObject run;
    public GameObject hint;
    public GameObject write;

    /// <summary>
    /// Heading used by FixedUpdate: 0 is +x, 1 is -y, 2 is -x and 3 is +y. It starts at 0.
    /// </summary>
    int dir;
    char[] separator = {'\n'};
    string[] code;
    /// <summary>
    /// Hint programs, one per level, chosen by showHint from the active scene's build index.
    /// </summary>
    string[] answers = {"move 20", "move 15\nturn L\nmove 6", "move 4\nturn R\nmove 5\nturn L\nmove 12\nturn L\nmove 5\nturn R\nmove 6"};
    bool isEditorOpen;
    bool error;
    bool levelCompleted ; 

    void Start()
    {

        restart.gameObject.SetActive(false);

        hint.gameObject.SetActive(false);

        run.gameObject.SetActive(false);

        editor.gameObject.SetActive(false);

        // An empty queue keeps FixedUpdate idle until onRun fills it.
        code = new string[0];
        i = 0;
	    levelCompleted = false;

    }

    int i;
    void FixedUpdate()
    {

        if (code.Length!=0)
        {
            // Running past the last instruction without a LevelComplete call ends the game. The
            // queue is emptied so that later steps do nothing.
            if(i >= code.Length)
            {
                code = new string[0];
                i = 0;
                run.gameObject.SetActive(true);
                editor.gameObject.SetActive(true);
                EndGame();
                Debug.Log(i);
                return;
            }
            run.gameObject.SetActive(false);
            editor.gameObject.SetActive(false);

            bool flag=true;
            string temp = code[i];

            // Queue entries come from onRun and are all longer than four characters, so these
            // index reads stay in range.
            if (temp.Substring(0,4)== "move" && temp[4] == ' '){

                string moveCount = temp.Substring(5) ;
                foreach (char c in moveCount)
                {
                    if (!char.IsDigit(c))
                    {
                        flag = false;
                        break;
                    }
                }

                if (flag)
                {
                    int n = int.Parse(moveCount);
                    switch (dir)
                    {
                        case 0:
                            // Each unit moves 2 - 0.185 = 1.815 along x, so n = 1 shifts x by
                            // 1.815. Vertical moves use 1.53 per unit.
                            player.transform.position = new Vector3(player.transform.position.x + 2*n - 0.185f*n, player.transform.position.y, player.transform.position.z);
                            break;
                        case 1:
                            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - n*1.53f, player.transform.position.z);
                            break;
                        case 2:
                            player.transform.position = new Vector3(player.transform.position.x - 2*n + 0.185f*n, player.transform.position.y, player.transform.position.z);
                            break;
                        case 3:
                            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + n*1.53f, player.transform.position.z);
                            break;
                    }
                }
                else
                    Debug.Log(moveCount + "steps not integer");
            }

            
            else if(temp.Substring(0,4)=="turn" && temp[4] == ' '){
                
                if (temp.Substring(5) == "L")
                {
                    // Adding 3 mod 4 turns left, so heading 0 (+x) becomes 3 (+y). A right turn
                    // takes 0 to 1 (-y).
                    dir = (dir + 3)%4;
                }
                else if (temp.Substring(5) == "R")
                {
                    dir = (dir + 1)%4;
                }
                else{
                    Debug.Log("Wrong turn syntax\n");}
            }
                    

            i++;
        }
    }


    public void onRun()
    {
        // Blank lines are dropped. Lines that match neither command are skipped without notice.
        string[] codeText = EditorText.text.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);

        List<string> codeList = new List<string>();

        foreach (string line in codeText){
            error = false;
            if (line.Length > 4 && line.Substring(0,4) == "move" && line[4] == ' '){
                string moveCount = line.Substring(5);

                foreach (char c in moveCount)
                {
                    if (!char.IsDigit(c))
                    {
                        error = true;
                        break;
                    }
                }

                // TryParse fails on an empty count or one too large for int, so such lines add
                // nothing. A line like move 3 becomes three move 1 entries, so FixedUpdate moves
                // one unit per step.
                if(!error && int.TryParse(moveCount, out int n))
                {
                    for (int i = 0; i < n; i++)
                        codeList.Add("move 1");
                }


            }
            else if (line.Length > 4 && line.Substring(0,4)=="turn" && line[4] == ' ')
                codeList.Add(line);
        }

        
        // A non-empty array starts execution on the next FixedUpdate.
        code = codeList.ToArray();

    }

    public void EndGame()
    {
        game_over.enabled = true;
        restart.gameObject.SetActive(true);
        hint.gameObject.SetActive(true);
        write.gameObject.SetActive(false);
        run.gameObject.SetActive(false);
        // A zero time scale stops FixedUpdate, halting any remaining instructions until Restart
        // sets it back to 1.
        Time.timeScale = 0f;
    }

    public void LevelComplete(){
	    levelCompleted = true;
        // Emptying the queue keeps FixedUpdate from running further instructions or reaching
        // EndGame.
        code = new string[0];
        game_over.text = "LEVEL COMPLETED !!";
        // Flips the visibility, so the text shows when it was hidden.
        game_over.enabled = !game_over.enabled;
        hint.gameObject.SetActive(false);
        write.gameObject.SetActive(false);

        // The scene named Level03 leads to credits and every other scene to the next level, as
        // loaded by Restart.
        if(SceneManager.GetActiveScene().name == "Level03")
        {
            restart.GetComponentInChildren<Text>().text = "CREDITS";
        }

        else
        {
            restart.GetComponentInChildren<Text>().text = "NEXT LEVEL";
        }


        restart.gameObject.SetActive(true);
    }

    public void Restart()
    {
        Time.timeScale = 1f;
        // A failed level reloads the same scene, while a completed one loads the next build index.
        if(!levelCompleted)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        else
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void onClickWriteCode()
    {
        if (!isEditorOpen)
        {
            run.gameObject.SetActive(true);
            editor.gameObject.SetActive(true);
            write_code.text = "Hide Editor";
        }
        else
        {
            run.gameObject.SetActive(false);
            editor.gameObject.SetActive(false);
            write_code.text = "Write Code";
        }
        isEditorOpen = !isEditorOpen;
    }

    public void showHint()
    {
	    // The scene at build index 1 shows answers[0], and build index 3 shows answers[2].
	    Ans.text = answers[(SceneManager.GetActiveScene().buildIndex)-1];
        Ans.enabled = true;
        editor.gameObject.SetActive(false);
    }


}
