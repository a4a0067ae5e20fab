/*
 * Builds a line of text from glyph prefabs. The text is uppercased, each character is mapped to
 * its index in `Font_String`, and `Fonts` or `Fonts1` (chosen by `Style`) supplies the prefab to
 * instantiate as a child. `getpositionX` places the glyphs left to right and advances the shared
 * `Width`. Finally the container is shifted left by half of `Width` so the text centres on the
 * parent.
 */
using UnityEngine;
using System.Collections;

public class UFont : MonoBehaviour
{
	/// <summary>
	/// Index of the space character in `Font_String`. It produces a gap but no object.
	/// </summary>
	public static int blank_Num = 27;
	public static string Font_String = "ABCDEFGHIJKLMNOPQRSTUVWXYZ. ";

	public string SortName = string.Empty;
	public int SortId = 0;

	public GameObject[] Fonts;
	/// <summary>
	/// Parallel to `Fonts` by index, as `Sizes1` is to `Fonts1`. A zero entry falls back to
	/// `Default_width`.
	/// </summary>
	public float[] Sizes;
	public GameObject[] Fonts1;
	public float[] Sizes1;


	public string align = "center";
	
	private int Style = 0;

	private float Width = 0;
	private float Default_width = 0.17f;
	private float Blank_width = 0.1f;

	[HideInInspector]
	public float Scale = 1;

	public void init (int Style,string Txt,string SortName,int SortId) 
	{
		this.Style = Style;
		ArrayList WeiNum = new ArrayList();
		Txt = Txt.ToUpper ();
		for (int i = 0; i < Txt.Length; i++) {
			char Word = Txt[i];
			// Characters missing from `Font_String` are logged and dropped, so `Index` later
			// counts only the kept characters.
			int WordNum = Font_String.IndexOf(Word);
			if (WordNum == -1){
				print ("ERROR========== CHAR NO FIND!!!");
			}else{
				WeiNum.Add (WordNum);
			}
		}
		Width = 0;

		this.SortName = SortName;
		this.SortId = SortId;

		int Len = WeiNum.Count;
		for (int j = 0; j < Len; j++) {
			SetFont((int)(WeiNum[j]),j,Len);
		}

		// Centring uses the parent's position and the final `Width`; `align` is not consulted.
		transform.position = new Vector3(transform.parent.transform.position.x - Width / 2,transform.parent.transform.position.y,transform.parent.transform.position.z);
	}
	
	private void SetFont (int Num,int Index,int weiNum) {
		if (Num == blank_Num) {
			// A space only widens the line by `Blank_width` times `Scale`.
			Width += Blank_width * Scale;
		}else {
			GameObject Item;
			if (Style == 0) {
				Item = (GameObject)Instantiate(Fonts[Num]);
			}else {
				Item = (GameObject)Instantiate(Fonts1[Num]);
			}
			Item.transform.parent = transform;
			
			// `getpositionX` both returns this glyph's offset and advances `Width`, so it must run
			// once per glyph in order.
			Item.transform.position = new Vector3 (transform.position.x + getpositionX(Num,Index,weiNum), transform.position.y, Item.transform.position.z);
			if(Scale!=1){Item.transform.localScale = new Vector3(Scale,Scale,Scale);}
			if(!SortName.Equals(string.Empty)){
				Item.renderer.sortingLayerName = SortName;
				Item.renderer.sortingOrder = SortId;
			}
		}
	}
	
	/// <summary>
	/// With `Scale` 1 and sizes 0.2 then 0.3, the first glyph sets `Width` to 0.1, sits at 0.1, and
	/// advances `Width` to 0.3. The second glyph sits at 0.3 and advances `Width` to 0.6.
	/// </summary>
	private float getpositionX (int Num,int Index,int weiNum) {
		float position = 0;
		if (Style == 0) {
			if (Index == 0) {
				Width = ((Sizes[Num]==0)?Default_width:Sizes[Num]) * Scale/2;
			}
			position = Width;
			Width = Width + ((Sizes[Num]==0)?Default_width:Sizes[Num]) * Scale;
		
		}else {
			if (Index == 0) {
				Width = ((Sizes1[Num]==0)?Default_width:Sizes1[Num]) * Scale/2;
			}
			position = Width;
			Width = Width + ((Sizes1[Num]==0)?Default_width:Sizes1[Num]) * Scale;
		}
		return position;
	}
}
