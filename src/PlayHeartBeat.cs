using UnityEngine;

public class PlayHeartBeat : MonoBehaviour {
    Global global;

    // Start is called before the first frame update
    void Start()
    {
        this.global = GameObject.Find("Global").GetComponent<Global>();
    }

    public void PlayHeartBeatSound()
    {
        // Plays at the camera position so the heartbeat is heard at full volume wherever this
        // object is.
        AudioSource.PlayClipAtPoint(this.global.audioClipHeartBeat, Camera.main.transform.position);
    }
}
