using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class WiggleExtension : WiggleMultiplier
{
    private WiggleMultiplier trainInFront;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Applies the tilt constantly, without the wobble timer used in WiggleMultiplier.
        transform.rotation = Quaternion.Euler(new Vector3(xRot * xRotMultiplier, transform.rotation.eulerAngles.y, zRot * zRotMultiplier));
    }
}
