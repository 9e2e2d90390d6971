/*
 * Shows tutorial guide markers: a 3D indicator at a world position, a 2D frame sized to a UI
 * element's BoxCollider, a pair of particle trails that run around that collider's rectangle, and
 * an animated hand. The shared 2D, particle, 3D and hand markers are created lazily by the Init
 * methods on the first Put call and then reused. The 2D and particle Put methods hide the 3D
 * marker, and the 3D Put method hides the 2D frame. The SelfManage variants and
 * PutGuideParticleOnUi return what they place, and the caller must hide or destroy it. Clear hides
 * every shared marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideUtil
{
	/// <summary>
	/// Shared 2D frame; it stays null until Init2DGuide runs, and Hide2D moves it back under
	/// StretchPanel.
	/// </summary>
	public static Transform guide2D;

	/// <summary>
	/// The "Bg" sprite of guide2D, which PutGuideOnUi resizes to the target's collider.
	/// </summary>
	private static UISprite sprite2d;

    #region 3D

    private static Transform guide3D = null;

    /// <summary>
    /// Creates the marker on first use and hides the 2D frame. pos is local to 3dUiPanel, and the
    /// camera is then focused on the same vector.
    /// </summary>
    public static void PutGuideOnBuilding(Vector3 pos){
	    if (!guide3D){
	        Init3DGuide();
	    }
		if (guide2D)
		    guide2D.gameObject.SetActive(false);
		guide3D.gameObject.SetActive(true);
	    guide3D.localPosition = pos;
	    MainCamera.Instance.FocusAtCenter(pos);
	}

	/// <summary>
	/// Each call instantiates a new indicator instead of reusing guide3D, so the caller owns the
	/// returned object. The uiPanel3d lookup is cached and shared with Init3DGuide.
	/// </summary>
	public static GameObject PutGuideOnBuildingSelfManage(Vector3 pos)
	{
		if (uiPanel3d == null)
		{
            GameObject uiRoot3d = GameObject.Find("3dUiRoot");
			uiPanel3d = uiRoot3d.transform.Find("3dUiPanel");
		}

		GameObject tempObj = AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab") as GameObject;
		GameObject guide3DObj = Object.Instantiate(tempObj) as GameObject;
		Object.Destroy(guide3DObj.GetComponent<UIPanel>());
		Object.Destroy(guide3DObj.GetComponent<Rigidbody>());
		guide3DObj.transform.parent = uiPanel3d;
		guide3DObj.transform.localPosition = pos;

		return guide3DObj;
	}

    #endregion

    #region 2D

    public static void PutGuideOnUi(Transform uiElement)
    {
	    if (!guide2D){
	        Init2DGuide();
	    }

	    if (guide3D)
		    guide3D.gameObject.SetActive(false);
		
	    // Reparenting makes the frame follow the element; the layer copy puts it on the same layer
	    // as the element.
	    guide2D.parent = uiElement.transform;
	    guide2D.localScale = Vector3.one;
		UtilUnity.SetLayerRecursive(guide2D, uiElement.transform.gameObject.layer);

		// Without a collider there is no size to match, so the mission guide is stopped. The frame
		// has already been reparented but is neither resized nor shown.
		BoxCollider boxCollider = uiElement.GetComponent<BoxCollider>();
		if(boxCollider == null)
		{
			if (BaseMissionGuide.Instance != null)
				BaseMissionGuide.Instance.Stop();

			return;
		}

	    guide2D.localPosition = boxCollider.center;
        // Convert.ToInt32 rounds to the nearest integer, so a collider size of (120.6, 40.4) gives
        // a 121 x 40 sprite.
        sprite2d.width = System.Convert.ToInt32(boxCollider.size.x);
        sprite2d.height = System.Convert.ToInt32(boxCollider.size.y);

		// Ending active after an off/on cycle also re-runs OnDisable and OnEnable on the frame's
		// components.
		guide2D.gameObject.SetActive (true);
		guide2D.gameObject.SetActive (false);
		guide2D.gameObject.SetActive (true);
    }

	private static UnityEngine.Transform uiPanel3d;

	/// <summary>
	/// Returns null before creating anything when the element has no collider.
	/// </summary>
	public static UnityEngine.Transform PutGuideOnUiSelfManage(UnityEngine.Transform uiElement)
	{
		UnityEngine.BoxCollider boxCollider = uiElement.GetComponent<BoxCollider>();
		if(boxCollider == null)
		{
			return null;
		}

		// frameCount is post-incremented, so the first call asks for "Frame_0" and the next for
		// "Frame_1". The GuideIndicator prefab is loaded under a new name each time.
		string guid2DTransformPath = "/UIRoot/Camera/Stretch/StretchPanel/" + string.Format("Frame_{0}", frameCount++);
		string guide2dName = UtilString.GetChildName(guid2DTransformPath);
		string guide2DAssetPath = string.Format("UI/Guide/{0}", "GuideIndicator");
		UnityEngine.Transform guide2DTransform = UIManager.GetOrCreateUI(UtilString.GetParentPath(guid2DTransformPath), guide2dName, guide2DAssetPath);

		guide2DTransform.parent = uiElement.transform;
		guide2DTransform.localScale = UnityEngine.Vector3.one;
		UtilUnity.SetLayerRecursive(guide2DTransform, uiElement.transform.gameObject.layer);

		// This local shadows the static sprite2d, so the shared frame is left untouched.
		UISprite sprite2d = guide2DTransform.Find("Bg").GetComponent<UISprite>();
		guide2DTransform.localPosition = boxCollider.center;
		sprite2d.width = System.Convert.ToInt32(boxCollider.size.x);
		sprite2d.height = System.Convert.ToInt32(boxCollider.size.y);
	
		return guide2DTransform;
	}

	/// <summary>
	/// Only ever incremented; nothing resets it.
	/// </summary>
	private static int frameCount = 0;

    private static Transform guide2DParticle;

    private static ParticleSystem ps0;

    private static ParticleSystem ps1;

    private static GuideTweener gt0;

    private static GuideTweener gt1;

    public static void PutGuideOnUiParticle(Transform uiElement)
    {
        if (!guide2DParticle){
            Init2DGuideParticle();
        }

        if (guide3D)
            guide3D.gameObject.SetActive(false);

        // Emission is stopped before the move and is turned back on only by Set2DActive. If the
        // element has no collider, the trails stay reparented with emission off.
        ps0.Stop();
        ps1.Stop();
        ps0.enableEmission = false;
        ps1.enableEmission = false;

		guide2DParticle.parent = uiElement.transform;
        guide2DParticle.localPosition = Vector3.zero;
        guide2DParticle.localScale = Vector3.one;
        UtilUnity.SetLayerRecursive(guide2DParticle, uiElement.transform.gameObject.layer);

        BoxCollider bc = uiElement.GetComponent<BoxCollider>();
        if (bc == null)
        {
            return;
        }

        var width = bc.size.x;
        var height = bc.size.y;
        var x = bc.center.x;
        var y = bc.center.y;

        // Corners go bottom-left, top-left, top-right, bottom-right. Center (0,0) and size
        // (100,40) give (-50,-20), (-50,20), (50,20), (50,-20).
        var coord0 = new Vector2(x - width/2, y - height/2);
        var coord1 = new Vector2(x - width/2, y + height/2);
        var coord2 = new Vector2(x + width/2, y + height/2);
        var coord3 = new Vector2(x + width/2, y - height/2);

        List<Vector2> coordList = new List<Vector2>();
        coordList.Add(coord0);
        coordList.Add(coord1);
        coordList.Add(coord2);
        coordList.Add(coord3);

        gt0 = guide2DParticle.Find("UI_trail 0").GetComponent<GuideTweener>();
        gt0.Coordinate = coordList;
        // Both tweeners share one list. Index 0 and 2 start them at opposite corners.
        gt0.Index = 0;

        gt1 = guide2DParticle.Find("UI_trail 1").GetComponent<GuideTweener>();
        gt1.Coordinate = coordList;
        gt1.Index = 2;

        gt0.StartTween();
        gt1.StartTween();
        
        // Set2DActive runs 0.3 seconds later; the null is passed through as its unused param.
        TimeManager.RunAfterTime(0.3f, Set2DActive, null);
    }

    /// <summary>
    /// Expects Init2DGuideParticle to have filled guide2DParticle, ps0 and ps1.
    /// </summary>
    private static void Set2DActive(object param)
    {
        guide2DParticle.gameObject.SetActive(true);
        ps0.enableEmission = true;
        ps1.enableEmission = true;
        ps0.Play();
        ps1.Play();
    }

	/// <summary>
	/// Fetches the particle indicator by the same path that Init2DGuideParticle uses. It reparents
	/// the indicator before the collider check, so a null return can still leave it moved. It does
	/// not touch emission or scale.
	/// </summary>
	public static Transform PutGuideParticleOnUi(Transform uiElement)
	{
		string guidTransformPath = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicatorParticle";
		string guideName = UtilString.GetChildName(guidTransformPath);
		string guideAssetPath = string.Format("UI/Guide/{0}", guideName);
		UnityEngine.Transform guide = UIManager.GetOrCreateUI(UtilString.GetParentPath(guidTransformPath), guideName, guideAssetPath);

		guide.parent = uiElement.transform;
		guide.localPosition = UnityEngine.Vector3.zero;
		UtilUnity.SetLayerRecursive(guide, uiElement.transform.gameObject.layer);

		BoxCollider bc = uiElement.GetComponent<BoxCollider>();
		if (bc == null)
		{
			return null;
		}

		float width = bc.size.x;
		float height = bc.size.y;
		float x = bc.center.x;
		float y = bc.center.y;
		
		Vector2 coord0 = new Vector2(x - width/2, y - height/2);
		Vector2 coord1 = new Vector2(x - width/2, y + height/2);
		Vector2 coord2 = new Vector2(x + width/2, y + height/2);
		Vector2 coord3 = new Vector2(x + width/2, y - height/2);
		
		List<Vector2> coordList = new List<Vector2>();
		coordList.Add(coord0);
		coordList.Add(coord1);
		coordList.Add(coord2);
		coordList.Add(coord3);

		GuideTweener gt0 = guide.Find("UI_trail 0").GetComponent<GuideTweener>();
		gt0.Coordinate = coordList;
		gt0.Index = 0;
		
		GuideTweener gt1 = guide.Find("UI_trail 1").GetComponent<GuideTweener>();
		gt1.Coordinate = coordList;
		gt1.Index = 2;
		
		gt0.StartTween();
		gt1.StartTween();

		guide.gameObject.SetActive (true);
		return guide;
	}

    #endregion

    #region Hand

    private static Transform handGuide;
    private static Animation guideHandAnimation;

    /// <summary>
    /// pos is a world position, unlike the 3D marker's local one. anim must name a clip on the
    /// cached Animation.
    /// </summary>
    public static void PutHandGuideAtPos(Vector3 pos, string anim){
	    if (!handGuide){
	        InitHandGuide();
	    }
		
	    handGuide.gameObject.SetActive(true);
	    handGuide.position = pos;
	    guideHandAnimation.Play(anim);
	}

	/// <summary>
	/// Instantiates the hand prefab, caches the first Animation found among its children, and
	/// starts it hidden.
	/// </summary>
	private static void InitHandGuide(){
	    GameObject handGuideObj = AssetManager.GetAsset("Building/n901.prefab") as GameObject;
		handGuideObj = Object.Instantiate(handGuideObj) as GameObject;
		handGuide = handGuideObj.transform;
		guideHandAnimation = handGuide.GetComponentInChildren<Animation>();
        handGuide.gameObject.SetActive(false);
	}

	#endregion

	#region Init
	
	/// <summary>
	/// Also sets uiPanel3d, which PutGuideOnBuildingSelfManage then reuses.
	/// </summary>
	private static void Init3DGuide()
	{
        GameObject uiRoot3d = GameObject.Find("3dUiRoot");
		uiPanel3d = uiRoot3d.transform.Find("3dUiPanel");
		
		GameObject tempObj = AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab") as GameObject;
		GameObject guide3DObj = Object.Instantiate(tempObj) as GameObject;
		Object.Destroy(guide3DObj.GetComponent<UIPanel>());
		Object.Destroy(guide3DObj.GetComponent<Rigidbody>());
		
		guide3D = guide3DObj.transform;
		guide3D.parent = uiPanel3d;
		guide3D.gameObject.SetActive(false);
	}

	private static void Init2DGuide()
	{
		string guid2DTransformPath = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicator";
		string guide2dName = UtilString.GetChildName(guid2DTransformPath);
		string guide2DAssetPath = string.Format("UI/Guide/{0}", guide2dName);
		guide2D = UIManager.GetOrCreateUI(UtilString.GetParentPath(guid2DTransformPath), guide2dName, guide2DAssetPath);
		sprite2d = guide2D.Find("Bg").GetComponent<UISprite>();
		// Depth 250 on the frame's panel sets its draw order among other NGUI panels.
		guide2D.GetComponent<UIPanel>().depth = 250;
		guide2D.gameObject.SetActive(false);
	}

    /// <summary>
    /// Caches both trail children's tweeners and particle systems, then stops emission. The object
    /// itself is not deactivated.
    /// </summary>
    private static void Init2DGuideParticle()
    {
        var guid2DParticleTransPath = "/UIRoot/Camera/Stretch/StretchPanel/GuideIndicatorParticle";
        var guide2DParticleName = UtilString.GetChildName(guid2DParticleTransPath);
        var guide2DParticleAssetPath = string.Format("UI/Guide/{0}", guide2DParticleName);
        guide2DParticle = UIManager.GetOrCreateUI(UtilString.GetParentPath(guid2DParticleTransPath), guide2DParticleName, guide2DParticleAssetPath);

        gt0 = guide2DParticle.Find("UI_trail 0").GetComponent<GuideTweener>();
        gt1 = guide2DParticle.Find("UI_trail 1").GetComponent<GuideTweener>();

        ps0 = guide2DParticle.Find("UI_trail 0").GetComponent<ParticleSystem>();
        ps1 = guide2DParticle.Find("UI_trail 1").GetComponent<ParticleSystem>();
        Hide2DParticle();
    }

	#endregion

	#region Hide

	/// <summary>
	/// Hides every shared marker. Objects returned by the SelfManage methods and
	/// PutGuideParticleOnUi are not affected.
	/// </summary>
	public static void Clear(){
		Hide2D();
		Hide2DParticle();
		Hide3D();
		HideHand();
	}

	public static void Hide2D()
	{
		if (guide2D)
		{
			guide2D.gameObject.SetActive(false);
			// Moving the frame back under StretchPanel means it no longer follows, or is destroyed
			// with, the element it was attached to.
			guide2D.transform.parent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel");
		}
	}	

    public static void Hide2DParticle()
    {
        // The null checks let this run before Init2DGuideParticle. It only stops emission and
        // leaves the object active and parented.
        if (guide2DParticle != null && ps0 != null && ps1 != null)
        {
            ps0.Stop();
            ps1.Stop();
            ps0.enableEmission = false;
            ps1.enableEmission = false;
        }
    }

	public static void Hide3D(){
	    if (guide3D)
            guide3D.gameObject.SetActive(false);
	}

	public static void HideHand(){
        if (handGuide)
            handGuide.gameObject.SetActive(false);
	}

	#endregion

}
