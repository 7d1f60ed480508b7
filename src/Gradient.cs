/*
 * Tints a UI graphic vertically in two colours. It first finds the lowest and highest vertex Y of
 * the mesh. It then colours each vertex by where its height falls between them, from bottomColor
 * at the bottom edge to topColor at the top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect 
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		if (!IsActive () || helper.currentVertCount == 0) {
			return;
		}

		
		List<UIVertex> vertices = new List<UIVertex>();
		helper.GetUIVertexStream(vertices);

		float bottomY = vertices[0].position.y;
		float topY = vertices[0].position.y;
		for (int i = 1; i < vertices.Count; i++) {
			float y = vertices [i].position.y;
			if (y > topY) {
				topY = y;
			}
			else if(y < bottomY)
			{
				bottomY = y;
			}
		}
		float height = topY - bottomY;
		UIVertex vertex = new UIVertex ();
		for (int i = 0; i < helper.currentVertCount; i++) 
		{
			helper.PopulateUIVertex (ref vertex, i);
			// The fraction is 0 at bottomY and 1 at topY. For example, with bottom 0 and top 100,
			// a vertex at y 25 gets the colour a quarter of the way from bottomColor to topColor.
			vertex.color = Color32.Lerp (bottomColor, topColor, (vertex.position.y - bottomY) / height);
			helper.SetUIVertex (vertex, i);
		}
	}
}
