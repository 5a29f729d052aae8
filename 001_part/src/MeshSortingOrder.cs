/*
 * Keeps a renderer on the configured sorting layer and order. Both are set in Awake and, in the
 * editor, through OnValidate, and Update puts them back each frame if anything else changes them.
 */
using UnityEngine;

public class MeshSortingOrder : MonoBehaviour
{
    public string layerName;
    public int order;

    Renderer rend;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
        rend.sortingLayerName = layerName;
        rend.sortingOrder = order;
    }

    public void Update()
    {
        if (rend.sortingLayerName != layerName)
        {
            rend.sortingLayerName = layerName;
        }

        if (rend.sortingOrder != order)
        {
            rend.sortingOrder = order;
        }
    }

    public void OnValidate()
    {
        rend = GetComponent<Renderer>();
        rend.sortingLayerName = layerName;
        rend.sortingOrder = order;
    }
}
