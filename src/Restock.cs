/*
 * Spawns a "mans" resource as a child at this object's pose on start. It spawns another each time
 * it enters a trigger tagged "Station", along with the "SoundComponent 1" sound object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class Restock : MonoBehaviour
{
    private GameObject prefab;

    // Start is called before the first frame update
    void Start()
    {
        RestockMan();
    }

    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Station")
        {
            RestockMan();
            GameObject go = Resources.Load<GameObject>("SoundComponent 1");
            Instantiate(go);
        }
    }

    private void RestockMan()
    {
        Instantiate(Resources.Load("mans"), this.transform.position, this.transform.rotation, gameObject.transform);
    }
}
