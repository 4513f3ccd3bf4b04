using UnityEngine;

/// <summary>
/// Animator state behaviour that asks the Lemming on the same object to place a bridge partway
/// through the animation.
/// </summary>
public class LemmingBehaviourBridge : StateMachineBehaviour {
    bool placedBridge;

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        this.placedBridge = false;
    }
    // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Fires once per state entry, at 70% of the clip; the flag is reset on enter so replaying
        // the state lays another bridge.
        if (stateInfo.normalizedTime > 0.7f && this.placedBridge == false) {
            Lemming lemming = animator.gameObject.GetComponent<Lemming>();
            lemming.OnPlaceBridge();

            this.placedBridge = true;
        }
    }
}
