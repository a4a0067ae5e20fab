/*
 * Mutable 2D point holding float x and y behind plain get/set properties.
 */
using UnityEngine;

public class Point  {
	
	private float _x;
	private float _y;
	public Point(float x,float y)
	{
		_x=x;
		_y=y;
	}
	
	
	public float x{
		
		get{return _x;} 
		set{_x=value;}
	}
	
	public float y{
		
		get{return _y;} 
		set{_y=value;}
	}
	
	
	
}
