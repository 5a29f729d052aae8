/*
 * Spawns dots along each DotLine in turn and moves on to the next line once all of its dots are
 * gone. Start waits one second before the first AddNextDots call. Each segment between consecutive
 * positions gets evenly spaced dots, and each dot appears on a 0.1 s stagger. OnDotDestroyed
 * counts the dots down; at zero it sends ping-ponging particle spawners along the finished line
 * and then spawns the next line. currentLineIndex and dotsRemaining are the state shared by these
 * steps.
 */
using UnityEngine;

public class DotPlacementHandler : MonoBehaviour
{
    [SerializeField]
    private SpiralParticleSpawner spiralSpawnerPrefab;
    [SerializeField]
    private Dot dotPrefab;
    [SerializeField]
    private DotLines dotLines;
    [SerializeField]
    private Transform dotContainer;

    private float dotGap = 1f;

    private int dotsRemaining = 0;
    private int currentLineIndex;

    private void Start()
    {
        // Starts at -1 so that the first increment in AddNextDots lands on index 0.
        currentLineIndex = -1;
        LeanTween.delayedCall(1f, AddNextDots);
    }

    private void AddNextDots()
    {
        currentLineIndex++;

        // Cleared before the end check, so once the sequence is exhausted nothing is spawned and
        // the count stays at 0.
        dotsRemaining = 0;

        if (currentLineIndex >= dotLines.lineSequence.Length)
        {
            return;
        }

        DotLine line = dotLines.lineSequence[currentLineIndex];

        int dotsSpawned = 0;
        for (int i = 0; i + 1 < line.positions.Length; i++)
        {
            // Start
            Vector3 start = line.positions[i].position;

            // End
            Vector3 end = line.positions[i + 1].position;

            // Get the distance between the points
            float dist = Vector3.Distance(start, end);

            // Number of dots to spawn between each point
            int numDots = 1 + Mathf.CeilToInt(dist / dotGap);

            // Example: a segment 2.5 long with dotGap 1 gives 1 + 3 = 4 dots at t = 0, 1/3, 2/3
            // and 1. Neighbouring segments share an endpoint, so that position is spawned and
            // counted once per segment.
            dotsRemaining += numDots;

            for (int j = 0; j < numDots; j++)
            {
                // Counts across all segments of the line, so the delay keeps growing: the fifth
                // dot of the line appears 0.5 s after this call.
                dotsSpawned++;

                Vector3 dotPos = Vector3.Lerp(start, end, (float)j / (numDots - 1));

                // dotPos is declared inside the loop, so each delayed closure captures its own
                // position.
                LeanTween.delayedCall(dotsSpawned * 0.1f, () =>
                {
                    AddDot(dotPos);
                });
            }
        }
    }

    private void AddDot(Vector3 pos)
    {
        Dot dot = Instantiate(dotPrefab, pos, Quaternion.identity, dotContainer);
        dot.Init();
    }

    /// <summary>
    /// Expected once per destroyed dot. When the count reaches zero, the current line is rewarded
    /// with its effect and the next line starts immediately.
    /// </summary>
    public void OnDotDestroyed()
    {
        dotsRemaining--;

        if (dotsRemaining <= 0)
        {
            AddLineParticleEffect(currentLineIndex);

            AddNextDots();   
        }
    }

    /// <summary>
    /// Creates one spawner per segment at the segment's start and moves it to the end over 1 s,
    /// ping-ponging indefinitely. The spawners are neither parented nor kept.
    /// </summary>
    private void AddLineParticleEffect(int lineIndex)
    {
        DotLine line = dotLines.lineSequence[lineIndex];

        for (int i = 0; i + 1 < line.positions.Length; i++)
        {
            // Start
            Vector3 start = line.positions[i].position;

            // End
            Vector3 end = line.positions[i + 1].position;

            LTDescr lTDescr = null;
            float moveTime = 1f;
            SpiralParticleSpawner spiralSpawner = Instantiate(spiralSpawnerPrefab, start, Quaternion.identity);

            lTDescr = LeanTween.move(spiralSpawner.gameObject, end, moveTime).setLoopPingPong();
        }
    }

    /// <summary>
    /// Stops the AraTrail emitting, snaps the spawner to lineStart and moves it to lineEnd over 2
    /// s. On completion it calls itself again, so the spawner repeats the same one-way trip.
    /// </summary>
    private void MoveBackToStart(SpiralParticleSpawner spiralSpawner, Vector3 lineStart, Vector3 lineEnd)
    {
        float moveTime = 2f;

            spiralSpawner.GetComponent<Ara.AraTrail>().emit = false;

            spiralSpawner.transform.position = lineStart;

            LeanTween.move(spiralSpawner.gameObject, lineEnd, moveTime).setOnComplete(() =>
            {
                MoveBackToStart(spiralSpawner, lineStart, lineEnd);
            });
    }
}
