/*
 * Tilts the object by xRot and zRot, each scaled by its multiplier, while a wobble timer runs, and
 * keeps the current yaw. ResetWobbleTime, called by BezièrGod at each node, refills the timer.
 * Once the timer runs out, the tilt drops to zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class WiggleMultiplier : MonoBehaviour
{
    private BezièrGod bGod;

    public float xRot;

    public float zRot;

    public float xRotMultiplier = 1;
    public float zRotMultiplier = 1;

    public float xRotCurMult;

    public float zRotCurMult;

    public float wobbleTime;

    public float wobbleDuration = 25.0f;
    public float wobbleDecrement = 2.0f;

    void Start()
    {
        bGod = transform.parent.GetComponent<BezièrGod>();
    }

    public void ResetWobbleTime()
    {
        wobbleTime = wobbleDuration;
    }

    void Update()
    {
        if (wobbleTime > 0)
        {
            xRotCurMult = 1;
            zRotCurMult = 1;

            // The timer drains at wobbleDecrement per second, so a wobble lasts
            // wobbleDuration / wobbleDecrement seconds.
            wobbleTime -= wobbleDecrement * Time.deltaTime;
        }
        else
        {
            xRotCurMult = 0;
            zRotCurMult = 0;
        }

        // For example, xRot 5 with xRotMultiplier 2 tilts 10 degrees while wobbling and 0
        // afterwards.
        transform.rotation = Quaternion.Euler(new Vector3(xRot * xRotMultiplier * xRotCurMult, transform.rotation.eulerAngles.y, zRot * zRotMultiplier * zRotCurMult));
    }
}
