using UnityEngine;

public class Pendulum : MonoBehaviour {
    AudioSource audioSource;

    void Awake()
    {
        this.audioSource = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only lemming collisions play the swing sound.
        if (collision.collider.gameObject.CompareTag("Lemming")) {
            audioSource.Play();
        }
    }
}
