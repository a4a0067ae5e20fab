/*
 * Runs one play session. initGame spawns the score display, the pause button, the first field and
 * the human, then registers DrawsUpdate to run every frame. Each unpaused frame hit-tests the
 * human against the pooled areas of all live fields, fires on a tap and moves the camera right.
 * The score is the camera's Flash x minus 400. New fields are appended 800 Flash units apart and
 * the oldest is dropped once far behind. CheckHumanLife ends the run by saving the score and
 * switching to the over page, passing an optional "Ad" flag.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class MainPage : PageInterface
{

    public Pausewin  Pausewin_link; //暂停窗口
    private Pausewin Pausewin_Obj;
    public Human Human_link;
    private Human human;
    public GameScore GameScore_link;
    private GameScore GameScore_Obj;
    public GameButton Gamepause_link;
    private GameButton Gamepause_Obj;
	public newRecord record_link;//最新记录
	/// <summary>
	/// True once the record banner has played, or from the start when no earlier high score exists,
	/// so the banner appears at most once per run.
	/// </summary>
	private bool newRecord;
    /// <summary>
    /// Flash position of the newest field; cur_x moves forward by 800 each time the camera reaches
    /// it.
    /// </summary>
    int cur_x = 400;
    int cur_y = 240;
    /// <summary>
    /// Starts at -1 so the first addNextFields uses prefab 0; fields must hold at least max_field
    /// prefabs, because indexes run 0 to 23 before wrapping.
    /// </summary>
    int field_index = -1;
    int max_field = 24;

    /// <summary>
    /// Every collision object of every live field in one flat list, handed to human.hitTest each
    /// frame.
    /// </summary>
    ArrayList areas;
    public Field[] fields;

    bool Paused;
    public int HighScore;//历史最高分数

    void Start()
    {
        Adaptation();
    }

	//显示刷新最高纪录
	void showNewRecord()
	{
		Control.Sound.PlaySound(GameConfig.HighScoreClip,1,0);
		newRecord = true;
		newRecord_Obj = Instantiate(record_link) as newRecord;
		newRecord_Obj.transform.parent = Camera.main.transform;
		newRecord_Obj.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,0);
		newRecord_Obj.init();
		iTween.ScaleFrom(newRecord_Obj.gameObject,iTween.Hash("scale",new Vector3(0.1f,0.1f,0.1f),"easeType","easeOutBack","oncomplete","ShowNewScordWindows","oncompletetarget",gameObject,"time",0.6f));
	}
	newRecord newRecord_Obj;
	//关闭创纪录显示
	public void ShowNewScordWindows()
	{
		// The banner may already be gone, for example after Dispose, so the tween starts only
		// while it exists.
		if(newRecord_Obj != null)
		{
			iTween.ScaleTo(newRecord_Obj.gameObject,iTween.Hash("scale",new Vector3(0f,0f,0f),"easeType","easeInBack","oncomplete","CloseNewScordWindows","oncompletetarget",gameObject,"delay",0.2f,"time",0.6f));
		}
	}
	//关闭创纪录显示
	public void CloseNewScordWindows()
	{
		if(newRecord_Obj != null)
		{
			Destroy(newRecord_Obj.gameObject);
			newRecord_Obj = null;
		}
	}

    public override void Adaptation()
    {
        base.Adaptation();
    }

    public override void OnInit(GameControl game, int PAGE_INDEX, Hashtable Para)
    {
        // Only the first OnInit builds the game; this page ignores Para.
        if (!init)
        {
            this.PageName = "MainPage";
            this.init = true;

            base.OnInit(game, PAGE_INDEX);

            initGame();
            

        }

    }

    public void PausedHandle()
    {
        // Extra taps while paused are ignored, so only one pause window is ever opened.
        if (Paused)
        {
            return;
        }

        GameData.ShowAd();
        Control.Sound.PlaySound(GameConfig.BubbleClip, 1, 0);
        Paused = true;
        ShowPauseWins();
    }

    /// <summary>
    /// The window is parented to the camera and centred on it, so it stays on screen while the
    /// camera scrolls.
    /// </summary>
    public void ShowPauseWins()
    {
        Pausewin_Obj = Instantiate(Pausewin_link) as Pausewin;
        Pausewin_Obj.transform.parent = Camera.main.transform;
        Pausewin_Obj.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
        Pausewin_Obj.Game = this;
        Pausewin_Obj.init();

    }

    /// <summary>
    /// Clearing Paused lets DrawsUpdate resume simulating on the next frame.
    /// </summary>
    public void PauseWinCloseHandle(string Type)
    {
        if (Pausewin_Obj != null)
        {
            Pausewin_Obj.Dispose();
            Pausewin_Obj = null;
        }

        GameData.HideAd();
        Paused = false;

    }

    public void initGame()
    {
        GameData.HideAd();

        // HighScore is read for the current score mode. A value of 0 or less marks the record as
        // already shown, so a first ever run gets no banner.
        HighScore = GameData.getHighScore(GameData.scoreMode_Index);
		if(HighScore <= 0)
		{
			newRecord = true;
		}
        Paused = false;
        Fields_InAry = new ArrayList();

        areas = new ArrayList();

        GameScore_Obj = Instantiate(GameScore_link) as GameScore;
        GameScore_Obj.transform.parent = Camera.main.transform;
        GameScore_Obj.init();
        // Both HUD items are parented to the camera and placed in Flash coordinates, so they stay
        // fixed on screen while it moves.
        GameScore_Obj.SetFlashPostion(780, 28);

        //////////
        Gamepause_Obj = Instantiate(Gamepause_link) as GameButton;
        Gamepause_Obj.transform.parent = Camera.main.transform;
        Gamepause_Obj.SetFlashPostion(30, 28);
        Gamepause_Obj.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.PausedHandle));
        /////

        ScreenAdaptation.Page = this;

        // The first field uses prefab 0 at Flash (400, 240).
        this.addNextFields();

        human = Instantiate(Human_link) as Human;
        human.transform.parent = this.transform;
        human.init();
        human.trans(new Vec(200, 200));

        ScreenAdaptation.CanDraw = true;
        // DrawsUpdate is registered by name as the per-frame callback; RemoveEnterFrame in
        // CheckHumanLife stops it.
        this.onEnterFrame("DrawsUpdate", null);
    }

    public void addNextFields()
    {
        field_index++;
        // Wraps the prefab index: after 23 it returns to 0, so the level pieces repeat.
        if (field_index >= max_field)
        {
            field_index = 0;
        }

        Field field = Instantiate(fields[field_index]) as Field;
        field.transform.parent = transform;
        field.SetFlashPostion(cur_x, cur_y);
        // Fields are appended in creation order, so index 0 is always the oldest; RemoveFirstField
        // and DrawsUpdate rely on this.
        Fields_InAry.Add(field);
        AddCollierAreas(field.areas);




    }


    public void AddCollierAreas(GameObject[] Para)
    {
        // Each object is appended as is; the same object added twice would appear twice.
        for (var i = 0; i < Para.Length; i++)
        {
            areas.Add(Para[i]);
        }
    }

    /// <summary>
    /// Removes the oldest field and its areas before disposing it, so hitTest never sees destroyed
    /// objects. It expects Fields_InAry to be non-empty.
    /// </summary>
    public void RemoveFirstField()
    {
        Field field = Fields_InAry[0] as Field;
        Fields_InAry.RemoveAt(0);
        RemoveCollierAreas(field.areas);
        field.Dispose();


    }

    public void RemoveCollierAreas(GameObject[] Para)
    {
        for (var i = 0; i < Para.Length; i++)
        {
            areas.Remove(Para[i]);
        }
    }

    public void DrawsUpdate()
    {
        // Stops doing work once the human is gone after death, or while CanDraw is false.
        if (human != null && ScreenAdaptation.CanDraw)
        {
            if (!Paused)
            {

                human.hitTest(null, areas);
                human.update();

                if (IMouseState.MouseState == IMouseState.MOUSEDOWN)
                {
                    // A press is turned into MOUSEMOVE at once, so each press fires only one shot.
                    IMouseState.MouseState = IMouseState.MOUSEMOVE;

                    Vector3 Postion2;


                    // The screen point goes to world units, times 100 to reach the pixel scale,
                    // then to Flash coordinates as the aim target.
                    Postion2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    Human.xmouse = CoordinateSystem.UnityXToFlashX(Postion2.x * 100f);
                    Human.ymouse = CoordinateSystem.UnityYToFlashY(Postion2.y * 100f);

                    human.fire();
                    Control.Sound.PlaySound(GameConfig.ShootClip, 1, 0);
                }


                Vector2 mPos = human.GetHumanPos();

                // The human's x goes to world units; clamping at 0 keeps the camera from following
                // left of the start.
                float tx = CoordinateSystem.FlashXToUnityX(mPos.x) / 100f;
                if (tx < 0)
                {
                    tx = 0;
                }

                float cpos = Camera.main.gameObject.transform.position.x;

                // The camera jumps to the human when the human is ahead; otherwise it creeps 0.015
                // units per frame, so it never moves back and keeps forcing the player on.
                if ((tx - cpos) > 0)
                {

                    Camera.main.gameObject.transform.position = new Vector3(tx, 0, -10);
                }
                else
                {
                    cpos = cpos + 0.015f;
                    Camera.main.gameObject.transform.position = new Vector3(cpos, 0, -10);
                }

                float c_x = CoordinateSystem.UnityXToFlashX(Camera.main.gameObject.transform.position.x * 100f);

                // Example: a camera Flash x of 1250 gives a score of 850.
                int score = (int)(c_x - 400f);


                //历史最高
				if(!newRecord && score > HighScore)
				{
					newRecord = true;
					showNewRecord();

				}


                //替换当前显示的分数
                GameScore_Obj.SetScore(score);


                // Example: cur_x starts at 400, so once c_x reaches 400, cur_x becomes 1200 and a
                // field is placed there.
                if ((c_x - cur_x) >= 0)
                {

                    cur_x = cur_x + 800;

                    this.addNextFields();

                }

                // At most one old field is dropped per frame, once the camera is more than 900
                // Flash units past its x.
                Field curField = Fields_InAry[0] as Field;
                if ((c_x - curField.x) > 900)
                {

                    this.RemoveFirstField();

                }



                //人物状态
                this.CheckHumanLife(c_x, mPos);

            }
        }
    }

    /// <summary>
    /// Death means falling below Flash y 650, or lagging more than 500 units behind the camera. The
    /// human null check makes the teardown run once. The score is saved before GameScore_Obj is
    /// disposed, because GetScore reads from it.
    /// </summary>
    public void CheckHumanLife(float c_x, Vector2 v)
    {

                    if (v.y > 650
                        ||
                        ((c_x - v.x) > 500)
                        )
                    {
                        //真正死亡
                        if (human != null)
                        {

                            human.Dispose();
                            human = null;

                            this.RemoveEnterFrame();

                            /////////////
                            GameData.saveHighSore(GameData.scoreMode_Index,GameScore_Obj.GetScore(),true);

                            if (GameScore_Obj != null)
                            {
                                GameScore_Obj.Dispose();
                                GameScore_Obj = null;
                            }

                            if (Gamepause_Obj != null)
                            {
                                Destroy(Gamepause_Obj.gameObject);

                                Gamepause_Obj = null;
                            }

                            // Only the newest field is disposed here, and only when more than one
                            // exists.
                            if(Fields_InAry.Count>1)
                            {
                                Field curField = Fields_InAry[Fields_InAry.Count-1] as Field;
                                curField.Dispose();
                                Fields_InAry.RemoveAt(Fields_InAry.Count - 1);
                            }

                            GameData.ShowAd();

                            Hashtable Para = new Hashtable();

                            // Range(0,10) yields 0 to 9, so after the sixth field there is a 4 in
                            // 10 chance that OverPage is told to show an interstitial.
                            if((field_index>5)
                                &&(UnityEngine.Random.Range(0,10)>5)
                                )
                            {
                                Para.Add("Ad",1);
                            }

                            Control.GoToPage(GameControl.OVER_INDEX,Para);

                            Control.Sound.PlaySound(GameConfig.GameOverClip, 1, 0);

                            return;
                        }

                    }
    }

    /// <summary>
    /// Assumes human is still alive.
    /// </summary>
    public void draw()
    {
        human.draw();
    }

    /// <summary>
    /// Runs draw2 after the frame's updates while the human exists.
    /// </summary>
    void LateUpdate()
    {
        if (human != null)
        {
            human.draw2();
        }
    }

    /// <summary>
    /// Fields are children of this transform, so they are destroyed along with this gameObject;
    /// only the list reference is dropped here.
    /// </summary>
    public override void Dispose()
    {
        ScreenAdaptation.Page = null;

        if (human != null)
        {
            human.Dispose();
            human = null;
        }

		if(newRecord_Obj)
		{
			Destroy(newRecord_Obj.gameObject);


			newRecord_Obj=null;
		}

        Fields_InAry = null;

        base.Dispose();
        Destroy(gameObject);
    }

    /// <summary>
    /// Live fields, oldest first.
    /// </summary>
    public ArrayList Fields_InAry;


}
