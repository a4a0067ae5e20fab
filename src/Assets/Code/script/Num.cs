/*
 * Represents one digit place. init clones ten digit objects as children; a digit is shown by
 * moving its object onto this transform and hidden by moving it to y 1000. currentNum tracks the
 * shown digit and visible records whether any digit is shown. setNum(-1) hides the place.
 */
using UnityEngine;
using System.Collections;

public class Num : MonoBehaviour {
	public GameObject[] ScoreNum;
	string NumName;
	private int currentNum;
	private ArrayList NumberArray;
	private bool show;
	
	[HideInInspector]
	public bool visible=false;
	
	void Start () {
		
	}
	public void init(string type,bool show,float size,string sortName,int sortid){
		this.show=show;
		NumName=type;
		for(int i=0;i<10;i++){
			if(NumberArray==null){
				NumberArray=new ArrayList();
			}
			GameObject tmp=(GameObject)GameObject.Instantiate(getQuoteObj(i),new Vector3(transform.position.x,transform.position.y,0),Quaternion.identity);
			tmp.transform.parent=transform;
			tmp.transform.localScale=new Vector3(size,size,0);
			if(!sortName.Equals(string.Empty)){
				tmp.renderer.sortingLayerName=sortName;
				tmp.renderer.sortingOrder=sortid;
			}
			NumberArray.Add(tmp);
			// currentNum is 0 at init, so with show set, digit 0 starts visible and the other nine
			// are parked off-screen.
			if(currentNum != i || !show){
				setNumGone(tmp);
			}else{
				visible=true;
			}
		}
	}
	public void Reset(){
		currentNum = 0;
		visible=false;
		for(int i=0;i<10;i++){
			GameObject tmp=NumberArray[i] as GameObject;
			if(currentNum != i || !show){
				setNumGone(tmp);
			}else{
				visible=true;
				setNumShow(tmp);
			}
		}
	}
	
	private void setNumGone(GameObject tmp){
		tmp.transform.position=new Vector3(transform.position.x,1000,this.transform.position.z);
	}
	private void setNumShow(GameObject tmp){
		tmp.transform.position=this.transform.position;
	}
	public void setNum(int tmp){
		if(tmp==-1){
			visible=false;
			setNumGone(NumberArray[currentNum] as GameObject);
			currentNum=0;
		}else if(visible==true && currentNum!=tmp){
			setNumGone(NumberArray[currentNum] as GameObject);
			currentNum=tmp;
			setNumShow(NumberArray[currentNum] as GameObject);
		}else{
			visible=true;
			currentNum=tmp;
			setNumShow(NumberArray[currentNum] as GameObject);
		}
	}
	private GameObject getQuoteObj(int index){
		// Only the type name ScoreNum selects prefabs; any other name returns null.
		if(NumName.Equals("ScoreNum")){
			return ScoreNum[index];
		}
		return null;
	}
}
