using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

/// <summary>
/// Shows narration lines one after another, each for a time that grows with its length.
/// </summary>
public class NarrationHandler : MonoBehaviour
{
    /// <summary>
    /// Singleton; AddNarration throws if no instance exists.
    /// </summary>
    public static NarrationHandler Instance;

    public Transform container;
    public GameObject narrationPrefab;

    private List<string> queue;
    private float timeLastShown;
    private float prevNarrationTime;
    private string currentNarration;


    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        } else if (Instance != this)
        {
            Destroy(gameObject);
        }
        
        queue = new List<string>();
    }

    /// <summary>
    /// allowRepeat lets a line through again while it is still on screen, as for feedback on each
    /// try.
    /// </summary>
    public static void AddNarration(string text, bool allowRepeat = false)
    {
        Instance.DoAddNarration(text, allowRepeat);
    }

    void DoAddNarration (string text, bool allowRepeat)
    {
        // Drops a line already queued or still on screen, so repeated triggers do not stack it.
        if(!queue.Contains(text) && (allowRepeat || currentNarration != text)) 
        {
            queue.Add(text);
        } 
    }

    private void DisplayNext()
    {
        // About 12 characters per second, at least 4 seconds: 96 characters give 8 seconds.
        float time = Mathf.Max(4, queue[0].Length / 12f);
        timeLastShown = Time.time;
        prevNarrationTime = time;
        currentNarration = queue[0];

        GameObject entry = Instantiate(narrationPrefab, container);
        entry.GetComponent<Narration>().SetText(queue[0], time);
        queue.RemoveAt(0);
    }

    void Update()
    {
        // One second after a line's fade-out starts, it may be queued again.
        if(Time.time > timeLastShown + prevNarrationTime + 1)
        {
            currentNarration = "";
        }

        // Shows one queued line per frame, so several lines can be on screen at once.
        if(queue.Count > 0)
        {
            DisplayNext();
            
        }
    }
}
