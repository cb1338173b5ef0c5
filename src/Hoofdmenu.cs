using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
public class Hoofdmenu : MonoBehaviour
{
    public string CurrentScene;
    public string MenuLevel;
    // Update is called once per frame
    void Update()
    {
        // GetKey repeats each frame while held, so the scene reloads over and over.
        if (Input.GetKey("r"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (Input.GetKey("escape"))
        {
            SceneManager.LoadScene(MenuLevel);
        }
    }
    public void LoadLevel(int Level)
    {
        // The static kill count survives scene loads, so it is cleared before loading.
        UITracker.amountOfKills = 0;
        Time.timeScale = 1f;
        SceneManager.LoadScene(Level);
    }

    public void Exit()
    {
        Application.Quit();
        Debug.Log("EXIT");
    }
}
