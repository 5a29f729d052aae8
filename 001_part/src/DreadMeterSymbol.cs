/*
 * Swaps a symbol to its highlighted sprite when the dread value falls inside this symbol's range.
 */
using UnityEngine;
using UnityEngine.UI;

public class DreadMeterSymbol : MonoBehaviour {

    [SerializeField] Sprite sprite_Symbol;
    [SerializeField] Sprite sprite_SymbolHighlighted;

    [SerializeField] Image image_Symbol;

    [SerializeField] float minDread;
    [SerializeField] float maxDread;

    public void SetActive (float dread) {
        // Half-open range: where adjacent symbols share a boundary value, only one of them lights
        // up.
        if (dread >= minDread && dread < maxDread) {
            image_Symbol.sprite = sprite_SymbolHighlighted;
            return;
        }
        image_Symbol.sprite = sprite_Symbol;
    }

}
