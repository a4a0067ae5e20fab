/*
 * Runs the high-score page. On first initialisation it shows the best score for the current score
 * mode, and with even odds either asks for a rating or shows a recommended app. It also shows flow
 * ads and spawns a Human that is updated each frame against the page's area objects. While
 * MouseState is 0, a frame aims the Human at the pointer and fires, until the Human falls below y
 * 500 and the frame loop stops. Buttons return to the menu, start a game, or open more games or
 * the leaderboard.
 */
using UnityEngine;
using System.Collections;

public class HighPage : PageInterface {

	public Human Human_link;
	private Human human;

	public GameObject[] areas;
	private ArrayList areas_ary;
	
	public GameButton Menu;
	public GameButton Play;
	public GameButton More;
	public GameButton Rank;
	
	public GameScoreScript HighNum;
	
	private string WinName = "High";
	
	void Start () {
		Adaptation();
	}
	
	public void Adaptation () {
  		base.Adaptation();
		
		if(GameData.IsDebug) {
			GameData.InAdShow = 1;
		}
	}
	
	public void OnInit (GameControl game,int PAGE_INDEX, Hashtable Para) {
		
		// Guards against a second OnInit on the same instance; GameControl makes a new instance
		// for each visit.
		if(!init) {
			PageName = "HighPage";
			init = true;
			
			OnInit(game,PAGE_INDEX);
			
			HighNum.init();
			HighNum.setNumber(GameData.getHighScore(GameData.scoreMode_Index));
			ScreenAdaptation.Page = this;
			
			int r = Random.Range(0,10);
			
			if(r < 5) {
				ShowPopUpRate(false);
			} else {
				showTuijianApp(false);
			}
			
			Control.FlowAdsObject.ShowFlowAds(450,40);
			
			WinName = "Menu";
			
			// Copied into an ArrayList because hitTest takes one.
			areas_ary = new ArrayList (areas.Length);
			for(int i = 0; i < areas.Length; i++) {
				areas_ary.Add(areas[i]);
			}
			
			human = (Human) Instantiate(Human_link);
			human.transform.parent = transform;
			human.init();
			human.trans(new Vec(550,-50));
			
			ScreenAdaptation.CanDraw = true;
			
			onEnterFrame("DrawsUpdate");
			
			Menu.addEventListener(Event.EVENT_MOUSE_UP,MenuHandle);
			Play.addEventListener(Event.EVENT_MOUSE_UP,PlayHandle);
			More.addEventListener(Event.EVENT_MOUSE_UP,MoreHandle);
			Rank.addEventListener(Event.EVENT_MOUSE_UP,RankHandle);
		}
	}
	
	public void DrawsUpdate() {
		if(human != null && ScreenAdaptation.CanDraw) {
			human.hitTest(null, areas_ary);
			human.update();
			
			// Setting MouseState to 1 means only one shot is fired until it is set back to 0.
			if(MouseState == 0) {
				MouseState = 1;
				
				Vector3 MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				// World units are scaled by 100 before conversion to the Human's coordinates.
				Human.xmouse = CoordinateSystem.UnityXToFlashX(MousePosition.x * 100);
				Human.ymouse = CoordinateSystem.UnityYToFlashY(MousePosition.y *100);
				
				human.fire();
				
				Control.Sound.PlaySound(GameConfig.ShootClip,1,0);
			}
			
			CheckHumanLife();
		}
	}
	
	/// <summary>
	/// Past y 500 the Human is disposed and the frame loop removed, ending updates.
	/// </summary>
	public void CheckHumanLife() {
		if(human.GetHumanPos().y > 500 && human != null) {
			human.Dispose();
			human = null;
			RemoveEnterFrame();
		}
	}
	
	public void draw() {
		human.draw();
	}
	
	/// <summary>
	/// draw2 runs after every Update call in the frame, so it sees this frame's movement.
	/// </summary>
	void LateUpdate() {
		if(human != null) {
			human.draw2 ();
		}
	}
	
	public void MenuHandle() {
		Control.Sound.PlaySound(GameConfig.BubbleClip,1,0);
		Control.BackToPage(GameControl.MENU_INDEX,null);
	}
	
	public void PlayHandle() {
		Control.Sound.PlaySound(GameConfig.BubbleClip,1,0);
		Control.GoToPage(GameControl.MAIN_INDEX,null);
	}
	
	public void MoreHandle() {
		Control.Sound.PlaySound(GameConfig.BubbleClip,1,0);
		GameData.ShowMoreGame();
	}
	
	public void RankHandle() {
		Control.Sound.PlaySound(GameConfig.BubbleClip,1,0);
		GameData.ShowLeaderBoard();
	}
	
	/// <summary>
	/// Clears the static page reference first so ScreenAdaptation stops using this page, then
	/// disposes the Human, the base page and the object.
	/// </summary>
	public void Dispose(){
		ScreenAdaptation.Page = null;
		
		if(human != null) {
			human.Dispose();
			human = null;
		}
		
		areas_ary = null;
  		base.Dispose();
		Destroy (gameObject);
	}
}
