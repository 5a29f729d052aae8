using UnityEngine;

/// <summary>
/// A serializable pair of floats, so positions can go into save files where Vector2 cannot.
/// </summary>
[System.Serializable]
public class MyVec2
{
    public float x;
    public float y;

    public MyVec2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public MyVec2(Vector2 v) : this(v.x, v.y) { }
}
