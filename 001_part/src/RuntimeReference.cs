/*
 * Shared asset holding a value of type T. Set stores the value and then notifies any
 * onValueChanged listeners, even when the new value equals the old one.
 */
using UnityEngine;

public abstract class RuntimeReference<T> : ScriptableObject
{
    public delegate void OnValueChanged(T value);
    public OnValueChanged onValueChanged;

    public T data { get; private set; }

    public void Set(T data)
    {
        this.data = data;
        onValueChanged?.Invoke(data);
    }
}
