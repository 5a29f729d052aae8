/*
 * Runs the symbol-tracing step at the end of a day. StartPath reads the current day's clue card,
 * lays hidden dots every 0.3 units along its path and flies a magnifying glass to the path's
 * start; only when that tween finishes does Update accept a touch within 1 unit of the start to
 * begin drawing. Each frame, Update turns the pointer or stick delta into movement along the path,
 * paints the mask between the old and new path distances, and marks dots swept by the cursor. The
 * next eight dots ahead are shown, fading with distance. When every dot is done, FinishDrawing
 * plays the completion effects and TransitionTo3D renders the card faces onto the 3D card.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using PathCreation;
using UnityEngine.InputSystem;
using UnityEngine.Localization;

#pragma warning disable

public class PathLineDrawing : MonoBehaviour
{
    [SerializeField] private CanvasGroup settingsCanvasGroup;
    [SerializeField] private CameraSizeHandler mainCameraSizeHandler;
    [SerializeField] private DaysData allDays;
    [SerializeField] private PageTextureCreator textureCreator;
    [SerializeField] private AnimationGroup onCompleteAnims;
    [SerializeField] private AnimationGroup onCompleteAnimsOut;
    [SerializeField] private GameObject[] completedObjects;
    [SerializeField] private GameObject trailsObject;
    [SerializeField] private GameObject card_2D;
    [SerializeField] private Card3D card_3D;
    [SerializeField] private SpiralMover prefab_Spiral;
    [SerializeField] private GameObject startPointNotification;
    [SerializeField] private GameObject startPointEffect;
    [SerializeField] private GameObject prefab_Line;
    [SerializeField] private Image image_Symbol;
    [SerializeField] private Image image_CardBack;
    [SerializeField] private LineDrawingTextureMask lineDrawingMask;
    [SerializeField] private DotObject prefab_LineDot;
    [SerializeField] private GameObject magnifyingGlass;
    [SerializeField] private SimpleAnimation anim_MagnifyingGlassInOut;
    [SerializeField] private SoftwareCursor softwareCursor;
    
    private ClueCardData clueCard;
    private PathCreator pathCreator;
    private GameObject line;
    private Vector3 startPoint;
    private bool readyToStartDrawing;
    private bool startedDrawing;
    private bool finishedDrawing;
    /// <summary>
    /// World-unit radius around the path start within which the input position starts drawing.
    /// </summary>
    private float startThresholdDistance = 1.0f;
    /// <summary>
    /// Cursor position as a distance along the path; wrapped back into 0..length at the end of each
    /// Update.
    /// </summary>
    private float currentDist;
    /// <summary>
    /// Path distance used to place the visible dot window; it can lag behind the cursor while the
    /// jump and direction buffers hold it.
    /// </summary>
    private float currentDotDist;
    private Vector3 currentTargetPos;
    private Vector2 prevInputPos;
    /// <summary>
    /// Latest pointer or stick value, written only once drawing has started and zeroed when the
    /// input is cancelled.
    /// </summary>
    private Vector2 inputDelta;
    private Vector2 prevPos;
    /// <summary>
    /// Dot spacing along the path; also the divisor that turns a distance into a dot index.
    /// </summary>
    private float distancePerDot = 0.3f;

    /// <summary>
    /// Every dot on the path, in order, so index i sits at distance i * 0.3.
    /// </summary>
    private List<DotObject> dots;
    /// <summary>
    /// The dots currently in the visible window, compared each frame with the new window.
    /// </summary>
    private List<DotObject> currentDots;

    /// <summary>
    /// Window length in dots; with 0.3 spacing the fade span is 8 * 0.3 = 2.4 units.
    /// </summary>
    private const int dotsToShow = 8;
    private float prevDist;
    private float prevDotDist;
    private int currentDotDirection;
    private int prevDotDirection;
    /// <summary>
    /// Both thresholds are in seconds and are compared against counters built up from
    /// Time.deltaTime.
    /// </summary>
    private float directionChangeCountThreshold = 0.2f;
    private float pathChangeCountThreshold = 0.2f;
    private float directionChangeCount = 0;
    private float pathChangeCount = 0;
    /// <summary>
    /// Dots marked done during this drawing; it equals dots.Count on completion.
    /// </summary>
    private int doneCount = 0;
    private AmbientLoopSource dragLoop;
    private GameObject cardFront;
    private Vector3 velocity;

    private void OnEnable()
    {
        InputManager.controls.Gameplay.MovePointer.performed += OnReceivedInput;
        InputManager.controls.Gameplay.MovePointer.canceled += OnInputEnded;
    }
    private void OnDisable()
    {
        InputManager.controls.Gameplay.MovePointer.performed -= OnReceivedInput;
        InputManager.controls.Gameplay.MovePointer.canceled -= OnInputEnded;
    }

    private void Start()
    {
        card_3D.gameObject.SetActive(false);
        Utilities.SetObjectsActive(completedObjects, false);
        trailsObject.SetActive(false);
        startPointNotification.SetActive(false);
    }

    public void StartPath()
    {
        // Everything the step uses comes from the current day's clue card, so this must run before
        // drawing can start.
        clueCard = allDays.GetCurrentDay().clueAtEndOfDay;

        pathCreator = clueCard.prefab_Path;
        lineDrawingMask.UpdateLine(clueCard.symbol_Outline);

        image_Symbol.sprite = clueCard.symbol_Finished;
        image_Symbol.SetNativeSize();
        image_CardBack.sprite = clueCard.cardBack;
        
        card_3D.gameObject.SetActive(false);
        Utilities.SetObjectsActive(completedObjects, false);
        trailsObject.SetActive(false);
        
        // Path distance 0 is where drawing must begin and where the start notification sits.
        startPoint = pathCreator.path.GetPoint(0);
        startPointNotification.transform.position = startPoint;
        
        dots = new List<DotObject>();

        // Example: a path 6.1 long gives floor(6.1 / 0.3) + 1 = 21 dots, at distances 0, 0.3 ...
        // 6.0; the +1 is the dot at distance 0.
        var totalDots = Mathf.FloorToInt(pathCreator.path.length / distancePerDot) + 1;

        for (int i = 0; i < totalDots; i++)
        {
            var dist = i * distancePerDot;
            var dotPos = (Vector2)pathCreator.path.GetPointAtDistance(dist, EndOfPathInstruction.Loop);
            
            var dotObj = Instantiate(prefab_LineDot, dotPos, Quaternion.identity, gameObject.transform);
            // Every dot starts hidden; UpdateDots later shows only the window around the cursor.
            dotObj.Hide();
            dotObj.SetDistance(dist);
            dots.Add(dotObj);
        }

        Vector3 dirToGlass = startPoint - magnifyingGlass.transform.position;

        // The integer Random.Range excludes its maximum, so each waypoint is 2 or 3 units left,
        // then right, of the start, at 30% and then 60% of the vertical way from the glass to the
        // start.
        Vector3 offsetPos1 = new Vector2(startPoint.x - Random.Range(2, 4), magnifyingGlass.transform.position.y + dirToGlass.y * 0.3f);
        Vector3 offsetPos2 = new Vector2(startPoint.x + Random.Range(2, 4), magnifyingGlass.transform.position.y + dirToGlass.y * 0.6f);
        
        float moveTime = 0.8f;
        
        // The three moves are chained by delays of 0, 0.8 and 1.6 seconds, so ReadyToStart runs
        // after about 2.4 seconds and only then can Update begin drawing.
        LeanTween.move(magnifyingGlass, offsetPos1, moveTime).setEase(LeanTweenType.easeInOutCubic);
        LeanTween.move(magnifyingGlass, offsetPos2, moveTime).setDelay(moveTime).setEase(LeanTweenType.easeInOutCubic).setOnStart(OnStartMove2);
        LeanTween.move(magnifyingGlass, startPoint, moveTime).setDelay(moveTime*2).setEase(LeanTweenType.easeInOutCubic).setOnStart(OnStartMove3).setOnComplete(ReadyToStart);
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.magnifyingGlassWhoosh1);
    }

    private void OnStartMove2()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.magnifyingGlassWhoosh2);
    }
    private void OnStartMove3()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.magnifyingGlassWhoosh3);
    }

    private void ReadyToStart()
    {
        anim_MagnifyingGlassInOut.AnimateOut();
        startPointNotification.SetActive(true);
        readyToStartDrawing = true;
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.linePathReady, 0.4f);
    }

    private void StartDrawing()
    {
        prevInputPos = Utilities.InputPos();
        
        CursorManager.HideCursor();
        // The settings UI stops taking clicks and raycasts while drawing; FinishDrawing restores
        // both.
        settingsCanvasGroup.interactable = false;
        settingsCanvasGroup.blocksRaycasts = false;
        startedDrawing = true;

        line = Instantiate(prefab_Line, startPoint, Quaternion.identity, gameObject.transform);
        currentTargetPos = startPoint;
        // Distances, direction state, counters and the dot window are reset so each drawing starts
        // from the path's start.
        currentDist = 0;
        currentDotDist = 0;
        prevDist = 0;
        prevDotDist = 0;
        
        currentDotDirection = 1;
        prevDotDirection = 1;
        directionChangeCount = 0;
        
        currentDots = new List<DotObject>();
        doneCount = 0;
        startPointNotification.SetActive(false);
        
        DoSpiralBurst(startPoint, 0.5f, 10);
        // Shows the first window of dots ahead of the start point before any movement.
        UpdateDots();

        // Starts the drag loop at a random offset into the clip; Update then scales its volume
        // with drawing speed.
        dragLoop = SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.linePathDraw, 0.2f, 0, Random.Range(0, SoundManager.Instance.sfx.linePathDraw.length));
    }

    private void DoSpiralBurst(Vector2 pos, float radius, int totalSpirals)
    {
        for (int i = 0; i < totalSpirals; i++)
        {
            // Spreads the spirals evenly around the circle; with 10 spirals they sit 36 degrees
            // apart, from 36 up to 360 degrees.
            var angle = (Mathf.PI * 2) * (i + 1) / totalSpirals;
            var dir = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
            
            Instantiate(prefab_Spiral, pos + dir * radius, Quaternion.identity)
                .Init(Random.Range(2.0f, 4.0f), Random.Range(2.0f, 2.5f), Random.Range(0.7f, 1.3f), dir);
        }
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.linePathStart);
    }

    private void FinishDrawing()
    {
        CursorManager.ShowCursor();
        settingsCanvasGroup.interactable = true;
        settingsCanvasGroup.blocksRaycasts = true;
        
        
        //Snap the cursor
        if (InputManager.currentControlScheme == ControlScheme.gamepadScheme)
        {
            // The pointer is placed on the line cursor's last screen position: gamepad moves the
            // software cursor, mouse warps the system cursor if a mouse exists.
            softwareCursor.MoveVirtualMouse(Camera.main.WorldToScreenPoint(line.transform.position));
        }
        else
        {
            if (Mouse.current != null)
                Mouse.current.WarpCursorPosition(Camera.main.WorldToScreenPoint(line.transform.position));
        }

        // Setting this stops Update, so no more input moves the line.
        finishedDrawing = true;
        Utilities.SetObjectsActive(completedObjects, true);
        trailsObject.SetActive(true);
        onCompleteAnims.AnimateIn();
        
        // Timeline: impact sound at 1.7 s, the 3D card at 3 s, and the camera zoom rises from 1 to
        // 1.6 over 3.5 s and returns to 1 by 7 s.
        LeanTween.delayedCall(3f, TransitionTo3D);
        LeanTween.delayedCall(1.7f, StartImpactSFX);
        
        LeanTween.value(1, 1.6f, 3.5f).setEase(LeanTweenType.easeInOutCubic).setOnUpdate(SetCameraZoom);
        LeanTween.value(1.6f, 1f, 3.5f).setDelay(3.5f).setEase(LeanTweenType.easeInOutCubic).setOnUpdate(SetCameraZoom);
        
        SoundManager.StopSFXLoop(dragLoop, 1f);
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.linePathComplete);
        
        // Cleared after the one-second fade-out is requested, so Update no longer adjusts its
        // volume.
        dragLoop = null;
    }

    private void StartImpactSFX()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.cardImpact, 0.6f);
    }

    private void SetCameraZoom(float val)
    {
        mainCameraSizeHandler.SetZoom(val);
    }

    private void TransitionTo3D()
    {
        card_3D.gameObject.SetActive(true);

        // The 2D card becomes the back texture, rendered at 1064 by 1776.
        card_3D.SetTextureBack(textureCreator.CreateRenderTexture(card_2D, 1064, 1776));
        
        // The front is made at scale 1.7 to be rendered, then hidden; On3DAnimComplete shows it
        // again at scale 0.8.
        cardFront = Instantiate(clueCard.prefab_CardFront, gameObject.transform);
        cardFront.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        
        card_3D.SetTextureFront(textureCreator.CreateRenderTexture(cardFront, 1064, 1776));

        cardFront.SetActive(false);

        card_3D.action_OnAnimComplete += On3DAnimComplete;
        card_3D.Animate();

        Utilities.SetObjectsActive(completedObjects, false);
    }

    private void On3DAnimComplete()
    {
        cardFront.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        cardFront.SetActive(true);
    }
    
    private void OnReceivedInput(InputAction.CallbackContext context)
    {
        // Movement before drawing starts is dropped, so a delta from before the start touch cannot
        // move the cursor.
        if (!startedDrawing)
            return;

        inputDelta = context.ReadValue<Vector2>();
    }

    private void OnInputEnded(InputAction.CallbackContext context)
    {
        // Zeroing the delta stops the cursor once pointer movement is cancelled.
        inputDelta = Vector2.zero;
    }
    
    //On first touch:
    //If its close to the starting point start following the input
    //Lock location along the path (dont allow it to 'flip' sides on touch)
    
    //When reached the end, zoom the camera in and do an animation of the card moving to the convergence point.

    private void Update()
    {
        // Update does nothing after completion, or until the magnifying glass tween has called
        // ReadyToStart.
        if (finishedDrawing)
            return;
        
        if (!readyToStartDrawing)
            return;

        var inputPos = Utilities.InputPos();
        
        //Initial input
        //Trigger the animation when touching near the start point
        if (!startedDrawing)
        {
            var startDist = Vector2.Distance(inputPos, startPoint);
        
            if (startDist <= startThresholdDistance)
            {
                StartDrawing();
            }
            
            // Returns even on the frame that starts drawing, so movement begins on the next frame.
            return;
        }
        
        // Mouse deltas are pixels and are scaled by 0.01; gamepad deltas are scaled by 8 and then
        // by frame time.
        var clampedInputMultiplier = 0.01f;

        if (InputManager.currentControlScheme == ControlScheme.gamepadScheme)
        {
            clampedInputMultiplier = 8;
        }

        {
            //Clamp maximum delta and convert back to unit vector (its currently direction * pixelsChanged)
            inputDelta = inputDelta.normalized * Mathf.Min(50, inputDelta.magnitude);
            
            var clampedInput = inputDelta * clampedInputMultiplier;
            
            if (InputManager.currentControlScheme == ControlScheme.gamepadScheme)
            {
                clampedInput *= Time.deltaTime;
            }

            //take inputPos (or inputDelta)
            //dot it with the path direction - this gives us required line movement to fall in line with input
            
            var newDelta = (Vector2)currentTargetPos + clampedInput;
            // The nearest path point to the pushed position; where the path folds, this can jump
            // to a far-away section.
            var newDist = pathCreator.path.GetClosestDistanceAlongPath(newDelta);
            
            var pathDir = (Vector2)pathCreator.path.GetDirectionAtDistance(currentDist).normalized;
            // Input projected onto the path's tangent gives a signed step; moving against the path
            // direction lowers the distance.
            var targetMovement = Vector2.Dot(inputDelta, pathDir);

            if (InputManager.currentControlScheme == ControlScheme.gamepadScheme)
            {
                targetMovement *= Time.deltaTime;
            }

            targetMovement *= clampedInputMultiplier;

            // Caps the move: with mouse delta (30, 40) along a tangent (1, 0), the step is 30 *
            // 0.01 = 0.3, so a nearest-point jump of 2 becomes currentDist + 0.3.
            if (Mathf.Abs(newDist - currentDist) > Mathf.Abs(targetMovement))
            {
                newDist = currentDist + targetMovement;
            }

            currentDist = newDist;
            currentTargetPos = pathCreator.path.GetPointAtDistance(currentDist);
            line.transform.position = currentTargetPos;

            // Painting and dot checks run only when the cursor actually moved this frame.
            if (!Mathf.Approximately(prevPos.x, line.transform.position.x) || !Mathf.Approximately(prevPos.y, line.transform.position.y))
            {
                var drawSection = 0.05f;

                // A change of more than half the path length means the cursor crossed distance 0.
                // Example: length 10, previous 9.8, current 0.1 paints 0 to 0.1 and 9.8 to 10
                // instead of the whole middle.
                if (Mathf.Abs(currentDist - prevDist) > pathCreator.path.length * 0.5f)
                {
                    if (prevDist < currentDist)
                    {
                        var drawingTo = prevDist;

                        for (float i = 0; i <= drawingTo; i += drawSection)
                        {
                            lineDrawingMask.DrawAtWorldPos(pathCreator.path.GetPointAtDistance(i));
                        }

                        var drawingFrom = currentDist;

                        for (float i = drawingFrom; i <= pathCreator.path.length; i += drawSection)
                        {
                            lineDrawingMask.DrawAtWorldPos(pathCreator.path.GetPointAtDistance(i));
                        }
                    }
                    else
                    {
                        var drawingTo = currentDist;

                        for (float i = 0; i <= drawingTo; i += drawSection)
                        {
                            lineDrawingMask.DrawAtWorldPos(pathCreator.path.GetPointAtDistance(i));
                        }

                        var drawingFrom = prevDist;

                        for (float i = drawingFrom; i <= pathCreator.path.length; i += drawSection)
                        {
                            lineDrawingMask.DrawAtWorldPos(pathCreator.path.GetPointAtDistance(i));
                        }
                    }
                }
                else
                {
                    if (prevDist < currentDist)
                    {
                        var drawingFrom = prevDist;

                        for (float i = drawingFrom; i <= currentDist; i += drawSection)
                        {
                            lineDrawingMask.DrawAtWorldPos(pathCreator.path.GetPointAtDistance(i));
                        }
                    }
                    else
                    {
                        var drawingFrom = currentDist;

                        for (float i = drawingFrom; i <= prevDist; i += drawSection)
                        {
                            lineDrawingMask.DrawAtWorldPos(pathCreator.path.GetPointAtDistance(i));
                        }
                    }
                }

                // The 0.05 steps can stop short of the exact end, so the cursor's own position is
                // stamped too.
                lineDrawingMask.DrawAtWorldPos(line.transform.position);

                #region LineDot Setting

                var dir = (Vector2) line.transform.position - prevPos;

                // A circle of radius 0.3, the dot spacing, swept from the cursor along this
                // frame's direction of travel for the length of the step.
                var overlap = Physics2D.CircleCastAll(line.transform.position, 0.3f, dir, Vector2.Distance(line.transform.position, prevPos));

                for (int i = 0; i < overlap.Length; i++)
                {
                    var dot = overlap[i].collider.gameObject.GetComponent<DotObject>();

                    if (dot != null)
                    {
                        // Each dot counts once; isDone stops a repeat hit from raising doneCount
                        // again.
                        if (!dot.isDone)
                        {
                            dot.MarkAsDone();
                            doneCount++;

                            if (IsCompleted())
                            {
                                // Runs once, on the last dot. The cursor animates out and is
                                // destroyed, a 0.5 s tween carries it one spacing past that dot in
                                // the current direction while painting, and FinishDrawing stops
                                // further updates.
                                line.GetComponent<AnimationGroup>().AnimateOut(OnLineCursorAnimatedOut);
                                LeanTween.value(currentDist, dot.distance + distancePerDot * currentDotDirection, .5f).setOnUpdate(OnSetLineDistance);
                                FinishDrawing();
                            }
                        }
                    }
                }

                UpdateDots();
            }
            
            if (dragLoop != null)
            {
                // Drag volume follows distance moved this frame: 0.02 units gives 0.3, clamped to
                // 0.1..1 and eased in at ten times the frame time.
                var targetVolume = Mathf.Abs(currentDist - prevDist);
                var currentVolume = dragLoop.audioSource.volume;
                var maxVolumeMultiply = Mathf.Clamp(targetVolume * 15, 0.1f, 1);
                SoundManager.SetAmbientVolume(Mathf.Lerp(currentVolume, maxVolumeMultiply, Mathf.Clamp01(Time.deltaTime * 10)), dragLoop);
            }
            #endregion
            
            // Keeps currentDist within 0..length for the next frame's projection and for the
            // crossing check.
            if (currentDist < 0)
            {
                currentDist += pathCreator.path.length;
            }
            else if (currentDist > pathCreator.path.length)
            {
                currentDist -= pathCreator.path.length; 
            }

            prevDist = currentDist;
            prevPos = line.transform.position;
        }
    }

    private void OnSetLineDistance(float distance)
    {
        // Called by the completion tween for each value, painting along the path as the cursor
        // moves.
        line.transform.position = pathCreator.path.GetPointAtDistance(distance);
        OnUpdateLineDrawingAnim();
    }

    private void OnLineCursorAnimatedOut()
    {
        Destroy(line);
    }

    private void OnUpdateLineDrawingAnim()
    {
        lineDrawingMask.DrawAtWorldPos(line.transform.position);
    }

    private bool IsCompleted()
    {
        return doneCount == dots.Count;
    }
    
    private void UpdateDots()
    {
        var nextDots = GetNextDots();
        
        //Some dots are not in the new calc. and are removed
        for (int i = 0; i < currentDots.Count; i++)
        {
            if (!nextDots.Contains(currentDots[i]))
            {
                currentDots[i].AnimateOut();
                currentDots.RemoveAt(i);
                i--;
            }
        }
        
        for (int i = 0; i < nextDots.Count; i++)
        {
            // Done dots are never re-shown or faded.
            if (!nextDots[i].isDone)
            {
                //Some dots are new
                if (!currentDots.Contains(nextDots[i]))
                {
                    nextDots[i].Show();
                    nextDots[i].CancelAnimations();
                }
                
                //Alpha update on all, basically we want to fade them out towards the ends.
                
                var dist = Mathf.Abs(nextDots[i].distance - prevDotDist);
                
                // Measures the shorter way round: length 10, dot at 0.3, previous 9.9 gives 9.6,
                // then 10 - 9.6 = 0.4.
                if (dist > pathCreator.path.length * 0.5f)
                {
                    dist = dist % pathCreator.path.length;
                    dist = pathCreator.path.length - dist;
                }
                
                // Alpha is (2.4 - d) / 2.4, so d = 0.6 gives 0.75 and d = 2.4 or more gives 0 or
                // below.
                nextDots[i].SetAlpha( (dotsToShow * distancePerDot - dist)/ (dotsToShow * distancePerDot));
            }
        }

        
        // Commits this frame's window, direction and distance as the base for the next comparison.
        currentDots = nextDots;
        prevDotDirection = currentDotDirection;
        prevDotDist = currentDotDist;
    }

    private List<DotObject> GetNextDots()
    {
        var nextDots = new List<DotObject>();
        
        currentDotDist = pathCreator.path.GetClosestDistanceAlongPath(line.transform.position);
        
        // A NaN result falls back to the last good dot distance.
        if (float.IsNaN(currentDotDist))
        {
            currentDotDist = prevDotDist;
        }
        
        //Buffer for when you draw over the part where the path folds in on itself.
        //This fixes the dot jumping to a new direction over the cross section where
        //the closest path might swap.
        if (Mathf.Abs(currentDotDist - prevDotDist) > 1)
        {
            // A jump of more than 1 unit is only accepted after it has lasted 0.2 seconds in
            // total; any smaller change resets the count.
            pathChangeCount += Time.deltaTime;

            if (pathChangeCount < pathChangeCountThreshold)
            {
                currentDotDist = prevDotDist;
            }
        }
        else
        {
            pathChangeCount = 0;
        }

        //Some buffer so we can draw backwards slowly without showing the dots flipping at you
        currentDotDirection = prevDotDirection;
        
        // Equal distances keep the old direction; a flip must get through GetNewDirection's time
        // buffer.
        if (prevDotDist > currentDotDist)
        {
            currentDotDirection = GetNewDirection(-1);
        }
        else if (currentDotDist > prevDotDist)
        {
            currentDotDirection = GetNewDirection(1);
        }

        // Example: distance 1.25 / 0.3 = 4.17 rounds to 4; forward gives dots 5 to 12, backward
        // gives 3 down to -4, which GetDot wraps.
        var dist = Mathf.RoundToInt(currentDotDist / distancePerDot);
        
        var forwardDot = dist + currentDotDirection;
        var final = forwardDot + currentDotDirection * dotsToShow;

        if (forwardDot < final)
        {
            for (int i = forwardDot; i < final; i++)
            {
                nextDots.Add(GetDot(i));
            }
        }
        else
        {
            for (int i = forwardDot; i > final; i--)
            {
                nextDots.Add(GetDot(i));
            }
        }

        return nextDots;
    }

    private DotObject GetDot(int index)
    {
        // C# remainder keeps the sign, so -4 % 21 is -4 and the adjustment gives 17.
        index %= dots.Count;
        if (index < 0) index += dots.Count; 
        
        return dots[index];
    }
    
    private int GetNewDirection(int newDirection)
    {
        // The opposite direction must be seen for 0.2 seconds in total; any frame that agrees with
        // the old direction resets the count.
        if (prevDotDirection != newDirection)
        {
            directionChangeCount += Time.deltaTime;
        }
        else
        {
            directionChangeCount = 0;
        }

        if (directionChangeCount >= directionChangeCountThreshold)
        {
            directionChangeCount = 0;
            return newDirection;
        }

        return prevDotDirection;
    }
}
