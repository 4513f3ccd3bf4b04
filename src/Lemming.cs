/*
 * A walking lemming that moves by moveSpeed times the frame time each frame, while other scripts
 * drive it through its public methods: reversing or stopping it, playing its clips, laying a
 * bridge copy at its own pose, or leaving an explosion and destroying itself. Its clips play
 * through the AudioSource found in Awake, which must already be on the object by then.
 */
using UnityEngine;

public class Lemming : MonoBehaviour {
    public Vector3 moveSpeed;
    public LemmingExploder exploder;
    public AudioClip clipOhOh;
    public AudioClip clipCountdown;
    public GameObject prefabBridge;
    public GameObject prefabExplosion;

    AudioSource audioSource;

    void Awake()
    {
        this.audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        this.transform.position += this.moveSpeed * Time.deltaTime;
    }

    public void Turn()
    {
        this.moveSpeed.x = -this.moveSpeed.x;
        this.transform.Rotate(new Vector3(0, 180f, 0));
        // Turns the countdown digits back so they stay readable.
        if (this.exploder != null) {
            this.exploder.TurnText();
        }
    }

    public void Idle()
    {
        this.moveSpeed = Vector3.zero;
    }

    public void SayOhOh()
    {
        this.audioSource.PlayOneShot(this.clipOhOh);
    }

    public void PlayCountdown()
    {
        this.audioSource.PlayOneShot(this.clipCountdown);
    }

    public void OnPlaceBridge()
    {
        Instantiate(this.prefabBridge, this.transform.position, this.transform.rotation);
    }

    public void DoExplode()
    {
        Instantiate(this.prefabExplosion, this.transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
}
