/*
 * Runs a lemming's explosion countdown. Each frame it shrinks timeLeft and shows the whole seconds
 * left on a text mesh, playing a countdown sound at each change. Near the end it makes the lemming
 * stop and say oh-oh once, then explodes it and disables this object.
 */
using UnityEngine;
using TMPro;

public class LemmingExploder : MonoBehaviour
{
    public Lemming lemming;
    public TextMeshPro textMesh;

    public float timeLeft;
    int timeLeftSeconds;
    int timeLeftSecondsCalc;

    bool playedOhOh;
    bool exploded;

    bool firstChange;


    void Update()
    {
        if (!this.exploded) {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0.6f && !this.playedOhOh) {
                this.lemming.Idle();
                this.lemming.SayOhOh();
                this.playedOhOh = true;
            }

            // The shown value is the truncated time plus one, so 2.3 shows 3. The last test
            // catches the final frame even when the shown value would not change.
            if (timeLeftSeconds != (int)timeLeft + 1 || firstChange || timeLeft <= 0f) {
                timeLeftSeconds = (int)timeLeft + 1;
                lemming.PlayCountdown();

                if (timeLeft <= 0f) {
                    lemming.DoExplode();
                    this.exploded = true;
                    this.gameObject.SetActive(false);
                } else {
                    this.textMesh.text = timeLeftSeconds.ToString();
                }
                firstChange = false;
            }
        }
    }

    public void TurnText()
    {
        this.textMesh.gameObject.transform.Rotate(new Vector3(0, 180f, 0));
    }

    public void ExplodeImmediately()
    {
        // The next Update then sees timeLeft at or below zero and explodes the lemming.
        this.timeLeft = 0;
    }
}
