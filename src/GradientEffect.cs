/*
 * Tints a UI graphic's mesh with a vertical gradient: it finds the lowest and highest vertex y,
 * then sets each vertex's color between bottomColor at the bottom and topColor at the top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class GradientEffect : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;


    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        // The stream is a triangle list that can repeat vertices, and it is read only to find the
        // y bounds.
        vh.GetUIVertexStream(vertexList);
        float first = vertexList[0].position.y;
        float second = vertexList[0].position.y;
        for (int i = 1; i < vertexList.Count; i++)
        {
            float da = vertexList[i].position.y;
            if (da > second)
            {
                second = da;
            }
            else if (da < first)
            {
                first = da;
            }
        }
        float num = second - first;
        UIVertex vertex = new UIVertex();
        for (int j = 0; j < vh.currentVertCount; j++)
        {
            vh.PopulateUIVertex(ref vertex, j);
            // For y bounds of -50 and 50, a vertex at y 0 gets t = 50 / 100 = 0.5, the midpoint
            // color.
            vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - first) / num);
            vh.SetUIVertex(vertex, j);
        }
    }
}
