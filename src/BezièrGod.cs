/*
 * Moves this object steadily along its own right axis. When it enters a trigger tagged "Node", it
 * takes that node's yaw so the path turns there, restarts the wobble of its first child's
 * WiggleMultiplier and, if audiOn, plays two sounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class BezièrGod : MonoBehaviour
{
    public Collider currentTrigger;

    public List<GameObject> nodes;

    public int nodetracker = 0;

    public float speed;

    public bool audiOn;

    public bool switching;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Node")
        {
            Physics.IgnoreCollision(other, currentTrigger);

            // Only the yaw comes from the node, and pitch and roll stay as they were; local angles
            // are read, so they equal world angles only when the parents are unrotated.
            transform.rotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, other.gameObject.transform.localRotation.eulerAngles.y, transform.localRotation.eulerAngles.z);


            WiggleMultiplier wg = transform.GetChild(0).GetComponent<WiggleMultiplier>();

            wg.ResetWobbleTime();

            if (audiOn)
            {
                AudioSource au = GetComponent<AudioSource>();
                au.Play();
                wg.GetComponent<AudioSource>().Play();
            }
        }
    }

    void Update()
    {
        // The target is one unit ahead, so each frame moves speed times deltaTime up to one unit;
        // speed 5 at 60 fps moves about 0.083.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, speed * Time.deltaTime);
    }
}
