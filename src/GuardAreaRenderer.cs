/*
 * Draws the guard area as a black-and-white mask texture on one flat quad. Awake builds the quad,
 * assigns the material and sizes the texture; Show and Hide refill the texture with black, and
 * Show then paints each area cell white at pixel (x, y). The texture and fill array are created
 * lazily, so Clear can drop both and the next Show or Hide rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class GuardAreaRenderer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until then, and the last instance to wake replaces it.
    /// </summary>
    private static GuardAreaRenderer _instance;
    public static GuardAreaRenderer Instance
    {
        get { return _instance; }
    }

    public Material GuardMaterial;
    public Color GridColor;

    private Texture2D _guardTexture;
    private Color[] _fillColorArr;
    private int _textureSize = 64;

    private void Awake()
    {
        _instance = this;

		Mesh mesh = GetComponent<MeshFilter>().sharedMesh;

        int b = 25;

		mesh.Clear();
		mesh.vertices = new Vector3[] { new Vector3(-b, 0, -b), new Vector3(b, 0, -b), new Vector3(b, 0, b), new Vector3(-b, 0, b) };

		mesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };

		// Two triangles, wound clockwise when seen from above so the quad faces up, like its
		// normals.
		mesh.triangles = new int[] { 0, 3, 2, 2, 1, 0 };

		mesh.normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };

		renderer.material = GuardMaterial;

        // Must run before the first Show, which Start triggers, because the texture and the fill
        // array are both sized from it.
        _textureSize = GetTexSize();
        
    }

    private void Start()
    {
        Show(null);
    }

    public void Show(Dictionary<int, Int2> area)
    {
        EnsureGuardTex();

        EnsureFillColor();

        // Wiping everything to black first clears cells painted by the previous call.
        _guardTexture.SetPixels(0, 0, _textureSize, _textureSize, _fillColorArr);
        
        if (area == null)
        {
            _guardTexture.Apply();
            return;
        }

        foreach(Int2 normalizeCoor in area.Values)
        {
            _guardTexture.SetPixel(normalizeCoor.x, normalizeCoor.y, Color.white);
        }

        _guardTexture.Apply();
    }

    public void Hide()
    {
        EnsureGuardTex();

        EnsureFillColor();

        _guardTexture.SetPixels(0, 0, _textureSize, _textureSize, _fillColorArr);

        _guardTexture.Apply();
    }

    public void Clear()
    {
        if (_guardTexture)
        {
            Destroy(_guardTexture);
            _guardTexture = null;

            Resources.UnloadUnusedAssets();
        }


        _fillColorArr = null;
    }
    
    /// <summary>
    /// Gives the smallest power of two not below Map.Size: 50 doubles 1, 2, 4, ..., 32, 64 and
    /// returns 64.
    /// </summary>
    private int GetTexSize()
    {
        int size = 1;
        while (size < Map.Size)
        {
            size = size * 2;
        }
        return size;
    }

    private void EnsureGuardTex()
    {
        if (_guardTexture)
            return;

        _guardTexture = new Texture2D(_textureSize, _textureSize);
        _guardTexture.filterMode = FilterMode.Point;
        
        Material mat = renderer.sharedMaterial;
        mat.SetTexture("_MaskTex", _guardTexture);
        mat.SetFloat("_TexSize", _textureSize);
        mat.SetFloat("_MapSize", Map.Size);
        mat.SetColor("_GridColor", GridColor);
    }

    private void EnsureFillColor()
    {
        if (_fillColorArr != null && _fillColorArr.Length > 0)
            return;

        int length = _textureSize * _textureSize;
        _fillColorArr = new Color[length];
        for (int i = 0; i < length; i++)
        {
            _fillColorArr[i] = Color.black;
        }
    }
}
