/*
 * Shows a randomly chosen symbol and tints it red in proportion to the square of the token's x
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DreadToken : MonoBehaviour {

    [SerializeField] Sprite[] symbols;
    [SerializeField] Image image_Symbol;

    void Start () {
        SetRandomSymbol ();
    }

    private void SetRandomSymbol () {
        image_Symbol.sprite = symbols[Random.Range (0, symbols.Length)];
    }

    private void Update () {
        Color col = Color.black;
        // Squaring makes small tokens fade quickly; e.g. scale 0.5 gives 0.25, so red is 0.225.
        // Alpha stays 1 from Color.black.
        float dread = transform.localScale.x * transform.localScale.x;
        col.r = 0.9f * dread;
        col.g = 0.15f * dread;
        col.b = 0.15f * dread;

        image_Symbol.color = col;
    }
}
