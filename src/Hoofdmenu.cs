/*
 * R reloads the active scene and Escape loads the scene named by MenuLevel, while LoadLevel and
 * Exit are public methods for other callers.
 */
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
        if (Input.GetKeyDown("r"))
        {
            // The kill counter is static, so it outlives scene loads and has to be zeroed by hand
            // before a reload.
            UITracker.amountOfKills = 0;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        if (Input.GetKeyDown("escape"))
        {
            SceneManager.LoadScene(MenuLevel);
        }
    }
    public void LoadLevel(int Level)
    {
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
