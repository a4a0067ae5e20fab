/*
 * Base for Human, Wire and body. It holds a list of Vec points, which GetPoint converts through
 * CoordinateSystem and divides by 100, and renders them as a polyline with Unity's immediate-mode
 * GL, either as plain lines or as quads of a chosen width. HitTestObject checks whether a point
 * lies on given colliders.
 */
using System.Collections;

using UnityEngine;

public class Line : Sprite
{
	[HideInInspector] public ArrayList pts = new ArrayList();
	[HideInInspector] public Color color = Color.black;

	protected float lineWidth = 4f;
	private float nearClip = 0f;

	public void RenderLines()
	{
		int pointsLength = pts.Count;
		
		if(pointsLength > 1) {
			// The half-width shrinks as the screen widens: lineWidth 4 on an 800-pixel-wide screen
			// gives 4 * 2.5 / 800 = 0.0125 on each side.
			float lineWidthNumeric = 1f / Screen.width * lineWidth * 2.5f;
			
			// A width of exactly 1 draws GL.LINES and ignores the computed width.
			if(lineWidth == 1f) {
				GL.Begin(GL.LINES);
				for(int i = 0; i < pointsLength - 1; ++i) {
					GL.Color(color);
					GL.Vertex(GetPoint(i));
					GL.Vertex(GetPoint(i + 1));
				}
				GL.End();
			}
			else {
				GL.Begin(GL.QUADS);
				for(int i = 0; i < pointsLength - 1; ++i) {
					GL.Color(color);

					// (p1.y - p0.y, p0.x - p1.x, 0) is perpendicular to the segment; scaled to the
					// half-width, it offsets both ends to form the quad.
					Vector3 corner = (new Vector3(GetPoint(i + 1).y, GetPoint(i).x, nearClip) - new Vector3(GetPoint(i).y, GetPoint(i + 1).x, nearClip)).normalized * lineWidthNumeric;
					
					Vector3 point = new Vector3(GetPoint(i).x, GetPoint(i).y, nearClip);
					Vector3 nextPoint = new Vector3(GetPoint(i + 1).x, GetPoint(i + 1).y, nearClip);

					GL.Vertex(point - corner);
					GL.Vertex(point + corner);
					GL.Vertex(nextPoint + corner);
					GL.Vertex(nextPoint - corner);
				}
				GL.End();
			}
		}
	}
	
	public Vector3 GetPoint(int index)
	{
		// A nearClip of 0 means it has not been read yet; it is cached once, just past the
		// camera's near plane.
		if(nearClip == 0f)
		{
			nearClip = Camera.mainCamera.nearClipPlane + 0.00001f;
		}
		
		Vec vec = this.pts[index] as Vec;
		return new Vector3(CoordinateSystem.FlashXToUnityX(vec.x) / 100f, CoordinateSystem.FlashYToUnityY(vec.y) / 100f, nearClip);
	}
	
	public Vector3 GetUnityPos(Vector3 pos)
	{
		return new Vector3(){x = CoordinateSystem.FlashXToUnityX(pos.x) / 100f, y = CoordinateSystem.FlashYToUnityY(pos.y) / 100f};
	}
	
	public bool HitTestObject(Vector3 pos, GameObject Target, ArrayList Targets)
	{
		Vector3 newpos = GetUnityPos(pos);
		// A raycast with zero direction returns the collider at the point itself; a hit counts
		// only if it is Target or one of the GameObjects in Targets.
		RaycastHit2D ray = Physics2D.Raycast(newpos, Vector2.zero);
		
		if(ray.collider != null)
		{
			GameObject go = ray.collider.gameObject;
			
			if(go != null)
			{
				if(Target != null)
				{
					if(go == Target) 
					{
						return true;
					}
				}
				
				if(Targets != null)
				{
					for(int i = 0; i < Targets.Count; i++)
					{
						if((Targets[i] as GameObject) == go) 
						{
							return true;
						}
					}
				}
			}
		}

		return false;
	}
}
