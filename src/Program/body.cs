/*
 * Line whose point list and width are replaced before each draw.
 */
using System.Collections;
using UnityEngine;

public class body : Line
{		
	public void reset(ArrayList Points, float Width)
	{
		pts = Points;
		lineWidth = Width;
	}
	
	public void draw()
	{
		RenderLines();
	}
	
	public void Dispose()
	{
		pts = new ArrayList();
	}
}
