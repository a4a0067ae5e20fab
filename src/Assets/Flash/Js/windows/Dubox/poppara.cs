/*
 * Data for one popup row: its type, title prefab index, button name and image URL.
 */
using UnityEngine;

public class poppara
{
	public int type;
	public int title_id;
	public string ButtonName;
	
	public string imageurl;
}
