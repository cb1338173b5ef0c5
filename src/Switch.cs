/*
 * On each left click, casts a ray from the main camera for up to 20000 units. A hit on a collider
 * tagged "Switch" plays a sound, triggers the lever animation and flips both of its node groups.
 * It also marks the lever inactive until a coroutine restores it after waitTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections;

public class Switch : MonoBehaviour, IClickable
{
    private Animator anim;
    public Material switchActive;
    public Material switchInactive;

    public float waitTime = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit lever_hit;
            Ray lever_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(lever_ray, out lever_hit, 20000f))
            {
                // For a "BridgeSwitch" hit, only its Animator is fetched; nothing else is done for
                // it here.
                if (lever_hit.collider.tag == "Switch" || lever_hit.collider.tag == "BridgeSwitch")
                {
                    anim = lever_hit.collider.gameObject.GetComponent<Animator>();

                    if(lever_hit.collider.tag == "Switch")
                    {
                        AudioSource au = GetComponent<AudioSource>();
                        au.Play();
                        anim.SetTrigger("lever");

                        SwitchNodes sn = lever_hit.collider.gameObject.GetComponent<SwitchNodes>();

                        // Each group is flipped on its own, so they alternate only if exactly one
                        // of them starts active.
                        sn.rightNodes.SetActive(!sn.rightNodes.activeSelf);
                        sn.leftNodes.SetActive(!sn.leftNodes.activeSelf);

                        lever_hit.collider.gameObject.GetComponent<Renderer>().material = switchInactive;

                        // After the retag the outer check no longer matches, so clicks on this
                        // lever are ignored until ResetSwitch puts the tag back.
                        lever_hit.collider.tag = "SwitchInactive";

                        StartCoroutine(ResetSwitch(waitTime, lever_hit));
                    }


                }

                Debug.Log("Hello Train!");
            }
        }
    }

    IEnumerator ResetSwitch(float waitTime, RaycastHit hit)
    {
        yield return new WaitForSeconds(waitTime);
        hit.collider.tag = "Switch";
        hit.collider.gameObject.GetComponent<Renderer>().material = switchActive;
    }
}
