/*
 * Serializable data: an array of highlight rectangles, each given by position and size.
 */
using System;
using UnityEngine;

[Serializable]
public class MapDataFromJSON
{
    public HighlightData[] highlights;
}

[Serializable]
public class HighlightData
{
    public float x;
    public float y;
    public float width;
    public float height;
}
