/*
 * Draws a translucent green selection box in screen pixels after the camera renders, and keeps it
 * up only briefly after each Show call. The instance set in Awake runs the timing coroutine. The
 * rectangle, the visibility flag and the material are static, so Show and Hide work without a
 * reference to the instance.
 */
using System.Collections;
using UnityEngine;

public class ArmySelectionDraw : MonoBehaviour
{
    static Rect frameRect = new Rect(100, 100, 100, 100);
    static Material frameMat = null;
    static bool showFlag = false;
    static ArmySelectionDraw instance;

    private void Awake()
    {
        instance = this;
    }

    void EnsureMat()
    {
        // Built once from an inline shader with alpha blending, no depth writes and no culling,
        // drawn in the overlay queue. HideAndDontSave keeps it out of the hierarchy, scene saving
        // and unloading, so OnDestroy has to release it.
        if (!frameMat)
        {
            string strFrame = "Shader \"Lines/Colored Blended\" {SubShader { Tags {\"Queue\"=\"Overlay\"}  Pass {     Blend SrcAlpha OneMinusSrcAlpha     ZWrite Off Cull Off Fog { Mode Off }     BindChannels {      Bind \"vertex\", vertex Bind \"color\", color }} } }";
            frameMat = new Material(strFrame);
            frameMat.hideFlags = HideFlags.HideAndDontSave;
            frameMat.shader.hideFlags = HideFlags.HideAndDontSave;
        } 
        
    }

    /// <summary>
    /// Unity calls this only for scripts on a camera, after that camera has rendered.
    /// </summary>
    void OnPostRender()
    {
        if (!showFlag)
        {
            return;
        }

        EnsureMat();
        GL.PushMatrix();

        frameMat.SetPass(0);
        // Pixel matrix, so frameRect is read in screen pixels with the origin at the bottom left.
        GL.LoadPixelMatrix();
        // Outline drawn as four separate line segments, each edge given by its two end points.
        GL.Begin(GL.LINES);

        GL.Color(Color.green);
        GL.Vertex3(frameRect.xMin, frameRect.yMin, 0f);
        GL.Vertex3(frameRect.xMin, frameRect.yMax, 0f);

        GL.Vertex3(frameRect.xMin, frameRect.yMax, 0f);
        GL.Vertex3(frameRect.xMax, frameRect.yMax, 0f);

        GL.Vertex3(frameRect.xMax, frameRect.yMax, 0f);
        GL.Vertex3(frameRect.xMax, frameRect.yMin, 0f);

        GL.Vertex3(frameRect.xMax, frameRect.yMin, 0f);
        GL.Vertex3(frameRect.xMin, frameRect.yMin, 0f);

        GL.End();

        //fill rect
        GL.Begin(GL.QUADS);
        // Fills the box in the same green at 10% opacity.
        GL.Color(new Color(0f, 1f, 0f, 0.1f));
        GL.Vertex3(frameRect.xMin, frameRect.yMin, 0f);
        GL.Vertex3(frameRect.xMax, frameRect.yMin, 0f);
        GL.Vertex3(frameRect.xMax, frameRect.yMax, 0f);
        GL.Vertex3(frameRect.xMin, frameRect.yMax, 0f);
        GL.End();

        GL.PopMatrix();
    }

    void OnDestroy()
    {
        if (frameMat != null)
        {
            Destroy(frameMat);
        }
        // Cleared even when the material is already gone, so the next instance builds a new one.
        frameMat = null;
    }

    /// <summary>
    /// The box stays up for 0.2 s and then hides. Each call to Show stops the earlier coroutine, so
    /// only the latest one hides the box.
    /// </summary>
    IEnumerator DealShow(Rect rc)
    {
        frameRect = rc;
        showFlag = true;
        yield return new WaitForSeconds(0.2f);
        showFlag = false;
    }

    public static void Show(Rect rc)
    {
        if (instance == null)
        {
            UtilLog.LogError("no army selection frame script");
            return;
        }
        instance.StopAllCoroutines();
        instance.StartCoroutine(instance.DealShow(rc));
    }

    public static void Hide()
    {
        // Hides the box at once; a running DealShow still ends later by setting the same flag.
        showFlag = false;
    }
}
