/*
 * Plays a sprite-sheet animation: from elapsed time and fps it picks one cell of a uvTileX by
 * uvTileY grid, counting rows from the top, and points mat's main texture at that cell.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour {

	public int uvTileY = 4;
	public int uvTileX = 4;
	public int fps = 30;
	private int index = 0;    
	Vector2 size ;
	Vector2 offset ;
	public Material mat;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void LateUpdate () {

		index = (int)(Time.time * fps);
		index = index % ( uvTileY * uvTileX );

		size = new Vector2( 1.0f/uvTileX,1.0f/uvTileY );

		int uIndex = index % uvTileX;
		int vIndex = index / uvTileX;

		// On a 4 by 4 grid, index 5 gives column 1 and row 1, so the offset is (0.25, 0.5).
		offset = new Vector2( uIndex * size.x, 1.0f - size.y - vIndex * size.y );
		

		mat.SetTextureOffset ("_MainTex", offset);
		mat.SetTextureScale("_MainTex",size);
	
	}
}
