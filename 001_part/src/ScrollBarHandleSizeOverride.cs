/*
 * Pins the sibling Scrollbar's handle size to a configured value, setting it at Start and again on
 * every value change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScrollBarHandleSizeOverride : MonoBehaviour
{
    [SerializeField] private float sizeOverride;
    private Scrollbar scrollbar;

    void Awake()
    {
        // A Scrollbar must be on the same GameObject; Awake caches it before OnEnable subscribes.
        scrollbar = GetComponent<Scrollbar>();
    }

    void OnEnable()
    {
        scrollbar.onValueChanged.AddListener(OnValueChanged);
    }

    void OnDisable()
    {
        scrollbar.onValueChanged.RemoveListener(OnValueChanged);
    }

    void Start()
    {
        OverrideSize();
    }

    void OnValueChanged(float val)
    {
        OverrideSize();
    }

    void OverrideSize()
    {
        scrollbar.size = sizeOverride;
    }
}
