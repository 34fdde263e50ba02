/*
 * Replaces the UVs of this object's mesh so each group of four vertices maps onto one of six cells
 * of a texture split into thirds. The mesh needs at least 24 vertices, or the writes up to index
 * 23 throw.
 */
using UnityEngine;

public class Texturetest : MonoBehaviour
{
	void Start()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// Any vertices past index 23 keep the zeroed UV (0,0).
		Vector2[] uv = new Vector2[mesh.vertices.Length];

		// Indices 0-3, 4-5 with 8-9, and 6-7 with 10-11 take the lower row (v 0 to 0.333) in the
		// left, middle and right columns. Indices 12-15, 16-19 and 20-23 take the middle row (v
		// 0.334 to 0.666) in the same column order.
		uv[0 + 0] = new Vector2(0.0f, 0.0f);
		uv[1 + 0] = new Vector2(0.333f, 0.0f);
		uv[2 + 0] = new Vector2(0.0f, 0.333f);
		uv[3 + 0] = new Vector2(0.333f, 0.333f);

		uv[0 + 4] = new Vector2(0.334f, 0.333f);
		uv[1 + 4] = new Vector2(0.666f, 0.333f);
		uv[8] = new Vector2(0.334f, 0.0f);
		uv[9] = new Vector2(0.666f, 0.0f);

		uv[6] = new Vector2(1.0f, 0.0f);
		uv[7] = new Vector2(0.667f, 0.0f);
		uv[10] = new Vector2(1.0f, 0.333f);
		uv[11] = new Vector2(0.667f, 0.333f);

		uv[12] = new Vector2(0.0f, 0.334f);
		uv[13] = new Vector2(0.0f, 0.666f);
		uv[14] = new Vector2(0.333f, 0.666f);
		uv[15] = new Vector2(0.333f, 0.334f);

		uv[0 + 16] = new Vector2(0.334f, 0.334f);
		uv[1 + 16] = new Vector2(0.334f, 0.666f);
		uv[2 + 16] = new Vector2(0.666f, 0.666f);
		uv[3 + 16] = new Vector2(0.666f, 0.334f);

		uv[20] = new Vector2(0.667f, 0.334f);
		uv[21] = new Vector2(0.667f, 0.666f);
		uv[22] = new Vector2(1.0f, 0.666f);
		uv[23] = new Vector2(1.0f, 0.334f);

		mesh.uv = uv;
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
