using System.Collections.Generic;
using UnityEngine;

public class ModelMeshEditor : MonoBehaviour
{
    Mesh mesh;
    Vector3[] vertices;
    // The indices of every vertex that shares one position, by the pointid of that position.
    Dictionary<string, List<int>> pointVertices = new Dictionary<string, List<int>>();

    /// <summary>
    /// Gives each distinct vertex position one child MeshEditorPoint. A point pushed by the
    /// destroyer moves every vertex at its position on the next change.
    /// </summary>
    public void begin()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        for (int i = 0; i < vertices.Length; i++)
        {
            string pid = vertices[i].x + "," + vertices[i].y + "," + vertices[i].z;
            if (!pointVertices.ContainsKey(pid))
            {
                pointVertices.Add(pid, new List<int>());
                GameObject point = new GameObject("point");
                point.transform.SetParent(transform);
                point.transform.localPosition = vertices[i];
                BoxCollider box = point.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = new Vector3(0.05f, 0.05f, 0.05f);
                MeshEditorPoint mep = point.AddComponent<MeshEditorPoint>();
                mep.pointid = pid;
                mep.onMove = pointMove;
            }
            pointVertices[pid].Add(i);
        }
    }

    void pointMove(string pid, Vector3 pos)
    {
        foreach (int i in pointVertices[pid])
        {
            vertices[i] = pos;
        }
    }

    public void change()
    {
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
}
