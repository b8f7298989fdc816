/*
 * Arranges three character images on a flat ellipse around ImageCenter and lets the user spin them
 * by dragging sideways, like a carousel. LeanTouch finger events start and end a drag. While a
 * finger is down, Update turns its horizontal travel into an angle offset and adds it to each
 * image's angle from when the drag began. On release, each angle snaps to the nearest of three
 * fixed slots through iTween value tweens, which write back through UpdateRadian1 to 3 while
 * isStick keeps Update redrawing. Each frame, an image's y position sets its scale, alpha and draw
 * order, and eventHandler reports an image that newly enters the front region.
 */
using System.Collections;
using System.Collections.Generic;
using Lean;
using UnityEngine;
using UnityEngine.EventSystems;

public class RotationScroll : MonoBehaviour
{
    /// <summary>
    /// Raised with the ImageNo of the image that has just become the front one.
    /// </summary>
    public delegate void CharacterChangerEventHandler(int id);
    /// <summary>
    /// Raised when a finger stays held on this object without moving sideways.
    /// </summary>
    public delegate void CharacterLongPressEventHandler();

    private const float ROTATION_RATE_X = 2.1f;
    private const float ROTATION_RATE_Y = 0.2f;

    public RotationScroll.CharacterChangerEventHandler eventHandler;

    public RotationScroll.CharacterLongPressEventHandler longPressHandler;

    /// <summary>
    /// Every loop indexes 0 to 2 and Start reads all three entries, so exactly three must be
    /// assigned.
    /// </summary>
    public HomeImageController[] characters = new HomeImageController[3];

    public Transform ImageCenter;

    public List<GameObject> fingerEventIgnoreObjects = new List<GameObject>();

    private float halfScreenWidth;

    private Vector3 circleCenterPos;

    private bool isLeft;

    private bool isStick;

    /// <summary>
    /// Rest angles in radians for the three slots. Slot 0 at 4.712389 has the lowest sine, so it
    /// sits lowest on the ellipse and is drawn largest.
    /// </summary>
    private float[] rotationPos = new float[3];

    /// <summary>
    /// Current angle of each image. Update writes it during a drag, and the UpdateRadian callbacks
    /// write it during a snap.
    /// </summary>
    private float[] swipeValues = new float[3];

    /// <summary>
    /// Angles captured when a drag starts; Update adds the whole drag offset to these instead of
    /// accumulating per frame.
    /// </summary>
    private float[] lastSwipeValues = new float[3];

    /// <summary>
    /// Radians of rotation per half screen width of horizontal drag.
    /// </summary>
    private float swipeResponse = 2f;

    /// <summary>
    /// Half-width of each slot's snap window in OnFingerUp. The three slots are 2.0944 apart, so
    /// the windows tile the whole circle.
    /// </summary>
    private float stickDegreeRange = 1.04719758f;

    private float stickSpeed = 0.2f;

    private float maxScale = 1.5f;

    private float minScale = 0.6f;

    private float maxAlpha = 1f;

    private float minAlpha = 0.5f;

    private LeanFinger swipeFinger;

    /// <summary>
    /// Top and bottom y of the ellipse, used to normalize y in CalcScale and CalcAlpha.
    /// </summary>
    private float maxHeight;

    private float minHeight;

    /// <summary>
    /// Reused buffer so each touch raycast does not allocate a new list.
    /// </summary>
    private List<RaycastResult> tempRaycastResults = new List<RaycastResult>();

    /// <summary>
    /// Set at the end of Start; ResetRotationPos does nothing before then.
    /// </summary>
    private bool isActive;

    private HomeImageController nowFrontGObject;

    /// <summary>
    /// Returns 0 before Start has picked a front image.
    /// </summary>
    public int NowFrontImageNo
    {
        get
        {
            if (nowFrontGObject == null)
            {
                return 0;
            }
            return nowFrontGObject.ImageNo;
        }
    }

    private void OnEnable()
    {
        LeanTouch.OnFingerDown += new System.Action<LeanFinger>(OnFingerDown);
        LeanTouch.OnFingerUp += new System.Action<LeanFinger>(OnFingerUp);
        LeanTouch.OnFingerHeldDown += new System.Action<LeanFinger>(OnFingerHeldDown);
    }

    private void OnDisable()
    {
        // Removing freshly built delegates works because delegates compare equal when they wrap
        // the same method on the same instance.
        LeanTouch.OnFingerDown -= new System.Action<LeanFinger>(OnFingerDown);
        LeanTouch.OnFingerUp -= new System.Action<LeanFinger>(OnFingerUp);
        LeanTouch.OnFingerHeldDown -= new System.Action<LeanFinger>(OnFingerHeldDown);
    }

    private void Start()
    {
        // Integer division, so an odd screen width loses half a pixel.
        this.halfScreenWidth = Screen.width / 2;
        this.circleCenterPos = this.ImageCenter.position;
        this.rotationPos[0] = 4.712389f;
        this.rotationPos[1] = 2.6179938f;
        this.rotationPos[2] = 0.523598766f;
        // Sine of the top angle gives +0.2 and of the bottom angle -0.2, so the height range is
        // the center plus or minus 0.2.
        this.maxHeight = this.circleCenterPos.y + Mathf.Sin(1.57079637f) * 0.2f;
        this.minHeight = this.circleCenterPos.y + Mathf.Sin(4.712389f) * 0.2f;
        // characters[0] lands at the bottom with scale 1.5 and alpha 1. The other two share y =
        // center + 0.1, which gives scale 0.825 and alpha 0.625, and sit mirrored at x offsets of
        // about ±1.82.
        for (int i = 0; i < 3; i++)
        {
            this.lastSwipeValues[i] = (this.swipeValues[i] = this.rotationPos[i]);
            this.characters[i].transform.position = this.circleCenterPos + new Vector3(Mathf.Cos(this.lastSwipeValues[i]) * 2.1f, Mathf.Sin(this.lastSwipeValues[i]) * 0.2f, 0f);
            this.characters[i].transform.localScale = Vector3.one * this.CalcScale(this.characters[i].transform.position.y);
            this.characters[i].SetImageAlpha(this.CalcAlpha(this.characters[i].transform.position.y));
        }
        this.nowFrontGObject = this.characters[0];
        this.isActive = true;
    }

    private void Update()
    {
        // Nothing moves unless a drag or a snap is in progress.
        if (this.swipeFinger == null && !this.isStick)
        {
            return;
        }
        float swipeAngle = 0f;
        if (!this.isStick)
        {
            // Example: dragging left by a quarter of the screen width gives -0.5, then -1.0 radian
            // after swipeResponse, and isLeft becomes true.
            swipeAngle = (this.swipeFinger.LastScreenPosition.x - this.swipeFinger.StartScreenPosition.x) / this.halfScreenWidth;
            swipeAngle *= this.swipeResponse;
            this.isLeft = (swipeAngle < 0f);
        }
        // During a snap the tween callbacks supply swipeValues, so only the placement below runs.
        for (int i = 0; i < 3; i++)
        {
            if (!this.isStick)
            {
                this.swipeValues[i] = this.lastSwipeValues[i] + swipeAngle;
                // Only the wrap that matches the drag direction is applied, bringing back an angle
                // that crossed 0 or one full turn.
                if (this.isLeft)
                {
                    if (this.swipeValues[i] < 0f)
                    {
                        this.swipeValues[i] += 6.28318548f;
                    }
                }
                else if (this.swipeValues[i] >= 6.28318548f)
                {
                    this.swipeValues[i] -= 6.28318548f;
                }
            }
            HomeImageController homeImageController = this.characters[i];
            homeImageController.transform.position = this.circleCenterPos + new Vector3(Mathf.Cos(this.swipeValues[i]) * 2.1f, Mathf.Sin(this.swipeValues[i]) * 0.2f, 0f);
            homeImageController.transform.localScale = Vector3.one * this.CalcScale(homeImageController.transform.position.y);
            homeImageController.SetImageAlpha(this.CalcAlpha(homeImageController.transform.position.y));
            // The threshold is the scale at 3.66519141, where sine is -0.5: y = center - 0.1,
            // normalized 0.25, scale 0.75 × 0.9 + 0.6 = 1.275. The event fires only when the front
            // image changes.
            if (homeImageController.transform.localScale.x > this.CalcScale(this.circleCenterPos.y + Mathf.Sin(3.66519141f) * 0.2f) && !this.nowFrontGObject.Equals(homeImageController))
            {
                this.nowFrontGObject = homeImageController;
                this.nowFrontGObject.transform.SetSiblingIndex(2);
                if (this.eventHandler != null)
                {
                    this.eventHandler(homeImageController.ImageNo);
                }
            }
        }
        this.SetImageSiblingIndex();
    }

    /// <summary>
    /// Linear map from y to scale: minHeight gives maxScale 1.5 and maxHeight gives minScale 0.6.
    /// Example: y = center + 0.1 normalizes to 0.75 and gives scale 0.25 × 0.9 + 0.6 = 0.825.
    /// </summary>
    private float CalcScale(float objectYPos)
    {
        return (1f - (objectYPos - this.minHeight) / (this.maxHeight - this.minHeight)) * (this.maxScale - this.minScale) + this.minScale;
    }

    /// <summary>
    /// Same map as CalcScale, onto the alpha range 0.5 to 1.
    /// </summary>
    private float CalcAlpha(float objectYPos)
    {
        return (1f - (objectYPos - this.minHeight) / (this.maxHeight - this.minHeight)) * (this.maxAlpha - this.minAlpha) + this.minAlpha;
    }

    public void OnFingerDown(LeanFinger finger)
    {
        // Touches are ignored while a web view or modal window is open.
        if (Singleton<UIModalManager>.Instance.IsWebView || Singleton<UIModalManager>.Instance.IsModalWindow)
        {
            return;
        }
        // Stops any snap tween and freezes the current angles as the new baseline, so the carousel
        // continues from where it is instead of jumping.
        if (this.RayCastRotationScroll(finger.ScreenPosition))
        {
            this.swipeFinger = finger;
            for (int i = 0; i < 3; i++)
            {
                iTween.Stop(this.characters[i].gameObject);
                this.lastSwipeValues[i] = this.swipeValues[i];
                this.isStick = false;
            }
        }
    }

    public void OnFingerUp(LeanFinger finger)
    {
        // Only the finger that started a drag can end it.
        if (this.swipeFinger == null)
        {
            return;
        }
        this.swipeFinger = null;
        this.isStick = true;
        // Each angle is first brought into the range -0.5236 to 5.7596, then matched against the
        // slot windows.
        for (int i = 0; i < 3; i++)
        {
            if (this.swipeValues[i] < 0f)
            {
                this.swipeValues[i] += 6.28318548f;
            }
            if (this.swipeValues[i] > 5.75958633f)
            {
                this.swipeValues[i] -= 6.28318548f;
            }
            for (int j = 0; j < 3; j++)
            {
                // Slot 2 covers -0.5236 to 1.5708, slot 1 covers 1.5708 to 3.6652, and slot 0
                // covers 3.6652 to 5.7596. Example: an angle of 2.0 falls in slot 1 and tweens to
                // 2.6180 over 0.2 seconds.
                if (this.swipeValues[i] >= this.rotationPos[j] - this.stickDegreeRange && this.swipeValues[i] < this.rotationPos[j] + this.stickDegreeRange)
                {
                    GameObject id = this.characters[i].gameObject;
                    Hashtable hashtable = new Hashtable();
                    hashtable.Add("from", this.swipeValues[i]);
                    hashtable.Add("to", this.rotationPos[j]);
                    // The name picks UpdateRadian1, 2 or 3, so each tween writes only its own
                    // image's angle through a callback called by name on this object.
                    hashtable.Add("onupdate", "UpdateRadian" + (i + 1));
                    hashtable.Add("onupdatetarget", base.gameObject);
                    hashtable.Add("oncomplete", "CompleteRadian");
                    hashtable.Add("oncompletetarget", base.gameObject);
                    hashtable.Add("time", this.stickSpeed);
                    // The tween lives on the image's GameObject, which is why OnFingerDown stops
                    // tweens on those objects.
                    iTween.ValueTo(id, hashtable);
                    break;
                }
            }
        }
    }

    private void OnFingerHeldDown(LeanFinger finger)
    {
        if (Singleton<UIModalManager>.Instance.IsWebView || Singleton<UIModalManager>.Instance.IsModalWindow)
        {
            return;
        }
        // The hold must have started over the scroll and moved sideways less than 2% of the screen
        // width, so a slow drag is not taken as a long press.
        if (!this.RayCastRotationScroll(finger.StartScreenPosition))
        {
            return;
        }
        if (Mathf.Abs(finger.TotalDeltaScreenPosition.x) >= Screen.width * 0.02f)
        {
            return;
        }
        if (this.longPressHandler != null)
        {
            this.longPressHandler();
        }
    }

    /// <summary>
    /// True only when the UI raycast hits this exact GameObject and none of
    /// fingerEventIgnoreObjects. An ignored hit wins even when this object is also hit.
    /// </summary>
    private bool RayCastRotationScroll(Vector3 position)
    {
        this.tempRaycastResults.Clear();
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = position;
        EventSystem.current.RaycastAll(eventData, this.tempRaycastResults);
        if (this.tempRaycastResults.Exists((RaycastResult x) => this.fingerEventIgnoreObjects.Contains(x.gameObject)))
        {
            return false;
        }
        if (this.tempRaycastResults.Exists((RaycastResult x) => x.gameObject == base.gameObject))
        {
            return true;
        }
        return false;
    }

    public void UpdateRadian1(float value)
    {
        this.swipeValues[0] = value;
    }

    public void UpdateRadian2(float value)
    {
        this.swipeValues[1] = value;
    }

    public void UpdateRadian3(float value)
    {
        this.swipeValues[2] = value;
    }

    /// <summary>
    /// Clears the snap state, after which Update idles until the next drag.
    /// </summary>
    public void CompleteRadian()
    {
        this.isStick = false;
    }

    /// <summary>
    /// Restores the Start layout. The front check may raise eventHandler if another image was
    /// front, but nowFrontGObject is then set to characters[0] regardless.
    /// </summary>
    public void ResetRotationPos()
    {
        if (!this.isActive)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            this.lastSwipeValues[i] = (this.swipeValues[i] = this.rotationPos[i]);
            this.characters[i].transform.position = this.circleCenterPos + new Vector3(Mathf.Cos(this.lastSwipeValues[i]) * 2.1f, Mathf.Sin(this.lastSwipeValues[i]) * 0.2f, 0f);
            this.characters[i].transform.localScale = Vector3.one * this.CalcScale(this.characters[i].transform.position.y);
            this.characters[i].SetImageAlpha(this.CalcAlpha(this.characters[i].transform.position.y));
        }
        for (int j = 0; j < 3; j++)
        {
            HomeImageController homeImageController = this.characters[j];
            if (homeImageController.transform.localScale.x > this.CalcScale(this.circleCenterPos.y + Mathf.Sin(3.66519141f) * 0.2f) && !this.nowFrontGObject.Equals(homeImageController))
            {
                this.nowFrontGObject = homeImageController;
                this.nowFrontGObject.transform.SetSiblingIndex(2);
                if (this.eventHandler != null)
                {
                    this.eventHandler(homeImageController.ImageNo);
                }
            }
        }
        this.nowFrontGObject = this.characters[0];
        this.SetImageSiblingIndex();
    }

    /// <summary>
    /// Of the two non-front images, the larger gets sibling index 1 and the smaller index 0, with
    /// ties resolved a fixed way per case. The cases use the front ImageNo as a position in
    /// characters, and any value other than 0 to 2 leaves the order unchanged.
    /// </summary>
    private void SetImageSiblingIndex()
    {
        switch (this.NowFrontImageNo)
        {
            case 0:
                if (this.characters[1].transform.localScale.x >= this.characters[2].transform.localScale.x)
                {
                    this.characters[1].transform.SetSiblingIndex(1);
                    this.characters[2].transform.SetSiblingIndex(0);
                    return;
                }
                this.characters[1].transform.SetSiblingIndex(0);
                this.characters[2].transform.SetSiblingIndex(1);
                return;
            case 1:
                if (this.characters[2].transform.localScale.x >= this.characters[0].transform.localScale.x)
                {
                    this.characters[0].transform.SetSiblingIndex(0);
                    this.characters[2].transform.SetSiblingIndex(1);
                    return;
                }
                this.characters[0].transform.SetSiblingIndex(1);
                this.characters[2].transform.SetSiblingIndex(0);
                return;
            case 2:
                if (this.characters[0].transform.localScale.x >= this.characters[1].transform.localScale.x)
                {
                    this.characters[0].transform.SetSiblingIndex(1);
                    this.characters[1].transform.SetSiblingIndex(0);
                    return;
                }
                this.characters[0].transform.SetSiblingIndex(0);
                this.characters[1].transform.SetSiblingIndex(1);
                return;
            default:
                return;
        }
    }
}
