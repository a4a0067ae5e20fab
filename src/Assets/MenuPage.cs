/*
 * Runs the menu screen, with a live human the player can shoot with and land on the menu's areas.
 * OnInit runs once. It wires the feedback buttons, shows either the rate popup or the
 * recommendation panel by coin flip, and spawns the human. It also registers DrawsUpdate and hooks
 * the navigation buttons. DrawsUpdate hit-tests, fires on a tap, and stops itself once the human
 * falls past Flash y 500.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class MenuPage : PageInterface
{

    public Human Human_link;
    private Human human;
    public GameObject[] areas;

    private ArrayList areas_ary;
    public GameButton Go;
    public GameButton More;
    public GameButton Rank;
    public GameButton High;

	public GameButton FeedBackBtn;
	public GameButton FaceBookBtn;

    string WinName="Menu";

    void Start()
    {
        Adaptation();
    }

    public override void Adaptation()
    {
        base.Adaptation();

        // Debug builds force InAdShow to 1, so the two extra buttons stay visible.
        if(GameData.IsDebug)
        {
            GameData.InAdShow = 1;
        }

        // With InAdShow 0 the FeedBackBtn and FaceBookBtn buttons are hidden.
        if(GameData.InAdShow==0)
		{
			FeedBackBtn.gameObject.SetActive(false);
            FaceBookBtn.gameObject.SetActive(false);

		}

    }


    public override void OnInit(GameControl game, int PAGE_INDEX, Hashtable Para)
    {
        // Only the first OnInit builds the page; later calls do nothing.
        if (!init)
        {
            this.PageName = "MenuPage";
            this.init = true;

            base.OnInit(game, PAGE_INDEX);
            ScreenAdaptation.Page = this;


			FeedBackBtn.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.FeedBackHandle));
            FaceBookBtn.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.FaceBookHandle));
			
            // Range(0,10) yields 0 to 9, so each popup has an even chance.
            int ra = UnityEngine.Random.Range(0,10);
            if(ra<5)
            {
                this.ShowPopUpRate(false);
            }
            else{

                this.showTuijianApp(false);
            }

			Control.FlowAdsObject.ShowFlowAds(410,40);

            WinName="Menu";
            areas_ary = new ArrayList();

            // hitTest takes an ArrayList, so the inspector array is copied into one.
            for (var i = 0; i < areas.Length; i++)
            {
                areas_ary.Add(areas[i]);
            }

            human = Instantiate(Human_link) as Human;
            human.transform.parent = this.transform;
            human.init();
            // The human starts at Flash (40, -50).
            human.trans(new Vec(40, -50));


            ScreenAdaptation.CanDraw = true;
            this.onEnterFrame("DrawsUpdate", null);

            Go.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.PlayHandle));
            More.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.MoreHandle));
            Rank.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.RankHandle));
            High.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(this.HighHandle));
        }


    }

    public void DrawsUpdate()
    {
        if (human != null && ScreenAdaptation.CanDraw)
        {
            human.hitTest(null, areas_ary);
            human.update();
            if (IMouseState.MouseState == IMouseState.MOUSEDOWN)
            {
                // Turning the press into MOUSEMOVE makes each press fire once.
                IMouseState.MouseState = IMouseState.MOUSEMOVE;

                Vector3 Postion2;

                Postion2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                Human.xmouse = CoordinateSystem.UnityXToFlashX(Postion2.x * 100f);
                Human.ymouse = CoordinateSystem.UnityYToFlashY(Postion2.y * 100f);

                human.fire();
                Control.Sound.PlaySound(GameConfig.ShootClip, 1, 0);
            }

            this.CheckHumanLife();
        }

    }

    /// <summary>
    /// Only called from DrawsUpdate while human is set. Once past y 500 the human is disposed and
    /// the frame loop removed, and nothing on this page respawns it.
    /// </summary>
    public void CheckHumanLife()
    {

        if (human.GetHumanPos().y > 500)
        {
            if (human != null)
            {
                human.Dispose();
                human = null;

                this.RemoveEnterFrame();
            }
        }
    }

    public void draw()
    {
        human.draw();
    }

    void LateUpdate()
    {
        if (human != null)
        {
            human.draw2();
        }
    }

    public void PlayHandle()
    {

        Control.Sound.PlaySound(GameConfig.BubbleClip, 1, 0);
        // Null Para starts a fresh game page.
        Control.GoToPage(GameControl.MAIN_INDEX,null);
    }

    public void HighHandle()
    {

        Control.Sound.PlaySound(GameConfig.BubbleClip, 1, 0);
        Control.GoToPage(GameControl.HIGH_INDEX,null);
    }

    public void MoreHandle()
    {
        Control.Sound.PlaySound(GameConfig.BubbleClip, 1, 0);
        GameData.ShowMoreGame();
    }

    public void RankHandle()
    {
        Control.Sound.PlaySound(GameConfig.BubbleClip, 1, 0);
        GameData.ShowLeaderBoard();
    }

    /// <summary>
    /// Clears the global page reference first, then releases the human and the area list, and
    /// finally destroys the page object.
    /// </summary>
    public override void Dispose()
    {
        ScreenAdaptation.Page = null;

        if (human != null)
        {
            human.Dispose();
            human = null;
        }
        areas_ary = null;

        base.Dispose();
        Destroy(gameObject);
    }
}
