/*
 * Holds one shared clip; the tests expect PlayHeartBeat to play it.
 */
using UnityEngine;

public class Global : MonoBehaviour {
    public AudioClip audioClipHeartBeat;
}
