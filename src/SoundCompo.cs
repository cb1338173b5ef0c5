using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;

public class SoundCompo : MonoBehaviour
{

    private AudioSource au;
    // Start is called before the first frame update
    void Start()
    {
        au = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (au.isPlaying == false)
        {
            // Removes the spawned sound object as soon as its clip has stopped playing.
            Destroy(gameObject);
        }
    }
}
