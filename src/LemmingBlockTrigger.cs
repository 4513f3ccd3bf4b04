/*
 * Turns back any lemming that enters this trigger while walking toward the collider's centre, and
 * leaves lemmings already heading away alone.
 */
using UnityEngine;

public class LemmingBlockTrigger : MonoBehaviour {
    Collider collider;

    void Awake()
    {
        this.collider = GetComponent<Collider>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Lemming") {
            Lemming lemming = other.gameObject.GetComponent<Lemming>();
            if (lemming) {
                // For example, a lemming at x 2 with the centre at x 5 and a positive moveSpeed.x
                // turns; a lemming exactly at the centre's x never turns.
                if (lemming.transform.position.x < collider.bounds.center.x && lemming.moveSpeed.x > 0f) {
                    lemming.Turn();
                } else if (lemming.transform.position.x > collider.bounds.center.x && lemming.moveSpeed.x < 0f) {
                    lemming.Turn();
                }
            }
        }
    }
}
