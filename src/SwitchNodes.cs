/*
 * Holds the two node groups that a Switch click toggles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class SwitchNodes : MonoBehaviour
{
    public GameObject leftNodes;
    public GameObject rightNodes;
}
