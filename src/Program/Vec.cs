/*
 * A point for Verlet integration: velocity is the current position minus the previous one. Links
 * store rest lengths to other points, and the adjust methods restore them by moving both ends. A
 * link is enforced only by the point that called addLink.
 */
using System.Collections;
using UnityEngine;

public class Vec
{
	public float x = 0;
	public float y = 0;
	public float px = 0;
	public float py = 0;
	public float vx = 0;
	public float vy = 0;
	ArrayList links;
	ArrayList distances;
	
	public Vec(float xx, float yy)
	{
		x = xx;
		y = yy;
		px = xx;
		py = yy;
		vx = 0;
		vy = 0;
		links = new ArrayList();
		distances = new ArrayList();
	}

	public void addLink(Vec other)
	{
		// Random.Range with ints excludes 10, so each link is appended or prepended with even
		// odds. links and distances always use the same index, and their order sets which
		// constraint adjustLinks relaxes first.
		if(Random.Range(0,10) < 5) {
			links.Add(other);
			distances.Add(distance(other));
		} else {
			links.Insert(0, other);
			distances.Insert(0, distance(other));
		}
	}

	public void clearLinks()
	{
		links = new ArrayList();
		distances = new ArrayList();
	}

	public float distance(Vec other)
	{
		float dx = x - other.x;
		float dy = y - other.y;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}
	
	public void update(float a)
	{
		// Example: x 10, px 8 and a 0.9 give vx 1.8, a new x of 11.8 and px 10.
		vx = x - px;
		vy = y - py;
		px = x;
		py = y;
		vx = vx * a;
		vy = vy * a;
		x = x + vx;
		y = y + vy;
	}

	public void adjustUnit(Vec other, float distance)
	{
		float dx = other.x - x;
		float dy = other.y - y;
		float len = Mathf.Sqrt(dx * dx + dy * dy);
		float difference = (distance - len);
		if(len == 0) return;
		
		// Each end takes half the error: two points 10 apart with rest length 6 give a difference
		// of -4, so each moves 2 toward the other.
		dx = dx / len * (difference * 0.5f);
		dy = dy / len * (difference * 0.5f);
		x = x - dx;
		y = y - dy;
		other.x = other.x + dx;
		other.y = other.y + dy;
	}

	public void adjustUnitRate(Vec other, float distance, float al)
	{
		float dx = other.x - x;
		float dy = other.y - y;
		float len = Mathf.Sqrt(dx * dx + dy * dy);
		float difference = (distance - len);
		if(len == 0) return;
		
		// This point takes share al of the correction and other takes 1 - al.
		dx = dx / len;
		dy = dy / len;
		x  = x  - dx * (difference * al);
		y  = y  - dy * (difference * al);
		other.x = other.x + dx * (difference * (1-al));
		other.y = other.y + dy * (difference * (1-al));
	}

	public void adjustLinks()
	{
		for(int i = 0; i < links.Count; i++) {
			adjustUnit(links[i] as Vec, (float)distances[i]);
		}
	}

	public void adjustLinks2(float scale)
	{
		for(int i = 0; i < links.Count; i++) {
			// scale multiplies every rest length, which Wire uses to lengthen or shorten its rope.
			adjustUnit(links[i] as Vec, (float)distances[i] * scale);
		}
	}
}
