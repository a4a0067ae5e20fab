/*
 * Shows an integer as a row of digit sprites, with one Num per place. init creates wei Num objects
 * and draws crrrentScore. setNumber writes each digit, hides unneeded leading zeros and lays out
 * the visible digits by align and numWidth. TweenToNumber creates an animation effect from
 * Effect_Link on first use; its Name chooses between two effect types, and the target score is
 * then handed to it. ReInit resets that effect or, if none exists, sets the number directly.
 */
using UnityEngine;
using System.Collections;

public class GameScoreScript : MonoBehaviour {
	
	public Num num;
	public NumEffect Effect_Link;
	public string Name;
	public int wei=0;
	public bool showAll=false;
	public string SortName=string.Empty;
	public int SortId=0;
	
	[System.NonSerialized]
	public string align="center";
	[System.NonSerialized]
	public float numWidth=0.5f;
	[System.NonSerialized]
	public float Sale=1;
	ArrayList NumList;
	
	public int crrrentScore=0;
	NumEffect NumTween=null;
	
	public void ReInit(int InitScore){
		if(NumTween!=null){
			if(NumTween.Name.Equals("ChangeTweenNum")){
				(NumTween as ChangeTweenNum).reInit(InitScore);
			}else if(NumTween.Name.Equals("SaleTweenNum")){
				(NumTween as SaleTweenNum).reInit(InitScore);
			}
		}else{
			setNumber(InitScore);
		}
	}
	public void init(){
		if(NumList==null){
			NumList=new ArrayList();
		}
		for(int i=0;i<wei;i++){
			Num tmpNumObj=(Num)GameObject.Instantiate(num);
			tmpNumObj.transform.parent=transform;
			tmpNumObj.init(Name,showAll,Sale,SortName,SortId);
			// NumList index i holds the digit for 10^i, so NumList[0] is the units place.
			NumList.Add(tmpNumObj);
		}
		setNumber(crrrentScore);
	}
	
	public void TweenToNumber(int score,Hashtable Value){
		// The effect is created once; the callback and SaleDelay keys in Value are read only on
		// this first call.
		if(NumTween==null){
			NumTween= (NumEffect)GameObject.Instantiate(Effect_Link);
			NumTween.transform.parent=transform;
			if(NumTween.Name.Equals("ChangeTweenNum")){
				Hashtable iTweenPara=new Hashtable();
				iTweenPara.Add("Callback",(string)Value["callback"]);
				iTweenPara.Add("updateCallback",(string)Value["updateCallback"]);
				iTweenPara.Add("CallbackTarget",(GameObject)Value["callbackTarget"]);
				(NumTween as ChangeTweenNum).init(this,crrrentScore,iTweenPara);
			}else if(NumTween.Name.Equals("SaleTweenNum")){
				Hashtable iTweenPara=new Hashtable();
				if(Value!=null && Value.ContainsKey("SaleDelay")){
					iTweenPara.Add("SaleDelay",(float)Value["SaleDelay"]);
				}
				(NumTween as SaleTweenNum).init(this,crrrentScore,iTweenPara);
			}else{
				print ("eroor=====init=========================");
			}
		}
		if(NumTween.Name.Equals("ChangeTweenNum")){
			Hashtable CallPara=new Hashtable();
			CallPara.Add("Score",score);
			// For ChangeTweenNum, Value must contain addNum as an int; delay is optional and must
			// be a float.
			CallPara.Add("add",(int)Value["addNum"]);
			if(Value.Contains("delay")){
				CallPara.Add("delay",(float)Value["delay"]);
			}
			(NumTween as ChangeTweenNum).Change(CallPara);
		}else if(NumTween.Name.Equals("SaleTweenNum")){
			Hashtable CallPara=new Hashtable();
			CallPara.Add("Score",score);
			(NumTween as SaleTweenNum).Change(CallPara);
		}else{
			print ("eroor=====cahnge=========================");
		}
	}
	public void setNumber(int score){
		// When the score drops, every place is reset first, so digits left over from the larger
		// number are cleared.
		if(score<crrrentScore){
			for(int i=0;i<wei;i++){
				(NumList[i] as Num).Reset();
			}
		}
		crrrentScore=score;
		int count=0;
		for(int i=0;i<wei;i++){
			int realNum=0;
			// The units digit is always shown, so a score of 0 displays as a single 0.
			if(i==0){
				count+=1;
				realNum=score%10;
				(NumList[i] as Num).setNum(realNum);
			}else{
				realNum=(int)Mathf.Floor(score/Mathf.Pow(10,i))%10;
				Num tmpNum=NumList[i] as Num;
				// A higher place is shown if its digit is nonzero, if it was already visible and
				// the score is nonzero, or if the score has digits above it. For example, 105 with
				// wei 3: place 1 has digit 0, but 105 > 99, so the 0 is kept; place 2 shows 1,
				// giving count 3.
				if(realNum>0 || (realNum==0 && tmpNum.visible && score!=0) || score>Mathf.Pow(10,i+1)-1){
					count+=1;
					tmpNum.setNum(realNum);
				}else{
					if(showAll){
						// Stopping at the first hidden place leaves count equal to the number of
						// low places to lay out.
						break;
					}else if(tmpNum.visible==true){
						tmpNum.setNum(-1);
					}else{
						break;
					}
				
				}
				
			}
		}
		if(showAll){
			count=wei;
		}
		if(count>0){
			for(int i=0;i<count;i++){
				Num tmpNum=NumList[i] as Num;
				tmpNum.transform.position=new Vector3(transform.position.x+getpositionX(i,count),transform.position.y,0);
			}
		}
	}
	
	private float getpositionX(int p,int weiNum){
		// With count 3, left puts the units at 2.5*numWidth and hundreds at 0.5*numWidth,
		// extending right from this object. Right puts the units at -0.5*numWidth, extending left.
		// Any other align is centred; with three places and numWidth 0.5, that gives units at
		// +0.5, tens at 0 and hundreds at -0.5.
		if(align.Equals("left")){
			p=weiNum-p-1;
			return numWidth*p + numWidth/2;
		}else if(align.Equals("right")){
			return  -numWidth*p - numWidth/2;
		}else{
			if(weiNum%2==1){
				return (Mathf.Floor(weiNum/2) - p)*numWidth;
			}else{
				return (Mathf.Floor(weiNum/2) - p)*numWidth - numWidth/2;
			}
		}
	}
	public void Dispose(){
		if(NumTween!=null){
			// The effect is disposed before this object is destroyed.
			NumTween.Dispose();
		}
		Destroy(this.gameObject);
	}
}
