/*
 * Keeps a UI line connection no more opaque than either of its endpoint images by clamping the
 * line's alpha every LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitLineAlpha : MonoBehaviour {
    GameEngineUILineConnection connection;
    Image leftImage;
    Image rightImage;
    private void Awake()
    {
        this.connection = GetComponent<GameEngineUILineConnection>();
        this.leftImage = this.connection.from.GetComponent<Image>();
        this.rightImage = this.connection.to.GetComponent<Image>();
    }

    private void LateUpdate()
    {
        Color color = this.connection.color;
        Color leftColor = this.leftImage.color;
        Color rightColor = this.rightImage.color;
        // With line alpha 1 and endpoints at 0.4 and 0.8, the line gets 0.4. This code only lowers
        // alpha and never raises it.
        if (color.a > leftColor.a) {
            color.a = leftColor.a;
        }
        if (color.a > rightColor.a) {
            color.a = rightColor.a;
        }
        this.connection.color = color;
    }
}
