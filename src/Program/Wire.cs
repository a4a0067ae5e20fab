/*
 * A ten-point rope fired from a hand point. Its tip flies toward the mouse, pins where it hits a
 * collider and drags the hand, then reels back in. fired, hit and size form a state machine
 * advanced by update: fire starts a shot, and hitTest turns a flight into a pinned hold. hand is
 * the owner's live Vec, which update both follows and pulls.
 */
using System.Collections;

using UnityEngine;

public class Wire : Line
{
	private Vec hand;
	private float size;
	private float xtarget;
	private float ytarget;
	private int hit;
	private int fired;
	private float maxsize;

	public void init(Vec nhand, Color color)
	{
		this.color = color;
		pts = new ArrayList();

		// The points start one unit apart, so every rest length is 1 and size directly sets the
		// segment length.
		int i = 0;
		for(i = 0; i < 10; i++) {
			pts.Add(new Vec(0, i));
		}

		for(i = 0; i < pts.Count - 1; i++) {
			(pts[i] as Vec).addLink(pts[i + 1] as Vec);
		}

		hand = nhand;
		size = 0.1f;
		xtarget = 0;
		ytarget = 0;
		hit = 0;
		fired = 0;
		maxsize = 0.1f;
	}

	public Vec handpos()
	{
		return pts[0] as Vec;
	}

	public Vec top()
	{
		return pts[pts.Count - 1] as Vec;
	}

	public void fire()
	{
		// A shot in progress ignores further fire calls.
		if(fired>0) return;
		float vx = Human.xmouse - (pts[pts.Count - 1] as Vec).x;
		float vy = Human.ymouse - (pts[pts.Count - 1] as Vec).y;
		float dist = Mathf.Sqrt(vx*vx + vy*vy);
		vx = vx / dist;
		vy = vy / dist;
		// The tip travels 18 units per update: a mouse offset of (30,40) gives the unit vector
		// (0.6,0.8) and a step of (10.8,14.4).
		xtarget = vx * 18;
		ytarget = vy * 18;
		size = 1;
		fired = 15;
		hit = 0;
	}

	public void update()
	{
		// Keeps rest lengths positive.
		if(size<=0) size = 0.0001f;

		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).update(0.9f);
		}

		// The tip is saved and restored around the relaxation, so only the state logic below moves
		// it.
		float tx = (pts[pts.Count - 1] as Vec).x;
		float ty = (pts[pts.Count - 1] as Vec).y;
		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).adjustLinks2(size);
		}
		(pts[pts.Count - 1] as Vec).x = tx;
		(pts[pts.Count - 1] as Vec).y = ty;
		
		bool able_adjust = true;
		if(fired > 0) {
			// update flow
			fired--;
			
			// While pinned, the tip is held at the hit point, the rope shortens to half its length
			// at impact, and the hand is dragged onto pts[0]. After the 30 updates of hit, fired
			// drops to 0 and the rope retracts.
			if(hit>0) {
				// Penetration!!
				(pts[pts.Count - 1] as Vec).x = xtarget;
				(pts[pts.Count - 1] as Vec).y = ytarget;
				
				size = maxsize * 0.5f;
				hit--;
				if(hit == 0) {
					fired = 0;
				}
				
				hand.adjustUnit(pts[0] as Vec, 0.1f);
				hand.x = (pts[0] as Vec).x;
				hand.y = (pts[0] as Vec).y;
				able_adjust = false;
			} else {
				// In flight the rope lengthens by 1 per update up to 10, and the tip moves by the
				// step with px set to x, so it carries no velocity of its own.
				size = size + 1;
				if(size > 10) size = 10f;
				(pts[pts.Count - 1] as Vec).x = (pts[pts.Count - 1] as Vec).x + xtarget;
				(pts[pts.Count - 1] as Vec).y = (pts[pts.Count - 1] as Vec).y + ytarget;
				(pts[pts.Count - 1] as Vec).px = (pts[pts.Count - 1] as Vec).x;
				(pts[pts.Count - 1] as Vec).py = (pts[pts.Count - 1] as Vec).y;
			}
		} else {
			// update tail
			
			size = 0.01f;
			(pts[pts.Count - 1] as Vec).x = (pts[pts.Count - 1] as Vec).x * 0.95f + (pts[0] as Vec).x * 0.05f;
			(pts[pts.Count - 1] as Vec).y = (pts[pts.Count - 1] as Vec).y * 0.95f + (pts[0] as Vec).y * 0.05f;
		}

		// Outside a hold, pts[0] snaps to the hand. When idle, the branch above shrinks segments
		// to 0.01 and pulls the tip 5% of the way to pts[0] each update.
		if(able_adjust) {
			(pts[0] as Vec).x = hand.x;
			(pts[0] as Vec).y = hand.y;
		}

		// A soft link with rest length 0.1 between the hand and pts[0], with the hand taking 51%
		// of the correction.
		hand.adjustUnitRate(handpos(), 0.1f, 0.51f);
	}

	public void draw()
	{
		RenderLines();
	}
	
	public void hitTest(GameObject field, ArrayList fields)
	{
		if(hit > 0) return;
		if(fired == 0) return;
		// fire sets fired to 15, so a value above 14 means the shot has not yet had its first
		// update.
		if(fired>14) return;
		
		int last = pts.Count - 1;
		if(HitTestObject(new Vector3((pts[last] as Vec).x, (pts[last] as Vec).y, 0), field, fields)) {
			hit = 30;
			// fired 999 keeps the flight branch active while hit counts down from 30. xtarget and
			// ytarget now hold the anchor point instead of a step, and maxsize records the length
			// at impact.
			fired = 999;
			xtarget = (pts[last] as Vec).x;
			ytarget = (pts[last] as Vec).y;
			maxsize = size;
		}
	}

	public void trans(Vec v)
	{
		// Shifting px and py with x and y moves the rope without adding velocity.
		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).x = (pts[a] as Vec).x + v.x;
			(pts[a] as Vec).y = (pts[a] as Vec).y + v.y;
			(pts[a] as Vec).px = (pts[a] as Vec).px + v.x;
			(pts[a] as Vec).py = (pts[a] as Vec).py + v.y;
		}
	}

	public void addForce(Vec v)
	{
		// Moving only x and y adds v as velocity at the next update.
		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).x = (pts[a] as Vec).x + v.x;
			(pts[a] as Vec).y = (pts[a] as Vec).y + v.y;
		}
	}

	public void Dispose()
	{
		pts = new ArrayList();
		
		base.Dispose();
		Object.Destroy(gameObject);
	}
}
