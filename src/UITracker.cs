using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class UITracker : MonoBehaviour
{
    /// <summary>
    /// Static so passengers can add to it without a reference; it outlives scene loads.
    /// </summary>
    public static int amountOfKills = 0;
    public Text kills;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        kills.text = "Explosive Accidents : " + amountOfKills.ToString();
    }
}
