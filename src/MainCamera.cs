/*
 * Moves the camera in response to finger gestures that FingerManager delivers to handlers
 * registered at 7000. Drags pan it across the ground plane, and pinches push it along its view
 * direction. Each gesture end starts a coroutine that glides the camera on by its last step,
 * scaled up. Every handler bails out while CanMoveCamera is false, and all moves pass through
 * ClampCamPos, which keeps the position inside the min/max box. Glides share easeOutId, and a
 * begin handler bumping it makes any running glide quit.
 */
using UnityEngine;
using System.Collections;
using NewbieGuide;
using System.Collections.Generic;

public class MainCamera : MonoBehaviour
{
    // Variables/Properties
#region Variables/Properties
    private static MainCamera instance = null;
    public static MainCamera Instance
    {
        get
        {
            return MainCamera.instance;
        }
    }
    
    public float maxZ = 0f; // 看远方用

    /// <summary>
    /// Exclusive bounds on local position, read by ClampCamPos together with maxZ; with maxZ at 0,
    /// z must stay between -60 and 0.
    /// </summary>
    public float minX = -40;
    public float maxX = 80;
    public float minY = 10;
    public float maxY = 80;
    public float minZ = -60;
    /// <summary>
    /// Multiplier on each drag pan step.
    /// </summary>
    private float moveSpeed = 1;
    /// <summary>
    /// Multiplier on the pinch scale delta before it becomes a move along the view direction.
    /// </summary>
    private float zoomSpeed = 0.1f;
    /// <summary>
    /// After a drag ends, the glide covers five times the last pan step; zSlide does the same with
    /// three for pinches.
    /// </summary>
    private float xySlide = 5;
    private float zSlide = 3;
    #endregion

    /// <summary>
    /// Last step applied by a drag or pinch move, reused by the end handlers to size the glide; the
    /// begin handlers reset it to zero.
    /// </summary>
    Vector3 lastMove = Vector2.zero;
    /// <summary>
    /// Generation counter for glides: each EaseOutMove remembers the value it started with and
    /// stops once this changes.
    /// </summary>
    private int easeOutId = 0;
    #region Methods
    void Awake()
    {
        MainCamera.instance = this;
    }

    void OnEnable()
    {
        
        // The same 7000 is passed to UnregisterEvent in OnDisable for each gesture type registered
        // here, so the two lists must stay paired.
        FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, 7000, this.OnDragBegin);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 7000, this.OnDragMove);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 7000, this.OnDragEnd);

        FingerManager.RegisterEvent(FingerManager.GestureType.PinchBegin, 7000,  OnPinchBegin);
        FingerManager.RegisterEvent(FingerManager.GestureType.PinchMove, 7000,  OnPinchMove);
        FingerManager.RegisterEvent(FingerManager.GestureType.PinchEnd, 7000,  OnPinchEnd);
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 7000, OnTap);
    }
    
    void OnDisable()
    {
        
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 7000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 7000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 7000);

        FingerManager.UnregisterEvent(FingerManager.GestureType.PinchBegin, 7000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.PinchMove, 7000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.PinchEnd, 7000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 7000);
        
    }

    /// <summary>
    /// 判断能否移动主镜头
    /// </summary>
    /// <returns>能否移动主镜头</returns>
    public bool CanMoveCamera()
    {
        //屏幕被UI块覆盖
        if (UIManager.IsUITouched())
        {
            return false;
        }

        //当前是引导状态
        if (NewbieGuideCtrl.IsRunningGuide())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// local space
    /// </summary>
    public Vector3 GetEyesightPos(Vector2 screenPos)
    {
        // The plane holds points with Dot(up, p) = Dot(up, forward) = 0, i.e. y = 0; k solves
        // origin.y + k*direction.y = 0, so with origin.y 30 and direction.y -0.5, k is 60.
        Vector3 n = Vector3.forward;
        Vector3 u = Vector3.up;
        
        Ray ray = this.camera.ScreenPointToRay(screenPos);
        
        float k = (Vector3.Dot(u, n) - Vector3.Dot(u, ray.origin)) / 
            (Vector3.Dot(u, ray.direction));
        
        Vector3 fingerPos = ray.origin + k * ray.direction;
        
        return fingerPos;
    }
    
    /// <summary>
    /// Subtracts the ground point under the finger now from the one under it a frame earlier, so
    /// moving the camera by the result keeps the same ground point under the finger; both points
    /// have y 0, so the move is horizontal.
    /// </summary>
    public Vector3 GetXYMove(Vector2 fingerPos, Vector2 delta)
    {
        Vector3 fromPos = GetEyesightPos(fingerPos - delta);
        Vector3 toPos = GetEyesightPos(fingerPos);

        return fromPos - toPos;
    }

    public Vector3 GetZMove(float delta)
    {
        // Turns the camera's forward axis into parent space; a positive delta moves toward what it
        // looks at.
        Vector3 zMove = transform.localRotation * Vector3.forward * delta;
        
        return zMove;
    }

#region tap
    private bool OnFightTap(Vector2 fingerPos, int fingerIndex)
    {
        Vector3 fingerTapPosLocal = GetEyesightPos(fingerPos);
        
        if (fingerIndex == 0)
        {
            int ranNum = UnityEngine.Random.Range(0, 2);
            
            if (ranNum == 1)
            {
                SoldierUtil.NewSoldier("s001", fingerTapPosLocal);
            }
            else
            {
                SoldierUtil.NewSoldier("s002", fingerTapPosLocal);
            }
        }

        if (fingerIndex == 1)
        {
            if (Map.CanSoldierMoveThere(fingerPos))
            {
                foreach (var item in SoldierUtil.soldierMap)
                {
                    Soldier soldier = item.Value;
                    
                    UtilLog.LogNormal("GiveMoveOrder");
                    Vector2 fingerTapPos = new Vector2(fingerTapPosLocal.x, fingerTapPosLocal.z);
                    
                    soldier.GiveMoveOrder(fingerTapPos);
                }
            }
        }
        
        return true;
    }
    
    /// <summary>
    /// Ignores every tap and always returns false.
    /// </summary>
    public bool OnTap(System.Object param)
    {
        return false;
    }
#endregion

#region ease out move
    private IEnumerator EaseOutMove(Vector3 toPos, float time)
    {
        // A zero or negative time leaves the position untouched rather than snapping to toPos.
        if (time <= 0)
        {
            yield break;
        }
        
        // Captured so that a later bump of easeOutId by a begin handler ends this loop.
        int myId = easeOutId;
        float passTime = 0;
        Vector3 startPos = this.transform.localPosition;
        Vector3 delta = toPos - startPos;
        
        while (passTime < time)
        {
            if (myId != easeOutId)
            {
                yield break;
            }
            // The factor is sin(pi/2 * t): at t 0.5 it is about 0.71, so most of the distance is
            // covered early and the move slows toward the end. Because it is computed before
            // passTime advances, the first frame writes startPos.
            float factor = passTime / time;
            factor = Mathf.Clamp01(factor);
            factor = Mathf.Sin(Mathf.PI * 0.5f * factor);
            
            passTime += Time.deltaTime;
            this.transform.localPosition = startPos + delta * factor;
            yield return 1;
        }
        
        if (myId != easeOutId)
        {
            yield break;
        }
        
        // Snaps the last step exactly onto toPos, since the loop exits before the factor reaches
        // 1.
        this.transform.localPosition = toPos;
    }
    
    /// <summary>
    /// Does not change easeOutId, so a glide already running is not cancelled by this call.
    /// </summary>
    public void StartEaseOutMove(Vector3 toPos, float time)
    {
        StartCoroutine(EaseOutMove(toPos, time));
    }
    private void StopEaseOutMove()
    {
        StopCoroutine("EaseOutMove");
    }
#endregion

    public bool OnDragBegin(System.Object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }
        
        // Zeroed so a drag with no moves ends with a glide of zero length.
        lastMove = Vector2.zero;
        // Makes any glide still running exit at its next frame check.
        easeOutId++;
        StopEaseOutMove();
        return true;
    }

    private Vector3 ClampCamPos(Vector3 pos, Vector3 delta)
    {
        // The step is all or nothing: from x 79 a step of +2 gives 81, past maxX 80, so pos is
        // returned unchanged even if y and z were fine. A position already outside the box cannot
        // move until a single step lands back inside.
        Vector3 newPos = pos + delta;

        if (newPos.x > minX
            && newPos.x < maxX
            && newPos.y > minY
            && newPos.y < maxY
            && newPos.z > minZ
            && newPos.z < maxZ)
        {
            return newPos;
        }
        else
        {
            return pos;
        }
    }

    public bool OnDragMove(System.Object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }

        // The drag payload is [finger index, current screen position, screen delta since the last
        // event].
        List<System.Object> paramArray = (List<System.Object>)param;
        int fingerIndex = (int)paramArray[0];
        Vector2 fingerPos = (Vector2)paramArray[1];
        Vector2 delta = (Vector2)paramArray[2];
        
        {
            Vector3 moveSpeed = GetXYMove(fingerPos, delta);
            moveSpeed *= this.moveSpeed;

            this.transform.localPosition = ClampCamPos(this.transform.localPosition, moveSpeed);
            
            // Stored even when ClampCamPos rejected the step.
            lastMove = moveSpeed;
        }
        return true;
    }

    public bool OnDragEnd(System.Object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }

        // Example: a last pan step of (1,0,0) aims 5 units further along x over 0.3 s; if that
        // lands outside the box, the target is the current position and nothing moves.
        Vector3 toPos = ClampCamPos(this.transform.localPosition, lastMove * xySlide) ;
        StartEaseOutMove(toPos, 0.3f);
        return true;
    }

    public bool OnPinchBegin(System.Object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }

        lastMove = Vector2.zero;
        easeOutId++;
        StopEaseOutMove();
        return true;
    }

    public bool OnPinchMove(System.Object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }

        // The pinch payload is [finger 1 index, position, finger 2 index, position, scale delta];
        // only the scale delta is used.
        List<System.Object> paramArray = (List<System.Object>)param;
        int finger1_index = (int)paramArray[0];
        Vector2 finger1_pos = (Vector2)paramArray[1];
        int finger2_index = (int)paramArray[2];
        Vector2 finger2_pos = (Vector2)paramArray[3];
        float deltaScale = (float)paramArray[4];

        {
            Vector3 zMove = GetZMove(deltaScale);
            zMove *= zoomSpeed;

            this.transform.localPosition = ClampCamPos(this.transform.localPosition, zMove);
            lastMove = zMove;
        }
        return true;
    }

    public bool OnPinchEnd(System.Object param)
    {
        if (!CanMoveCamera())
        {
            StopEaseOutMove();
            return false;
        }

        // Three times the last zoom step, glided over 0.3 s and subject to the same box check.
        Vector3 toPos = ClampCamPos(this.transform.localPosition, lastMove * zSlide);
        
        StartEaseOutMove(toPos, 0.3f);
        return true;
    }

    public Vector2 GetScreenPos(Vector3 worldPos)
    {
        return this.camera.WorldToScreenPoint(worldPos);
    }

    public Ray ScreenToRay(Vector2 screenPos)
    {
        return this.camera.ScreenPointToRay(screenPos);
    }

    /// <summary>
    /// screenRatio is a fraction of the screen size: (0.5, 0.5) on a 1920x1080 screen aims at pixel
    /// (960, 540).
    /// </summary>
    public void FocusAt(Vector3 targetPos,
                        float deltaHeight,
                        Vector2 screenRatio)
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        Vector2 screenAimPos = Vector2.Scale(screenSize, screenRatio);
        
        Vector3 eyesightPos = GetEyesightPos(screenAimPos);
        // A horizontal camera shift moves the ground point under a fixed screen pixel by the same
        // amount, so this horizontal difference brings targetPos under the aim pixel; y is
        // replaced by deltaHeight to raise or lower the camera separately.
        Vector3 move = targetPos - eyesightPos;
        move.y = deltaHeight;

        // Rejected outright by ClampCamPos if the focused position would leave the box.
        this.transform.localPosition =
            ClampCamPos(this.transform.localPosition, move);
    }

    public void FocusAtCenter(Vector3 targetPos)
    {
        FocusAt(targetPos, 0, new Vector2(0.5f, 0.5f));
    }

    public void FocusAtSmoothMove(Vector3 targetPos, float deltaHeight, Vector2 screenRatio, float moveTime)
    {
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);
        Vector2 screenAimPos = Vector2.Scale(screenSize, screenRatio);
        
        Vector3 eyesightPos = GetEyesightPos(screenAimPos);
        Vector3 move = targetPos - eyesightPos;
        move.y = deltaHeight;
        
        // Same target as FocusAt, reached by a glide instead of a jump.
        Vector3 toPos =  ClampCamPos(this.transform.localPosition, move);
        StartEaseOutMove(toPos, moveTime);
    }

    private IEnumerator _PlayCameraInitEffect()
    {
        this.transform.localPosition = new Vector3(10.83041f, 30.39194f, 5.431135f);

        // Waits one extra frame only when the last frame took over 0.2 s; the glide then starts
        // from the fixed start position set above.
        if (Time.deltaTime > 0.2)
        {
            yield return 1;
        }

        StartEaseOutMove(new Vector3(-8.110551f, 71.01758f, -20.72723f), 1.5f);
    }

    public void PlayCameraInitEffect()
    {
        // Stops every coroutine on this behaviour, including a glide in progress, before
        // restarting the intro by name.
        StopAllCoroutines();
        StartCoroutine("_PlayCameraInitEffect");
    }

    public void FocusAtCenterSmoothMove(Vector3 targetPos, float moveTime)
    {
        FocusAtSmoothMove(targetPos, 0, new Vector2(0.5f, 0.5f), moveTime);
    }
    #endregion
}
