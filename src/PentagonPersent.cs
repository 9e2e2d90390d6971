/*
 * Draws a filled pentagon for a stat radar chart, with each of its five corners scaled by its own
 * ratio. Awake adds the mesh components. SetPersent reads the rest positions once and then
 * rebuilds the mesh on every call.
 */
using UnityEngine;

public class PentagonPersent : MonoBehaviour
{
  public Material wbx;

  public const int SIZE = 5;
  Vector3[] vertexList = null;

  void Awake()
  {
    gameObject.AddComponent<MeshFilter>();
    gameObject.AddComponent<MeshRenderer>();
  }


  /// <summary>
  /// 0:攻击范围 1:防御 2:生命 3:移速 4:辅助
  /// </summary>
  /// <param name="persentList"></param>
  public void SetPersent(float[] persentList)
  {
    // On the first call this caches the local positions of the children Vertex1 to Vertex5, which
    // must exist. persentList needs at least SIZE entries.
    if (vertexList == null)
    {
      vertexList = new Vector3[SIZE];
      for (int i = 0; i < SIZE; i++)
      {
        Transform t = transform.Find("Vertex" + (i + 1));
        vertexList[i] = t.localPosition;
      }
    }

    Vector3[] nowVertexList = new Vector3[SIZE];
    for (int i = 0; i < SIZE; i++)
    {
      // Each corner is scaled about the object's local origin: a corner at (0,100,0) with ratio
      // 0.5 lands at (0,50,0).
      nowVertexList[i] = vertexList[i] * persentList[i];
    }
    Vector3 normal = new Vector3(0, 0, -1);
    Vector3[] normals = new Vector3[] { normal, normal, normal, normal, normal };
    // Three triangles fan out from corner 0 to cover the pentagon.
    int[] triangles = new[] { 0, 1, 2, 0, 2, 3, 0, 3, 4 };

    Mesh mesh = GetComponent<MeshFilter>().mesh;
    mesh.Clear();
    mesh.vertices = nowVertexList;
    mesh.triangles = triangles;
    mesh.normals = normals;

    renderer.material = wbx;
  }
}
