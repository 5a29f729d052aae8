/*
 * Runs the active cat as a timed state machine with the idle states Sitting, Sleeping, Walking and
 * OffScreen. Reactions (purring, swatting, startled, paw licking) play a one-shot on track 2, and
 * RevertToIdle restores the state saved before them when the one-shot completes. Update counts
 * timeToAction down to PerformAction, detects swats while sitting, moves a walking cat and passes
 * the state to Cat.UpdateLookTowards. currentState, currentIdleState, direction and
 * speedMultiplier are shared by all these paths.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class CatController : MonoBehaviour {

    public GameObject cursorPrefab;
    GameObject tempCursor;

    public Cat cat_Shelves;
    public Cat cat_Counter;
    /// <summary>
    /// Walking direction, -1 or 1. RandomiseDirection also sets the facing from it.
    /// </summary>
    int direction = 1;
    float walkSpeed = 0.013f;

    float minSpeed = 1f;
    float maxSpeed = 2.5f;

    /// <summary>
    /// Seconds the pointer has stayed inside the swat rect while sitting. A swat fires after more
    /// than 1 s.
    /// </summary>
    float timeInSwatBounds = 0;

    /// <summary>
    /// Set after a swat so that no further swat fires until the pointer leaves the rect.
    /// </summary>
    bool waitingForOutOfSwatBounds;


    /// <summary>
    /// Scales both the walk step and the animation timeScale. It is kept between minSpeed and
    /// maxSpeed.
    /// </summary>
    float speedMultiplier = 1.0f;

    Cat activeCat;

    CatState currentState;
    /// <summary>
    /// State to return to when a reaction on track 2 completes.
    /// </summary>
    CatState currentIdleState;

    float timeToAction;

    int lookDirection = 0;

    void Start() {

        RandomActiveCat();

        // Integer Random.Range excludes the upper bound, so r is 1 or 2. The cat starts sitting or
        // sleeping, at a random spot and with a random facing.
        int r = UnityEngine.Random.Range(1, 3);

        if (r == 0) {
            Walk();
        } else if (r == 1) {
            Sit();
            RandomiseDirection();
            activeCat.RandomiseStartPos();
        } else if (r == 2) {
            Sleep();
            RandomiseDirection();
            activeCat.RandomiseStartPos();
        }
        ResetTime();
    }

    void RandomActiveCat() {
        SetActiveCat(cat_Counter);
    }
    /// <summary>
    /// Shows only the chosen cat. While off-screen it is parked at x = -3000 until the next Walk
    /// places it at a walk end point.
    /// </summary>
    void SetActiveCat(Cat cat) {
        cat_Shelves.gameObject.SetActive(cat == cat_Shelves);
        cat_Counter.gameObject.SetActive(cat == cat_Counter);


        activeCat = cat;

        if (currentState == CatState.OffScreen) {
            Vector3 pos = activeCat.transform.position;
            pos.x = -3000;
            activeCat.transform.position = pos;
        }
    }

    /// <summary>
    /// Integer bounds give whole seconds: sitting, licking and sleeping wait 20 to 59 s, off-screen
    /// 5 to 59 s and other states 5 to 19 s. Walking uses float bounds, 0.8 to 4 s.
    /// </summary>
    void ResetTime() {
        if (currentState == CatState.Walking) {
            timeToAction = UnityEngine.Random.Range(0.8f, 4);
            return;
        }

        if (currentState == CatState.Sitting || currentState == CatState.LickingPaw || currentState == CatState.Sleeping) {
            timeToAction = UnityEngine.Random.Range(20, 60);
            return;
        }

        if (currentState == CatState.OffScreen) {
            timeToAction = UnityEngine.Random.Range(5, 60);
            return;
        }

        timeToAction = UnityEngine.Random.Range(5, 20);


    }

    void Walk() {
        ChangeState(CatState.Walking);
    }
    void Sit() {
        ChangeState(CatState.Sitting);
    }

    void Sleep() {
        ChangeState(CatState.Sleeping);
    }

    void RandomiseDirection() {
        direction = UnityEngine.Random.Range(0, 2);

        if (direction == 0) {
            direction = -1;
        }

        // Facing takes the opposite sign of direction, so direction 1 gives ScaleX -1. The touch
        // areas get the same mirror so they stay over the art.
        activeCat.skeleton.Skeleton.ScaleX = -direction;

        activeCat.touchArea_Sitting.transform.localScale = new Vector3(-direction, 1, 1);
        activeCat.touchArea_Sleeping.transform.localScale = new Vector3(-direction, 1, 1);
    }

    void RandomSpeed() {
        ChangeSpeed(UnityEngine.Random.Range(minSpeed, maxSpeed));
    }

    void SlowSpeed() {
        ChangeSpeed(UnityEngine.Random.Range(minSpeed, minSpeed + 0.5f));
    }

    void FastSpeed() {
        ChangeSpeed(UnityEngine.Random.Range(maxSpeed - 0.5f, maxSpeed));
    }

    void ChangeSpeed(float newSpeed) {
        newSpeed = Mathf.Clamp(newSpeed, minSpeed, maxSpeed);

        speedMultiplier = newSpeed;

        activeCat.skeleton.timeScale = speedMultiplier;
    }

    void StopWalking() {
        ChangeState(CatState.Sitting);
    }


    string GetRandomAnim(string[] anims) {
        return anims[UnityEngine.Random.Range(0, anims.Length)];
    }

    /// <summary>
    /// Every state change first resets the speed to 1. Track 0 holds the body loop and track 1 a
    /// random tail loop; walking keeps whatever tail loop is already playing.
    /// </summary>
    void ChangeState(CatState newState) {
        ChangeSpeed(1);

        switch (newState) {

            case CatState.Sitting:
                activeCat.skeleton.AnimationState.SetAnimation(0, activeCat.anim_Sitting, true).MixDuration = 0.5f;
                activeCat.skeleton.AnimationState.SetAnimation(1, GetRandomAnim(activeCat.anims_Tail_Sitting), true);
                break;

            case CatState.Sleeping:
                activeCat.skeleton.AnimationState.SetAnimation(0, activeCat.anim_Sleeping, true).MixDuration = 0.5f;
                activeCat.skeleton.AnimationState.SetAnimation(1, GetRandomAnim(activeCat.anims_Tail_Sleeping), true);
                break;

            case CatState.Walking:
                RandomiseDirection();

                Vector3 pos;

                // Direction 1 enters at pos_Left and walks right, and -1 enters at pos_Right and
                // walks left. Update ends the walk once x passes either end.
                if (direction == 1) {
                    pos = activeCat.pos_Left.position;
                }else {
                    pos = activeCat.pos_Right.position;
                }

                activeCat.transform.position = pos;

                LookInRandomDirection();
                activeCat.skeleton.AnimationState.SetAnimation(0, activeCat.anim_Walk, true).MixDuration = 0.5f;

                break;
        }

        // Only the touch area for the new state stays enabled, so walking disables both.
        activeCat.touchArea_Sleeping.SetActive(newState == CatState.Sleeping);
        activeCat.touchArea_Sitting.SetActive(newState == CatState.Sitting);

        currentState = newState;

        ResetTime();
    }

    /// <summary>
    /// Petting works only from Sleeping, Sitting or LickingPaw; in any other state the click is
    /// ignored. The purr plays once on track 2, and RevertToIdle, hooked to Complete, restores
    /// currentIdleState, which is Sitting even when licking was interrupted.
    /// </summary>
    public void OnClick() {

        if (currentState == CatState.Sleeping) {

            currentIdleState = CatState.Sleeping;
            currentState = CatState.Purring;
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.catPurr1);
            TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, activeCat.anim_SleepingPurr, false);
            entry.MixDuration = 0.5f;
            entry.Complete += RevertToIdle;
            SteamAchievements.IncrementStat("catPets");

        } else if (currentState == CatState.Sitting || currentState == CatState.LickingPaw) {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.catPurr2);
            currentIdleState = CatState.Sitting;
            currentState = CatState.Purring;
            TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, activeCat.anim_SittingPurr, false);
            entry.MixDuration = 0.5f;
            entry.Complete += RevertToIdle;
            SteamAchievements.IncrementStat("catPets");
        }
    }

    /// <summary>
    /// Head clicks react only while sitting or licking, and use the same sitting purr.
    /// </summary>
    public void OnClickHead() {

        if (currentState == CatState.Sitting || currentState == CatState.LickingPaw) {
            currentIdleState = CatState.Sitting;
            currentState = CatState.Purring;
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.catPurr2);
            TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, activeCat.anim_SittingPurr, false);
            entry.MixDuration = 0.5f;
            entry.Complete += RevertToIdle;
            SteamAchievements.IncrementStat("catPets");
        }
    }

    void SwatMouse() {
        timeInSwatBounds = 0;
        waitingForOutOfSwatBounds = true;

        currentIdleState = currentState;
        currentState = CatState.Swatting;

        TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, activeCat.anim_SittingSwat, false);
        entry.MixDuration = 0.5f;
        entry.Complete += RevertToIdle;
        
    }

    void OnFinishedSwat(TrackEntry trackEntry) {
        RevertToIdle(trackEntry);
    }

    /// <summary>
    /// Only Sleeping and Sitting react. One startled animation is picked at random and played with
    /// the default mix.
    /// </summary>
    public void OnLoudNoise() {

        if (currentState == CatState.Sleeping) {

            currentIdleState = currentState;
            currentState = CatState.Startled;
            TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, GetRandomAnim(activeCat.anims_SleepingStartled), false);
            entry.Complete += RevertToIdle;
            return;

        }

        if (currentState == CatState.Sitting) {

            currentIdleState = currentState;
            currentState = CatState.Startled;
            TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, GetRandomAnim(activeCat.anims_SittingStartled), false);
            entry.Complete += RevertToIdle;
            return;
        }


    }

    void LickPaw() {
        if (currentState == CatState.Sitting) {

            currentIdleState = currentState;
            currentState = CatState.LickingPaw;
            TrackEntry entry = activeCat.skeleton.AnimationState.SetAnimation(2, activeCat.anim_PawLick, false);
            entry.MixDuration = 0.3f;

            entry.Complete += RevertToIdle;
        }
    }

    void TailFlick() {
        
    }

    /// <summary>
    /// While walking, r spans -5 to 4, so 6 of 10 values clamp to 0 and look straight. Otherwise r
    /// spans 0 to 4, so one in five looks straight. Any turn picks a slow speed, and switching back
    /// to straight picks a random speed. The pose mixes in on track 5 over 0.2 to 0.6 s.
    /// </summary>
    void LookInRandomDirection() {

        int r;

        if (currentState == CatState.Walking) {
            r = UnityEngine.Random.Range(-5, 5);
        } else {
            r = UnityEngine.Random.Range(0, 5);
        }

        string lookString = activeCat.pose_LookStraight;

        if (r <= 0) {

            r = 0;

            lookString = activeCat.pose_LookStraight;

            if (lookDirection != r) {
                RandomSpeed();
            }

        } else if (r == 1) {
            lookString = activeCat.pose_LookRight;
            SlowSpeed();
        } else if (r == 2) {
            lookString = activeCat.pose_LookLeft;
            SlowSpeed();
        } else if (r == 3) {
            lookString = activeCat.pose_LookUp;
            SlowSpeed();
        } else if (r == 4) {
            lookString = activeCat.pose_LookDown;
            SlowSpeed();
        }




        TrackEntry look = activeCat.skeleton.AnimationState.SetAnimation(5, lookString, false);
        look.MixDuration = UnityEngine.Random.Range(0.2f, 0.6f);

        lookDirection = r;
    }

    void ClearTailTrack(TrackEntry trackEntry) {
        activeCat.skeleton.AnimationState.SetEmptyAnimation(10, 1);
    }

    /// <summary>
    /// Mixes track 2 to empty over 0.3 s and restores the state saved before the reaction.
    /// </summary>
    void RevertToIdle(TrackEntry trackEntry) {
        activeCat.skeleton.AnimationState.SetEmptyAnimation(2, 0.3f);
        currentState = currentIdleState;
    }

    /// <summary>
    /// Each frame runs swat detection while sitting, the walk step, head tracking for the current
    /// state and then the action timer, in that order.
    /// </summary>
    void Update() {

        if (currentState == CatState.Sitting) {

            if (Mouse.current != null) {
                Vector2 mouse = Mouse.current.position.ReadValue();

                // The pointer is converted from screen to world and then into the rect's local
                // space, so it can be compared with the rect bounds. A point exactly on an edge
                // counts as outside.
                Vector3 screenMouse = activeCat.swatAreaBounds.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y)));

                bool inSwatBounds = false;

                if (screenMouse.x > activeCat.swatAreaBounds.rect.xMin) {
                    if (screenMouse.y > activeCat.swatAreaBounds.rect.yMin) {
                        if (screenMouse.x < activeCat.swatAreaBounds.rect.xMax) {
                            if (screenMouse.y < activeCat.swatAreaBounds.rect.yMax) {
                                timeInSwatBounds += Time.deltaTime;

                                // Example: hovering steadily for just over a second triggers one
                                // swat. Leaving the rect clears both the timer and the wait flag.
                                if (timeInSwatBounds > 1 && !waitingForOutOfSwatBounds) {
                                    SwatMouse();
                                }
                                inSwatBounds = true;
                            }
                        }
                    }
                }
                if (!inSwatBounds) {
                    timeInSwatBounds = 0;
                    waitingForOutOfSwatBounds = false;
                }
            }
            


        }

        if (currentState == CatState.Walking) {
            Vector3 pos = activeCat.transform.position;

            // Moves by a fixed amount per frame: at maxSpeed that is 0.013 * 2.5 = 0.0325 units.
            pos.x += walkSpeed * direction * speedMultiplier;

            activeCat.transform.position = pos;

            // Passing either end point ends the walk. The cat goes off-screen, the active cat is
            // set again, and a fresh off-screen timer starts.
            if (activeCat.transform.position.x > activeCat.pos_Right.position.x || activeCat.transform.position.x < activeCat.pos_Left.position.x) {
                currentState = CatState.OffScreen;
                RandomActiveCat();
                ResetTime();
            }
        }


        activeCat.UpdateLookTowards(currentState);

        timeToAction -= Time.deltaTime;

        if (timeToAction <= 0) {
            PerformAction();
        }

    }

    /// <summary>
    /// Walking gets a new look direction, off-screen starts a walk and sitting licks its paw.
    /// Sleeping and reaction states only restart the timer.
    /// </summary>
    void PerformAction() {

        if (currentState == CatState.Walking) {
            LookInRandomDirection();
        } else if (currentState == CatState.OffScreen) {
            Walk();
        } else if (currentState == CatState.Sitting) {
            LickPaw();
        }

        ResetTime();
    }
}
