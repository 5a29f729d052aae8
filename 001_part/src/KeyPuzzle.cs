/*
 * Runs a three-round lock puzzle in which the player must pick the key whose end matches the
 * current lock sprite. SetupPuzzle retires the previous keys, picks a random lock, and spawns
 * totalKeys keys spaced evenly around 360 degrees. TryKey compares a key's keyEndIndex with
 * lockIndex. A wrong try shuffles key positions and jolts the cog graphic. Rounds use 4, 10 and 20
 * keys, and solved counts finished rounds. The third solve plays the last chain and cog animations
 * and notifies the parent GameOver component.
 */
using Spine.Unity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class KeyPuzzle : MonoBehaviour
{
    public GameObject prefab_PuzzleKey;
    public Image image_Lock;
    public Sprite[] keys;
    public List<Sprite> keyEnds;
    public Sprite[] locks;
    public PlayerInput playerInput;

    [SpineAnimation]
    public string chain1_unlock;
    [SpineAnimation]
    public string chain2_unlock;
    [SpineAnimation]
    public string chain3_unlock;
    [SpineAnimation]
    public string cogAnim;

    private List<PuzzleKey> puzzleKeys;
    private int lockIndex;
    /// <summary>
    /// Counts solved rounds; it selects the next round's key count and which chain animation plays.
    /// </summary>
    private int solved;
    public SkeletonGraphic skeletonGraphic_Cogs;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.metalGateClose);
        skeletonGraphic_Cogs.transform.eulerAngles = new Vector3(0, 0, 180);
        LeanTween.rotateZ(skeletonGraphic_Cogs.gameObject, 0, 6f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.delayedCall(2f, ContinueIntro);
        SetupPuzzle(4);
    }

    void ContinueIntro()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.earnDread);
    }

    void SetupPuzzle(int totalKeys)
    {
        // The previous round's keys are told they failed before the list is replaced.
        if(puzzleKeys != null)
        {
            for (int i = 0; i < puzzleKeys.Count; i++)
            {
                puzzleKeys[i].OnCompleted(false);
            }
        }

        puzzleKeys = new List<PuzzleKey>();

        // set lock image
        lockIndex = Random.Range(0, locks.Length);

        // The lock sprite is swapped at the moment the image has shrunk to zero, then grows back
        // over 2 s while it spins 180 degrees and back.
        LeanTween.scale(image_Lock.gameObject, Vector3.zero, 1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
        {
            LeanTween.scale(image_Lock.gameObject, Vector3.one, 2f).setEase(LeanTweenType.easeInOutCubic);
            image_Lock.sprite = locks[lockIndex];
        });


        LeanTween.rotateLocal(image_Lock.gameObject, new Vector3(0, 0, 180), 1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
        {
            LeanTween.rotateLocal(image_Lock.gameObject, new Vector3(0, 0, 0), 2f).setEase(LeanTweenType.easeInOutCubic);
        });

        // The cog spin plays only from the second round on; the first round's cog rotation is
        // started in Start.
        if (solved > 0)
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.rouletteSpin);
            LeanTween.rotateLocal(skeletonGraphic_Cogs.gameObject, new Vector3(0, 0, 180), 1f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
            {
                LeanTween.rotateLocal(skeletonGraphic_Cogs.gameObject, new Vector3(0, 0, 0), 2f).setEase(LeanTweenType.easeInOutCubic);
            });

        }

        // set keys
        var localKeys = keyEnds.ToList();
        // The key at this position is meant to carry the end that opens the lock;
        // keyEnds[lockIndex] is taken as that end.
        int acceptedIndex = Random.Range(0, totalKeys);
        int index = 0;

        // For example, 10 keys are placed 36 degrees apart.
        float posDistance = 360f / totalKeys;

        for (int i = 0; i < totalKeys; i++)
        {
            GameObject go = Instantiate(prefab_PuzzleKey, transform);

            int end = Random.Range(0, localKeys.Count);
            if (i == acceptedIndex)
            {
                // If the matching end was already drawn for an earlier key, IndexOf returns -1 and
                // this key keeps its random end.
                int lockKeyidx = localKeys.IndexOf(keyEnds[lockIndex]);
                if (lockKeyidx >= 0)
                {
                    end = lockKeyidx;
                }
            }
            PuzzleKey pk = go.GetComponent<PuzzleKey>();
            pk.Init(this, i, posDistance);
            // keyEndIndex is the end's position in the full keyEnds list, not in localKeys, so it
            // can be compared with lockIndex.
            pk.SetKey(keyEnds.IndexOf(localKeys[end]), keys[index], localKeys[end]);

            puzzleKeys.Add(pk);

            // Ends are drawn without replacement, so within a round no entry of keyEnds is given
            // out twice.
            localKeys.RemoveAt(end);
            index++;
            // Key body sprites cycle: with 3 sprites, keys 0 to 5 get sprites 0, 1, 2, 0, 1, 2.
            if (index >= keys.Length)
            {
                index = 0;
            }
        }
    }

    public void BounceOtherKeys(PuzzleKey key)
    {
        for (int i = 0; i < puzzleKeys.Count; i++)
        {
            if (puzzleKeys[i] != key)
            {
                // The distance is folded against half of locks.Length. For example, with 6 locks,
                // positions 1 and 6 give diff 5, which becomes 1 and a delay of 0 s.
                int diff = Mathf.Abs(puzzleKeys[i].positionIndex - key.positionIndex);
                if (diff > locks.Length * 0.5f)
                {
                    diff = locks.Length - diff;
                }
                puzzleKeys[i].BounceKey((diff - 1) * 0.04f);
            }
        }
    }

    public bool TryKey(PuzzleKey key)
    {
        // Correct when the key's end index equals the lock's index.
        if (key.keyEndIndex == lockIndex)
        {
            CompletePuzzle(key);
            return true;
        }
        else
        {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.locked);
            // A wrong try reshuffles every key's position.
            ShuffleKeys();
            LeanTween.rotate(skeletonGraphic_Cogs.gameObject, new Vector3(0, 0, 5), 0.1f).setOnComplete(() =>
            {
                LeanTween.rotate(skeletonGraphic_Cogs.gameObject, new Vector3(0, 0, 0), 0.7f).setEase(LeanTweenType.easeOutElastic);
            });
            return false;

        }
    }

    void CompletePuzzle(PuzzleKey key)
    {
        solved++;
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.unlock);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.chainClank);
        // Each chain animation uses its own track (0, 1, 2), so earlier chains keep their state
        // while later ones play; the cog loop runs on track 3.
        if (solved == 1)
        {
            skeletonGraphic_Cogs.AnimationState.SetAnimation(0, chain1_unlock, false);
            SetupPuzzle(10);
        }
        else if (solved == 2)
        {
            skeletonGraphic_Cogs.AnimationState.SetAnimation(1, chain2_unlock, false);
            SetupPuzzle(20);
        }
        else if (solved == 3)
        {
            skeletonGraphic_Cogs.AnimationState.SetAnimation(2, chain3_unlock, false);
            skeletonGraphic_Cogs.AnimationState.SetAnimation(3, cogAnim, true);

            for (int i = 0; i < puzzleKeys.Count; i++)
            {
                // Only the key that solved the last round is told it succeeded.
                puzzleKeys[i].OnCompleted(puzzleKeys[i] == key);
            }

            GetComponentInParent<GameOver>().OnCompleted();
            LeanTween.delayedCall(0.3f, () =>
            {
                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);
            });
            LeanTween.delayedCall(3f, PlayFinalSFX);
        }
    }

    void PlayFinalSFX()
    {
        float scale = 1.07f;
        LeanTween.scale(skeletonGraphic_Cogs.gameObject, new Vector3(scale, scale, scale), 0.5f).setLoopPingPong(1).setEase(LeanTweenType.easeInOutCubic);

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.exploreReady);
    }

    void ShuffleKeys()
    {
        // Each key takes a random position from the shrinking pool, giving a permutation of 0 to
        // Count-1 with no two keys sharing a spot.
        List<int> positionIndexes = new List<int>();
        for (int i = 0; i < puzzleKeys.Count; i++)
        {
            positionIndexes.Add(i);
        }
        for (int i = 0; i < puzzleKeys.Count; i++)
        {

            int index = Random.Range(0, positionIndexes.Count);
            puzzleKeys[i].SetPositionIndex(positionIndexes[index]);
            puzzleKeys[i].ReturnHome();
            positionIndexes.RemoveAt(index);
        }

    }
}
