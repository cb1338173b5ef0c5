/*
 * Sends a figure flying when it collides with something tagged "DetachMan" or when Fly is called
 * from elsewhere. After a random one to five second delay it explodes: it spawns a sound object,
 * counts a kill, plays its child particles and deactivates itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class ManFlyBehaviour : MonoBehaviour
{
    private ParticleSystem system;

    private bool canExplode = true;
    public float power = 10.0f;

    private void Awake()
    {
        system = GetComponentInChildren<ParticleSystem>();
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "DetachMan")
        {
            Fly();
        }
    }

    public void Fly()
    {
        if (canExplode)
        {
            Debug.Log("Flying");

            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
            {
                body.isKinematic = false;
                transform.parent = null;
                

                body.AddRelativeForce(UnityEngine.Random.onUnitSphere * power);
            }

            StartCoroutine(PrepareExplosion(UnityEngine.Random.Range(1f, 5f)));
        }
    }

    IEnumerator PrepareExplosion(float timeToWait)
    {
        // Cleared at the start of the wait, so further Fly calls during the delay cannot start a
        // second explosion.
        canExplode = false;
        yield return new WaitForSeconds(timeToWait);
        Explode();
    }

    private void Explode()
    {
        GameObject go = Resources.Load<GameObject>("SoundComponent");
        Instantiate(go);
        UITracker.amountOfKills = UITracker.amountOfKills + 1;
        Rigidbody body = GetComponent<Rigidbody>();
        body.velocity = Vector3.zero;
        system.Play();
        // The particles are unparented before this object is deactivated; otherwise they would be
        // hidden together with it.
        system.gameObject.transform.parent = null;
        gameObject.SetActive(false);
    }
}
