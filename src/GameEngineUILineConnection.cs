using UnityEngine;

// A UI line between two UI objects; drawing it is the renderer's.
public class GameEngineUILineConnection : MonoBehaviour {
    public Transform from;
    public Transform to;
    public Color color;
}
