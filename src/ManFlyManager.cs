/*
 * Collects the ManFlyBehaviour of each direct child at start. Each Space press then rolls a
 * separate random number per figure and calls Fly on those whose roll is below flying_chance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
public class ManFlyManager : MonoBehaviour
{
    public List<ManFlyBehaviour> flyingMen;
    public float flying_chance = 0;


    void Start()
    {
        flyingMen = new List<ManFlyBehaviour>();
        foreach (Transform man in transform)
        {
            flyingMen.Add(man.GetComponent<ManFlyBehaviour>());
        }
    }
    private void RandomFlyingMen()
    {
        foreach (ManFlyBehaviour man in flyingMen)
        {
            // With flying_chance 0.3, a roll of 0.25 launches the figure and 0.4 does not; the
            // default 0 launches none.
            float flyingTresh = UnityEngine.Random.Range(0f, 1f);

            if (flyingTresh < flying_chance)
            {
                man.Fly();
            }
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            RandomFlyingMen();
        }
    }
}
