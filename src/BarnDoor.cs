/*
 * Keeps the rigid bodies of its direct children frozen until a collider tagged "Train" enters the
 * trigger, then plays a sound and hands them to physics so the door falls apart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class BarnDoor : MonoBehaviour
{
    private Rigidbody[] rb;
    private Collider col;

    // Start is called before the first frame update
    void Start()
    {
        rb = new Rigidbody[this.transform.childCount];
        for (int i = 0; i < this.transform.childCount; i++)
        {
            rb[i] = this.transform.GetChild(i).gameObject.GetComponent<Rigidbody>();
        }

        foreach (Rigidbody thing in rb)
        {
            thing.isKinematic = true;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Unity still sends trigger messages to a disabled component, so this check and the
        // disabling below make the door break only once.
        if (enabled && col.tag == "Train")
        {
            AudioSource au = GetComponent<AudioSource>();
            au.Play();
            foreach (Rigidbody thing in rb)
            {
                thing.isKinematic = false;
            }

            this.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
