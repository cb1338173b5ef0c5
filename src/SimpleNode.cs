/*
 * Moves forward along its right axis at speed units per second. On entering a trigger tagged
 * "Node", it takes that node's world yaw and keeps its own pitch and roll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class SimpleNode : MonoBehaviour
{
    public List<GameObject> nodes;

    public int nodetracker = 0;

    public float speed;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Node")
        {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, other.gameObject.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, speed * Time.deltaTime);
    }
}
