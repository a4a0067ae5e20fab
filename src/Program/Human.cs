/*
 * Simulates a stick figure as eleven Verlet points joined by fixed-length links, with a grappling
 * Wire attached to each hand point. init builds the points and links, spawns two Wire instances
 * and a Body2, and must run before any other call. Each update relaxes the links, steps both
 * wires, applies walking or falling pushes, then integrates and relaxes again. hitTest sets a
 * grounded countdown and pushes points out of colliders, and draw renders the limbs through body
 * lines. The static xmouse and ymouse are the aim point that Wire.fire reads.
 */
using System;
using System.Collections;

using UnityEngine;

public class Human : Line
{	
	public Body2 Body2_link;
	public Wire Wire_link;
	
	public static float xmouse = 0;
	public static float ymouse;

	ArrayList pts;
	float size;

	Wire left_wire;
	Wire right_wire;

	int walk_state;
	int on_the_ground;

	bool use_left;

	Body2 part10;
	body part1;
	body part2;
	body part3;
	body part4;
	body part5;
	body part6;
	body part7;

	// Use this for initialization
	void Start()
	{				
	}
	
	public void init()
	{	
		pts = new ArrayList();

		size = 4f;
	
		int a = 4;
		int b = 5;
		int e = 4;
		
		// With size 4 the points are: 0 at (0,-10) and 1 at (0,-4), forming the head segment; 2 at
		// (0,16); 3 and 4 at (-16,0) and (16,0); 5 and 6 at (-4,36) and (4,36); 7 and 8 at (-32,0)
		// and (32,0); 9 and 10 at (-4,56) and (4,56). Each addLink stores the current distance as
		// that link's rest length, so these starting positions fix the figure's proportions.
		pts.Add(new Vec(0f, 0f - size * 2.5f));
		pts.Add(new Vec(0f, 0f - size));
		pts.Add(new Vec(0f, e * size));
		pts.Add(new Vec(0f - a * size, 0f));
		pts.Add(new Vec(a * size, 0f));
		pts.Add(new Vec(0f - size, e * size + b * size));
		pts.Add(new Vec(size, e * size + b * size));
		pts.Add(new Vec(0f - a * 2 * size, 0f));
		pts.Add(new Vec(a * 2 * size, 0f));
		pts.Add(new Vec(0f - size, e * size + b * 2 * size));
		pts.Add(new Vec(size ,e * size + b * 2  * size));
		
		(pts[0] as Vec).addLink(pts[1] as Vec);
		(pts[1] as Vec).addLink(pts[2] as Vec);
		(pts[1] as Vec).addLink(pts[3] as Vec);
		(pts[1] as Vec).addLink(pts[4] as Vec);
		(pts[2] as Vec).addLink(pts[5] as Vec);
		(pts[2] as Vec).addLink(pts[6] as Vec);
		(pts[3] as Vec).addLink(pts[7] as Vec);
		(pts[4] as Vec).addLink(pts[8] as Vec);
		(pts[5] as Vec).addLink(pts[9] as Vec);
		(pts[6] as Vec).addLink(pts[10] as Vec);
		
		// left_wire follows pts[8] and right_wire follows pts[7]. Wire.init lays its points near
		// the origin, so the trans calls below shift each wire by its hand's coordinates.
		left_wire = (Wire)Instantiate(Wire_link);
		left_wire.transform.parent = this.transform;
		left_wire.init(left_hand(), Color.white);
		right_wire = (Wire)Instantiate(Wire_link);
		right_wire.transform.parent = this.transform;
		right_wire.init(right_hand(), Color.white);
		
		left_wire.trans(left_hand());
		right_wire.trans(right_hand());

		walk_state = 0;
		on_the_ground = 0;
		
		use_left = true;
	
		// part10 is drawn only by draw2, at the head point.
		part10 = (Body2)Instantiate(Body2_link);
		part10.transform.parent = this.transform;
		part10.init(0);

		part1 = new body();
		part2 = new body();
		part3 = new body();
		part4 = new body();
		part5 = new body();
		part6 = new body();
		part7 = new body();
	}
	
	public UnityEngine.Vector2 GetHumanPos()
	{
		// The head point, pts[0], serves as the figure's position.
		return new Vector2((pts[0] as Vec).x, (pts[0] as Vec).y);
	}
	
	public Vec left_hand()
	{
		return pts[8] as Vec;
	}

	public Vec right_hand()
	{
		return pts[7] as Vec;
	}

	public void trans(Vec v)
	{
		// Shifting px and py together with x and y moves the figure without adding velocity, and
		// the wires are moved the same way.
		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).x = (pts[a] as Vec).x + v.x;
			(pts[a] as Vec).y = (pts[a] as Vec).y + v.y;
			(pts[a] as Vec).px = (pts[a] as Vec).px + v.x;
			(pts[a] as Vec).py = (pts[a] as Vec).py + v.y;
		}
		
		left_wire.trans(v);
		right_wire.trans(v);
	}

	public void addForce(Vec v)
	{
		// Only x and y change, so the next Vec.update reads the shift as velocity and v acts as an
		// impulse; the wires are not moved.
		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).x = (pts[a] as Vec).x + v.x;
			(pts[a] as Vec).y = (pts[a] as Vec).y + v.y;
		}
	}

	public void adjust()
	{
		for(int a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).adjustLinks();
		}
	}
	
	public void update()
	{
		adjust();
		
		// The wires step after the relaxation, so when each wire copies its hand point it gets the
		// corrected position.
		left_wire.update();
		right_wire.update();

		bool on_ground = false;

		// on_the_ground is a countdown that hitTest resets to 10 on any contact, so the figure
		// counts as grounded for up to 10 updates after its last collision.
		if(on_the_ground > 0) {
			on_ground = true;
			on_the_ground--;
		}

		// With size 4, humansize is 40, so a factor of 0.02 moves a point 0.8 units.
		float humansize = 10f * size;
		float delay = 20f;
		
		(pts[7] as Vec).x = (pts[7] as Vec).x + (pts[7] as Vec).vx * 0.1f;
		(pts[8] as Vec).y = (pts[8] as Vec).y + (pts[8] as Vec).vy * 0.1f;
		
		if(on_ground) {
			float dir = -0.8f;
			// Two-phase stride while grounded. walk_state 0 to 19 pushes one leg and 20 to 39
			// pushes the other; at 40 it resets to 0 and the increment below makes it 1, so that
			// update moves no leg. dir is -0.8, so the x shift on the knee is +0.64 per update.
			if(walk_state < delay) {
				(pts[6]  as Vec).y = (pts[6]  as Vec).y + 0.02f * humansize;
				(pts[10] as Vec).y = (pts[10] as Vec).y + 0.05f * humansize;
				(pts[5]  as Vec).y = (pts[5]  as Vec).y - 0.015f * humansize;
				(pts[9]  as Vec).y = (pts[9]  as Vec).y - 0.01f * humansize;
				(pts[5]  as Vec).x = (pts[5]  as Vec).x - 0.02f * humansize * dir;
				(pts[1]  as Vec).y = (pts[1]  as Vec).y - 0.02f * humansize;
				(pts[2]  as Vec).y = (pts[2]  as Vec).y + 0.02f * humansize;
			} else if(walk_state < delay * 2) {
				(pts[5]  as Vec).y = (pts[5]  as Vec).y + 0.02f * humansize;
				(pts[9]  as Vec).y = (pts[9]  as Vec).y + 0.05f * humansize;
				(pts[6]  as Vec).y = (pts[6]  as Vec).y - 0.015f * humansize;
				(pts[10] as Vec).y = (pts[10] as Vec).y - 0.01f * humansize;
				(pts[6]  as Vec).x = (pts[6]  as Vec).x - 0.02f * humansize * dir;
				(pts[1]  as Vec).y = (pts[1]  as Vec).y - 0.02f * humansize;
				(pts[2]  as Vec).y = (pts[2]  as Vec).y + 0.02f * humansize;
			} else {
				walk_state = 0;
			}
			
			walk_state++;
		}

		int a;
		float vx, vy, len;

		// Grounded pushes: the head and neck move toward -y, the feet toward +y by 0.8, and the
		// elbows spread slightly.
		if(on_ground) {
			(pts[0]  as Vec).y = (pts[0]  as Vec).y - 0.01f  * humansize;
			(pts[1]  as Vec).y = (pts[1]  as Vec).y - 0.001f * humansize;
			(pts[5]  as Vec).x = (pts[5]  as Vec).x - 0.001f * humansize;
			(pts[6]  as Vec).x = (pts[6]  as Vec).x + 0.001f * humansize;
			(pts[9]  as Vec).y = (pts[9]  as Vec).y + 0.02f  * humansize;
			(pts[10] as Vec).y = (pts[10] as Vec).y + 0.02f  * humansize;
			(pts[3]  as Vec).y = (pts[3]  as Vec).y + 0.001f * humansize;
			(pts[4]  as Vec).y = (pts[4]  as Vec).y + 0.001f * humansize;
			(pts[3]  as Vec).x = (pts[3]  as Vec).x - 0.0001f * humansize;
			(pts[4]  as Vec).x = (pts[4]  as Vec).x + 0.0001f * humansize;

			(pts[7] as Vec).y = (pts[7] as Vec).y - 0.001f * humansize;
			(pts[8] as Vec).y = (pts[8] as Vec).y - 0.001f * humansize;
			
			// This is the unit vector from pts[5] to pts[6]. Grounded, the two knees and the two
			// feet are pushed apart along it by 0.04 each; the airborne branch reverses every sign
			// and pulls them together.
			vx = (pts[6] as Vec).x - (pts[5] as Vec).x;
			vy = (pts[6] as Vec).y - (pts[5] as Vec).y;
			len = Mathf.Sqrt(vx * vx + vy * vy);
			vx /= len;
			vy /= len;
			(pts[6]  as Vec).y = (pts[6]  as Vec).y + vy * 0.001f * humansize;
			(pts[6]  as Vec).x = (pts[6]  as Vec).x + vx * 0.001f * humansize;
			(pts[5]  as Vec).y = (pts[5]  as Vec).y - vy * 0.001f * humansize;
			(pts[5]  as Vec).x = (pts[5]  as Vec).x - vx * 0.001f * humansize;
			(pts[9]  as Vec).y = (pts[9]  as Vec).y - vy * 0.001f * humansize;
			(pts[9]  as Vec).x = (pts[9]  as Vec).x - vx * 0.001f * humansize;
			(pts[10] as Vec).y = (pts[10] as Vec).y + vy * 0.001f * humansize;
			(pts[10] as Vec).x = (pts[10] as Vec).x + vx * 0.001f * humansize;
		} else {
			// Airborne, every point gets +0.4 on y, which the following Vec.update turns into
			// accumulating velocity, acting as gravity. The head then has that push cancelled, and
			// the neck gets 0.04 less.
			for(a = 0; a < pts.Count; a++) {
				(pts[a] as Vec).y = (pts[a] as Vec).y + 0.01f * humansize;
			}
			(pts[0] as Vec).y = (pts[0] as Vec).y - 0.01f * humansize;
			(pts[1] as Vec).y = (pts[1] as Vec).y - 0.001f * humansize;

			vx = (pts[6] as Vec).x - (pts[5] as Vec).x;
			vy = (pts[6] as Vec).y - (pts[5] as Vec).y;
			len = Mathf.Sqrt(vx * vx + vy * vy);
			vx /= len;
			vy /= len;
			(pts[6]  as Vec).y = (pts[6]  as Vec).y - vy * 0.001f * humansize;
			(pts[6]  as Vec).x = (pts[6]  as Vec).x - vx * 0.001f * humansize;
			(pts[5]  as Vec).y = (pts[5]  as Vec).y + vy * 0.001f * humansize;
			(pts[5]  as Vec).x = (pts[5]  as Vec).x + vx * 0.001f * humansize;
			(pts[9]  as Vec).y = (pts[9]  as Vec).y + vy * 0.001f * humansize;
			(pts[9]  as Vec).x = (pts[9]  as Vec).x + vx * 0.001f * humansize;
			(pts[10] as Vec).y = (pts[10] as Vec).y - vy * 0.001f * humansize;
			(pts[10] as Vec).x = (pts[10] as Vec).x - vx * 0.001f * humansize;
		}
		// This sums the vectors from each knee to the hip, normalises them, and nudges the neck
		// 0.2 along the result, keeping the torso pointed away from the legs. With knees at
		// (-4,36) and (4,36) and the hip at (0,16), the sum is (0,-40), which normalises to
		// (0,-1).
		vx = (pts[2] as Vec).x - (pts[5] as Vec).x + (pts[2] as Vec).x - (pts[6] as Vec).x;
		vy = (pts[2] as Vec).y - (pts[5] as Vec).y + (pts[2] as Vec).y - (pts[6] as Vec).y;
		len = Mathf.Sqrt(vx * vx + vy * vy);
		vx /= len;
		vy /= len;
		(pts[1] as Vec).y = (pts[1] as Vec).y + vy * 0.005f * humansize;
		(pts[1] as Vec).x = (pts[1] as Vec).x + vx * 0.005f * humansize;

		// A Verlet step with 0.995 damping, then a second relaxation so the link lengths hold
		// again after the pushes above.
		for(a = 0; a < pts.Count; a++) {
			(pts[a] as Vec).update(0.995f);
		}
		adjust();
	}

	public void fire()
	{
		if(use_left) {
			left_wire.fire();
		} else {
			right_wire.fire();
		}
		// use_left flips on every call, even when the chosen wire ignores fire because its shot is
		// still in progress.
		use_left = !use_left;
	}
	
	public void hitTest(GameObject field, ArrayList fields)
	{
		left_wire.hitTest(field, fields);
		right_wire.hitTest(field, fields);
		
		for(int a = 0; a < pts.Count; a++) {
			int num = 0;
			// Converts the point to Unity coordinates and checks the collider under it against
			// field and fields.
			if(HitTestObject(new Vector3((pts[a] as Vec).x, (pts[a] as Vec).y, 0f), field, fields)) {
				// The first correction steps the point back by its last velocity without touching
				// px and py, so its implied velocity changes too.
				on_the_ground = 10;
				(pts[a] as Vec).x = (pts[a] as Vec).x - (pts[a] as Vec).vx;
				(pts[a] as Vec).y = (pts[a] as Vec).y - (pts[a] as Vec).vy;
				
				// While the point is still inside, it backs off a tenth of its velocity, and px
				// and py move equally so its velocity is kept.
				while(HitTestObject(new Vector3((pts[a] as Vec).x, (pts[a] as Vec).y, 0f), field, fields)) {
					float dx = (pts[a] as Vec).vx * 0.1f;
					float dy = (pts[a] as Vec).vy * 0.1f;
					
					// dx and dy are subtracted below, so subtracting the offset to pts[2] here
					// moves the point a tenth of the way toward the hip once more than five tries
					// have failed.
					if(num > 5) {
						dx  -= ((pts[2] as Vec).x - (pts[a] as Vec).x) * 0.1f;
						dy  -= ((pts[2] as Vec).y - (pts[a] as Vec).y) * 0.1f;
					}

					(pts[a] as Vec).x = (pts[a] as Vec).x - dx;
					(pts[a] as Vec).y = (pts[a] as Vec).y - dy;
					(pts[a] as Vec).px = (pts[a] as Vec).px - dx;
					(pts[a] as Vec).py = (pts[a] as Vec).py - dy;
					
					num++;
					// num reaches 11 on the eleventh pass, so the loop runs at most 11 times and a
					// deeply embedded point can stay inside.
					if(num > 10) break;
				}
			}
		}
	}
	
	public void draw2()
	{
		part10.draw((pts[0] as Vec).x, (pts[0] as Vec).y);
	}

	public void draw()
	{
		// Nothing is drawn once Dispose has cleared ScreenAdaptation.CanDraw.
		if(!ScreenAdaptation.CanDraw)
		{
			return;
		}

		// Each limb gets fresh Vec copies, so the body objects never hold the live simulation
		// points. The widths are 8 for the head, 16 for the torso and 8 for each arm and leg.
		ArrayList head = new ArrayList();
		head.Add(new Vec((pts[0] as Vec).x, (pts[0] as Vec).y));
		head.Add(new Vec((pts[1] as Vec).x, (pts[1] as Vec).y));
		part1.reset(head, size + 4f);
		part1.draw();
		
		ArrayList bodyAction = new ArrayList();
		bodyAction.Add(new Vec((pts[1] as Vec).x, (pts[1] as Vec).y));
		bodyAction.Add(new Vec((pts[2] as Vec).x, (pts[2] as Vec).y));
		part3.reset(bodyAction, size * 4f);
		part3.draw();

		ArrayList arm = new ArrayList();
		arm.Add(new Vec((pts[1] as Vec).x, (pts[1] as Vec).y));
		arm.Add(new Vec((pts[3] as Vec).x, (pts[3] as Vec).y));
		arm.Add(new Vec((pts[7] as Vec).x, (pts[7] as Vec).y));
		part4.reset(arm, size * 2f);
		part4.draw();
		
		ArrayList arm2 = new ArrayList();
		arm2.Add(new Vec((pts[1] as Vec).x, (pts[1] as Vec).y));
		arm2.Add(new Vec((pts[4] as Vec).x, (pts[4] as Vec).y));
		arm2.Add(new Vec((pts[8] as Vec).x, (pts[8] as Vec).y));
		part5.reset(arm2, size * 2f);	
		part5.draw();
		
		ArrayList leg = new ArrayList();
		leg.Add(new Vec((pts[2] as Vec).x, (pts[2] as Vec).y));
		leg.Add(new Vec((pts[5] as Vec).x, (pts[5] as Vec).y));
		leg.Add(new Vec((pts[9] as Vec).x, (pts[9] as Vec).y));
		part6.reset(leg, size * 2f);
		part6.draw();
		
		ArrayList leg2 = new ArrayList();
		leg2.Add(new Vec((pts[2] as Vec).x, (pts[2] as Vec).y));
		leg2.Add(new Vec((pts[6] as Vec).x, (pts[6] as Vec).y));
		leg2.Add(new Vec((pts[10] as Vec).x, (pts[10] as Vec).y));
		part7.reset(leg2, size * 2f);	
		part7.draw();

		left_wire.draw();
		right_wire.draw();
	}
	
	public void Dispose()
	{
		part10.Dispose();
		// Clearing the static CanDraw flag makes draw return early from then on.
		ScreenAdaptation.CanDraw = false;
		left_wire.Dispose();
		right_wire.Dispose();
		part1.Dispose();
		part2.Dispose();
		part3.Dispose();
		part4.Dispose();
		part5.Dispose();
		part6.Dispose();
		part7.Dispose();
		pts = new ArrayList();
		
		base.Dispose();
		UnityEngine.Object.Destroy(gameObject);
	}
}
