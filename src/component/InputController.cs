/*
 * Turns touch swipes and arrow keys into a single InputDirection held in currentInputDirection.
 * Others read it through GetCurrentInputDirection, and GameController clears it after each physics
 * step. Tick handles pause first, then touch, then keys, so a key pressed in the same frame
 * overwrites a swipe. Touch handling measures how far the first touch has moved from a start
 * point. After one direction is recognized, the drag is locked until the finger lifts or no
 * touches remain.
 */
using UnityEngine;

public class InputController : Singleton<InputController>  {

    protected InputController () {
    }

    public void Init() {
        touchStartPosition = Vector2.zero;
        currentInputDirection = InputDirection.Null;
        swipeLock = false;
        isTouching = false;
    }

    //Track confortable limits for swipe gesture
    private float swipeStrafeLimit = 70f;
    private float swipeUpdownLimit = 70f;
    private Vector2 startPos;
    public float minSwipeDistY = 100;
    public float minSwipeDistX = 100;

   
    private Vector2 touchStartPosition;

    /// <summary>
    /// Set once a direction is recognized, so the rest of the same drag adds nothing. It is cleared
    /// on Began, on Ended, and whenever no touches are present.
    /// </summary>
    private bool swipeLock;
    /// <summary>
    /// True from a touch's Began until its Ended, or until no touches remain. Read through
    /// ReturnIsTouching.
    /// </summary>
    private bool isTouching;

    private InputDirection currentInputDirection;
    private Vector2 firstPressPos;
    private Vector2 secondPressPos;
    private Vector2 currentSwipe;

    public InputDirection GetCurrentInputDirection () {        
        return currentInputDirection;
    }

    public void SetInputReady (bool ready) {
    }

    public void Tick () {
        // The lock is set again on every tick while paused. Moved phases are therefore always
        // ignored during a pause, even for a touch that began during it. UpdateKey still runs, so
        // arrow keys are not blocked.
        if (Singleton<LevelController>.Instance.IsLevelPaused()) {
            swipeLock = true;
        }

        UpdateTouch();
        UpdateKey();
    }

    public void ResetInputDirection() {
        currentInputDirection = InputDirection.Null;
      
    }

    public bool ReturnIsTouching() {
        return isTouching;
    }

    //ONLY SUPPORTS MONOSWIPE
    private void UpdateTouchV2() {
        if (Input.touches.Length > 0) {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began) {
                firstPressPos = new Vector2 (touch.position.x, touch.position.y);
                swipeLock = false;
            }

            if (touch.phase == TouchPhase.Moved && swipeLock == false) {
                secondPressPos = new Vector2 (touch.position.x, touch.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                currentSwipe.Normalize();

                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
                    currentInputDirection = InputDirection.Up;
                    swipeLock = true;
                }
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f) {
                    currentInputDirection = InputDirection.Down;
                    swipeLock = true;
                }
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {
                    currentInputDirection = InputDirection.Left;
                    swipeLock = true;
                }
                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f) {                    
                    currentInputDirection = InputDirection.Right;
                    swipeLock = true;
                }    
            }

            if (touch.phase == TouchPhase.Ended) {
                swipeLock = false;
            }
        }
    }

    private void UpdateTouch () {
        if (Input.touchCount > 0) {
            Touch touch = Input.touches[0];
            switch (touch.phase) {
            case TouchPhase.Began:
                touchStartPosition = touch.position;
                isTouching = true;
                swipeLock = false;
                break;
            case TouchPhase.Moved:

                    // This return leaves only UpdateTouch. Tick still calls UpdateKey afterwards.
                    if (swipeLock) {return;}
                    
                        // Vertical is tested first, against a limit of 70 pixels. A match resets
                        // the start point, so the horizontal test then sees little movement.
                        // Example: start (0,0), touch at (80,80): 80 > 70 gives Up and the start
                        // becomes (80,80). The horizontal difference is then 0, so Up stands. At
                        // (80,50) vertical fails and 80 > 70 gives Right.
                        if (touch.position.y - touchStartPosition.y > swipeUpdownLimit) {
                            currentInputDirection = InputDirection.Up;
                            touchStartPosition = touch.position;
                            swipeLock = true;
                        } else if (touch.position.y - touchStartPosition.y < -swipeUpdownLimit) {
                            currentInputDirection = InputDirection.Down;
                            touchStartPosition = touch.position;
                            swipeLock = true;
                        } 

                        if (touch.position.x - touchStartPosition.x > swipeStrafeLimit) {
                            currentInputDirection = InputDirection.Right;
                            touchStartPosition = touch.position;
                            swipeLock = true;
                        } else if (touch.position.x - touchStartPosition.x < -swipeStrafeLimit) {
                            currentInputDirection = InputDirection.Left;
                            touchStartPosition = touch.position;
                            swipeLock = true;
                        }
                    
                break;
            case TouchPhase.Ended:
                // A lifted finger frees the lock and clears isTouching. The Canceled phase has no
                // case here; the else branch below clears both once no touches remain.
                touchStartPosition = touch.position;
                isTouching = false;
                swipeLock = false;

                break;
            }
        } else {
            swipeLock = false;
            isTouching = false;
        }

    }

    /// <summary>
    /// GetKeyDown is true only on the frame a key goes down. The checks run right, left, up, down,
    /// so with several keys pressed in one frame the later check wins.
    /// </summary>
    private void UpdateKey () {
        if(Input.GetKeyDown("right")) {
            currentInputDirection = InputDirection.Right;
        } 

        if(Input.GetKeyDown("left")) {
            currentInputDirection = InputDirection.Left;
        } 

        if(Input.GetKeyDown("up")) {
            currentInputDirection = InputDirection.Up;
        } 

        if(Input.GetKeyDown("down")) {
            currentInputDirection = InputDirection.Down;
        }
    }

}
