using UnityEngine;

// Why is this needed??
// Well, as these items like swings and doors rotate, they push hard into objects like the floor, char and table
// Unity, as much as it pains me to say, can sometimes not detect any collisions, so they will get stuck inside
// objects, pushing all kinds of havoc our way.
// This script makes sure they can't rotate past a certain point - they won't make havoc.

public class Moveable : MonoBehaviour {
    public bool limitRotationZ;
    public bool dragX;
    Rigidbody body;

    float timeSinceLastCollision;
    int cnt;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

	void Update () {
        timeSinceLastCollision += Time.deltaTime;
        if (this.limitRotationZ) {
            // Euler z comes back in 0..360; mapping above 180 to negative gives a signed angle so
            // the ±1.5 degree clamp works both ways.
            Vector3 rotation = this.transform.rotation.eulerAngles;
            if (rotation.z > 180f) {
                rotation.z -= 360f;
            }
            if (rotation.z > 1.5f) {
                rotation.z = 1.5f;
                Quaternion newRotation = Quaternion.Euler(rotation);
                this.transform.rotation = newRotation;
            } else if (rotation.z < -1.5f) {
                rotation.z = -1.5f;
                Quaternion newRotation = Quaternion.Euler(rotation);
                this.transform.rotation = newRotation;
            }
        }

        // Damps slow horizontal motion only between 0.1 and 0.5 seconds after the last collision,
        // letting the push land first and then settling drift.
        if (this.dragX && this.timeSinceLastCollision > 0.1f && this.timeSinceLastCollision < 0.5f) {
            if (Mathf.Abs(this.body.velocity.x) < 0.5f) {
                Vector3 v = this.body.velocity;
                v.x *= 0.25f;
                this.body.velocity = v;
            }
        }
	}


    void OnCollisionEnter(Collision collision)
    {
        // Any collision resets the timer, not only lemmings.
        this.timeSinceLastCollision = 0f;
    }
}
