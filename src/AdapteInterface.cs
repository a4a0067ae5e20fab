/*
 * Base for sprites whose layout gets adapted: subclasses override Adaptation, and the MoveBy and
 * MoveLocalBy helpers shift a transform vertically by byNum in world or local space.
 */
using UnityEngine;

//************************* 
//@ class: AdapteInterface
//@ function：界面适配
//*************************

public class AdapteInterface : Sprite {
	[HideInInspector]
	public bool Adapted = false;
	
	public AdapteInterface () {
	}
	// 界面适配
	public virtual void Adaptation () {
	}
	
	
	public void MoveBy(Transform  Obj ,float byNum)
	{
		Obj.position=new Vector3(Obj.position.x, Obj.position.y+byNum, Obj.position.z);		
	}
	
	public void MoveLocalBy(Transform  Obj ,float byNum)
	{
		Obj.localPosition=new Vector3(Obj.localPosition.x, Obj.localPosition.y+ byNum, Obj.localPosition.z);		
	}

	public void Dispose () {
		base.Dispose();
	}
}
