using UnityEngine;


/// <summary>
/// Static helper that samples map image colours per cell and turns them into tile types.
/// </summary>
public static class MapReader {
	
	/// <summary>
	/// Ce script permet d'obtenir la position en 2D pour rentrer dans automatiquement les objets du jeux sur une carte 
	/// </summary>	

	static Sprite textureBase;
	static Vector2 GridSize;
	static float spaceX,spaceY;
	static Color32 Road = new Color32(92,92,92,255);
	static Color32 Sidewalk = new Color32(127,127,127,255);
	static Color32 CrossLine = new Color32(255,255,255,255);
	static Color32 Stop = new Color32(255,0,0,255);
	public static void SetSize(Sprite _textureBase,Vector2 _GridSize)
	{
		GridSize = _GridSize;
		textureBase = _textureBase;

		// Must be called before GetPixelColor; it sets the image and the per-cell pixel step.
		spaceX = textureBase.texture.width / GridSize.x;
		spaceY = textureBase.texture.height / GridSize.y;
	}

	public static Color32 GetPixelColor(int x,int y)
	{
		// Same mirrored-X sampling at the cell's centre as the grid builder, so both read the same
		// pixels.
		Color pixel = textureBase.texture.GetPixel((int)(((int)GridSize.x-x-1) * spaceX + spaceX / 2), (int)(y* spaceY + spaceY / 2));
		Color32 transformed = new Color32((byte)(pixel.r * 255), (byte)(pixel.g * 255), (byte)(pixel.b * 255),255);
		return transformed;
	}

	public static void ApplyToGrid(GameObject Grid,Color32 color)
	{
		//Color Tileset
		if(ApproxColor(color,Road))
			Grid.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Road;

		else if(ApproxColor(color,Sidewalk))
			Grid.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.SideWalk;
		else if(ApproxColor(color,CrossLine))
			Grid.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.CrossLine;
		else if(ApproxColor(color,Stop))
		{
			
			// A stop is a road cell that also carries the isAStop flag.
			Grid.GetComponent<GridInfo>().TileSet = GridInfo.EnumTileset.Road;
			Grid.GetComponent<GridInfo>().isAStop = true;
		}
	}


	/// <summary>
	/// True only when all three RGB channels differ by less than 10; alpha is ignored.
	/// </summary>
	public static bool ApproxColor(Color32 color1, Color32 color2)
	{
		int Succes = 0;
		if(Mathf.Abs (color1.r-color2.r) < 10) 
			Succes += 1;

		if(Mathf.Abs (color1.g-color2.g) < 10) 
			Succes += 1;

		if(Mathf.Abs (color1.b-color2.b) < 10) 
			Succes += 1;
		
		if(Succes == 3)
			return true;
		else
			return false;
	} 

}
