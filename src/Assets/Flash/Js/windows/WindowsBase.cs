/*
 * Base for animated windows. `init` takes an `Id` from a static pool of 0–19, records it in the
 * static `WinsPool`, shifts the window via `MoveBy`, then plays an iTween entry chosen by
 * `IOType`. `Hide` plays the matching exit and calls `WindowsOut` with a type string. `Dispose`
 * returns the `Id` and unregisters it. The pools are static, so every open window shares them.
 */
using UnityEngine;
using System.Collections;

public class WindowsBase : AdapteInterface
{
	[HideInInspector]
	public PageInterface Game;
	[HideInInspector]
	public int Id = 0;
	[HideInInspector]
	public int IOType = 1; //1==in || 2==leftright || 3==top || 4==buttom

	/// <summary>
	/// Free `Id` slots. `init` removes a random one and `Dispose` puts it back; an `Id` preset to
	/// 20 or more bypasses this pool but still enters `WinsPool`.
	/// </summary>
	public static ArrayList Ids = new ArrayList { 0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19 };
	public static ArrayList WinsPool = new ArrayList();
	public static int GetWinNum() {
		return WinsPool.Count;
	}
	/// <summary>
	/// `ArrayList.Contains` compares boxed ints by value, so this matches on the `Id` number.
	/// </summary>
	public static bool Contain(int w_id) {
		if (WinsPool.Contains (w_id)) {
			return true;
		}
		return false;
	}
	public void init()
	{
		if (Id < 20) {
			// The integer `Random.Range` excludes its maximum, so the index stays within `Ids`
			// while the list is not empty.
			int index = Random.Range(0,Ids.Count);
			Id = (int)Ids[index];
			Ids.RemoveAt(index);	
		}
	
		WinsPool.Add (Id);
		// `IOType` 3 is shifted by twice the clip height; every other type is shifted once.
		if (IOType == 3){
			MoveBy(this.transform, 2 * ScreenAdaptation.clip_height); 
		}else{
			MoveBy(this.transform, ScreenAdaptation.clip_height); 
		}

		if (IOType == 1)
		{
			// `ScaleFrom` starts at zero scale and grows back to the current scale; the `MoveFrom`
			// calls start offset and slide back. Each calls `WindowsIn` on this `gameObject` when
			// done.
			iTween.ScaleFrom(gameObject,iTween.Hash("scale",new Vector3(0,0,0),"easeType","easeOutBack","time",0.4,"oncompletetarget",gameObject,"oncomplete","WindowsIn"));
   		}
		else if (IOType == 2)
		{
		    iTween.MoveFrom(gameObject,iTween.Hash("x",GameConfig.Game_Width,"easeType","easeOutBack","time",0.5,"oncomplete","WindowsIn","oncompletetarget",gameObject));
		}else if(IOType == 3)
		{
			iTween.MoveFrom(gameObject,iTween.Hash("y",-GameConfig.Game_Height,"time",0.5,"oncomplete","WindowsIn","oncompletetarget",gameObject));
		}else if (IOType == 4)
		{
			iTween.MoveFrom(gameObject,iTween.Hash("y",GameConfig.Game_Height,"time",0.5,"oncomplete","WindowsIn","oncompletetarget",gameObject));
		}
	}
	
	protected void WindowsIn(){}
	
	public void Hide(string Type)
	{
		// `null` becomes an empty string, so the completion parameter is always a string.
		if (Type == null) {
			Type = string.Empty;
		}
		if (IOType == 1)
		{
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(0,0,0),"easeType","easeInBack","time",0.4,"oncompleteparams",Type,"oncompletetarget",gameObject,"oncomplete","WindowsOut"));
        }
		else if (IOType == 2)
		{
		    // Types 2–4 wait 0.1 s before moving out; type 1 shrinks to zero with no delay.
		    iTween.MoveTo(gameObject,iTween.Hash("x",-GameConfig.Game_Width,"easeType","easeInBack","time",0.4,"delay",0.1,"oncomplete","WindowsOut","oncompletetarget",gameObject,"oncompleteparams",Type));
		}else if(IOType == 3)
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",-GameConfig.Game_Height,"time",0.8,"delay",0.1,"oncomplete","WindowsOut","oncompletetarget",gameObject,"oncompleteparams",Type));
		}else if (IOType == 4)
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",GameConfig.Game_Height,"time",0.8,"delay",0.1,"oncomplete","WindowsOut","oncompletetarget",gameObject,"oncompleteparams",Type));
		}
   	}
	
	protected void WindowsOut(string Type){}

	public void Dispose() {
		// The `Id` is returned only if it came from the range below 20 and is not already free, so
		// a repeated `Dispose` adds no duplicate.
		if (Id < 20 && !Ids.Contains (Id)) {
			Ids.Add (Id);
		}
		WinsPool.Remove (Id);
		Game = null;
		Destroy(this.gameObject);
	}
}
