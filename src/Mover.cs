/*
 * Moves this object once, after OnTriggered is called, from where it stood at Awake to
 * destinationPosition over movementTime seconds. Its AudioSource plays during the move, and an
 * optional finishing clip plays on arrival.
 */
using UnityEngine;

public class Mover : MonoBehaviour {
    Vector3 startPosition;
    public Vector3 destinationPosition;
    public float movementTime = 5f;
    public AudioClip clipDone;

    bool isTriggered;
    bool isFinished;

    AudioSource audioSource;

    float timePassed;

    void Awake()
    {
        this.startPosition = this.transform.position;
    }

    void Start()
    {
        this.audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (this.isTriggered && this.isFinished == false) {
            this.timePassed += Time.deltaTime;
            float amount = GameEngineMath.ScaleValueWithSourceClamped(this.timePassed, 0f, this.movementTime, 0f, 1f);
            // Vector3.Lerp clamps its factor to the range 0 to 1, so the object cannot pass the
            // destination.
            Vector3 newPosition = Vector3.Lerp(startPosition, destinationPosition, amount);
            this.transform.position = newPosition;
            if (this.timePassed >= this.movementTime) {
                // Snaps exactly onto the destination and sets isFinished so that Update stops
                // moving the object on later frames.
                this.transform.position = destinationPosition;
                this.isFinished = true;
                this.audioSource.Stop();

                if (this.clipDone != null) {
                    this.audioSource.loop = false;
                    this.audioSource.PlayOneShot(this.clipDone);
                }
            }
        }
    }

    public void OnTriggered()
    {
        this.isTriggered = true;
        this.audioSource.Play();
    }
}
