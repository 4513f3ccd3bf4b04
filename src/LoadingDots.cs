/*
 * Animates a Text as a loading indicator, cycling through one, two and three dots every half
 * second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingDots : MonoBehaviour {
    Text text;
    int dots = 1;
        
    // Start is called before the first frame update
    void Start()
    {
        this.text = GetComponent<Text>();
        this.text.text = ".";
        // The method is invoked by name, so renaming UpdateDots breaks the cycle. dots starts at 1
        // to match this first dot.
        InvokeRepeating("UpdateDots", .5f, .5f);
    }

    void UpdateDots()
    {
        this.dots++;
        if (this.dots > 3) {
            this.text.text = ".";
            this.dots = 1;
        } else {
            string newText = string.Empty;
            for (int i = 0; i < this.dots; i++) {
                newText += ".";
            }
            this.text.text = newText;
        }
    }
}
