/*
 * Drives a looping idle animation on a sprite: a vertical bob, a pulsing scale, or a repeated
 * shake, chosen by the Type entry of the table passed to init. init reads the settings, records
 * the resting position or scale, and registers UpdateAnimhandle through the inherited
 * onEnterFrame. Each later call sends control to one per-type handler. The handlers share a phase
 * index, a phase start time and a delay counter, and set the transform straight from the time
 * elapsed in the current phase. PauseAnim and ResumeAnim switch two flags, plus the inherited
 * PauseRuning, to stop and restart the cycle.
 */
using UnityEngine;
using System.Collections;

public class BaseSpriteAnim : BaseSprite
{
    /// <summary>
    /// Static counter shared by every instance; init reads it and then increments it, so successive
    /// sprites are named BaseSprite0, BaseSprite1 and so on.
    /// </summary>
    public static int Base_Id = 0;
    /// <summary>
    /// Any other value, including 2 or anything below 1, makes init register no update, and
    /// UpdateAnimhandle ignores it.
    /// </summary>
    private int Anim_Type = 1;              //// 动画类型    1: 浮动  3：缩放   4：抖动
    private float Source_Loc_Y;                         ////原始 Y坐标
    private float UpDis = 0.08f;                            ////向上浮动距离
    private float DownDis = 0.08f;                          ////向下浮动距离
    private float UpTime = 0.8f;                            ////向上浮动时间
    private float DownTime = 0.8f;                          ////向下浮动时间
    /// <summary>
    /// Base distances kept only when RanPos is 1, so each finished cycle can redraw UpDis and
    /// DownDis around them without drifting.
    /// </summary>
    private float S_UpDis;
    private float S_DownDis;


    private float Source_Loc_X;                         ////原始 X坐标
    /// <summary>
    /// Only the x scale is read, but it is written back to both x and y, with z set to 0.
    /// </summary>
    private float Source_Loc_Scale;                     ////原始缩放
    private float ScaleBig = 0.1f;                      ////缩放的总变化量
    private float ScaleSmall = 0.08f;
    private float BigTime = 0.4f;                       ////缩放变大的时间
    private float SmallTime = 0.3f;

    private int RanPos;                                 ////向上向下的距离随机    1 是
    /// <summary>
    /// Phase index 0-3 of one cycle: up, back to rest, down, back to rest; it wraps to 0 with % 4.
    /// </summary>
    private int Move_Direct;                            ////上下移动的方向       范围 0 -- 3
    /// <summary>
    /// Start time of the current phase or wait. A value of 0 is a sentinel: the next call only
    /// stores Time.time and returns, so each phase change spends one call idle.
    /// </summary>
    private float tmp_time;
    /// <summary>
    /// Used both as the initial delay and, after each full cycle, as the wait set from
    /// CenterPaused; the handlers do nothing else while it is above 0.
    /// </summary>
    private float StartDelay;                           ////动画开始之间 延迟
    private float CenterPaused;                         ////动作中间的停顿
    /// <summary>
    /// isPause is a pending request; RealPause marks that the handlers have actually stopped.
    /// </summary>
    private bool isPause;                               ////是否使用暂停（在是自定义动画的时候）
    private bool RealPause;

    public BaseSpriteAnim()
    {
    }

    /// <summary>
    /// Only raises the request: the float and scale types keep going until the cycle ends at rest,
    /// while the shake type stops on its next call.
    /// </summary>
    public void PauseAnim()
    {
        isPause = true;
    }
    public void ResumeAnim()
    {
        // Fully stopped: the cycle restarts from phase 0 with a fresh clock and, because
        // Move_Direct is reset, from the resting pose.
        if (RealPause)
        {
            isPause = false;
            RealPause = false;
            PauseRuning = false;
            tmp_time = 0;
            Move_Direct = 0;
            // Restarting keeps at least the usual pause between cycles before motion resumes.
            if (StartDelay < CenterPaused)
            {
                StartDelay = CenterPaused;
            }
            // The scale type gets a minimum 0.3 s lead-in even when CenterPaused is smaller.
            if (Anim_Type == 3 && StartDelay < 0.3f)
            {
                StartDelay = 0.3f;
            }
        }
        else
        {
            // The request was cancelled before the cycle reached its end, so the animation carries
            // on from its current phase.
            isPause = false;
            PauseRuning = false;
        }
    }
    public void init(Hashtable Para)
    {
        name = "BaseSprite" + Base_Id++;
        // Type must be present and boxed as int; a missing key or another boxed type makes this
        // unboxing throw. The same holds for each float and int setting read below.
        Anim_Type = (int)Para["Type"];
        if (Anim_Type > 0)
        {
            switch (Anim_Type)
            {
                case 1://浮动
                    #region

                    if (Para.ContainsKey("StartDelay"))
                    {
                        StartDelay = (float)Para["StartDelay"];
                    }
                    if (Para.ContainsKey("CenterPaused"))
                    {
                        CenterPaused = (float)Para["CenterPaused"];
                    }
                    if (Para.ContainsKey("RanPos"))
                    {
                        RanPos = (int)Para["RanPos"];
                    }
                    if (Para.ContainsKey("UpDis"))
                    {
                        UpDis = (float)Para["UpDis"];
                    }
                    if (Para.ContainsKey("DownDis"))
                    {
                        DownDis = (float)Para["DownDis"];
                    }
                    if (Para.ContainsKey("UpTime"))
                    {
                        UpTime = (float)Para["UpTime"];
                    }
                    if (Para.ContainsKey("DownTime"))
                    {
                        DownTime = (float)Para["DownTime"];
                    }
                    // Snapshot taken only after UpDis and DownDis are read, so the random
                    // variation centres on the configured values.
                    if (RanPos == 1)
                    {
                        S_UpDis = UpDis;
                        S_DownDis = DownDis;
                    }
                    // Only the presence of the Pause key matters, not its value: the sprite starts
                    // fully stopped and waits for ResumeAnim.
                    if (Para.ContainsKey("Pause"))
                    {
                        isPause = true;
                        RealPause = true;
                        PauseRuning = true;
                    }
                    // The resting height is captured here, so the sprite must already be in place
                    // before init is called.
                    Source_Loc_Y = transform.localPosition.y;
                    tmp_time = Time.time;
                    onEnterFrame("UpdateAnimhandle", null);
                    #endregion
                    break;
                case 3: //缩放
                    #region
                    if (Para.ContainsKey("StartDelay"))

                    {
                        StartDelay = (float)Para["StartDelay"];
                    }
                    if (Para.ContainsKey("CenterPaused"))
                    {
                        CenterPaused = (float)Para["CenterPaused"];
                    }
                    if (Para.ContainsKey("ScaleBig"))
                    {
                        ScaleBig = (float)Para["ScaleBig"];
                    }
                    if (Para.ContainsKey("ScaleSmall"))
                    {
                        ScaleSmall = (float)Para["ScaleSmall"];
                    }
                    if (Para.ContainsKey("BigTime"))
                    {
                        BigTime = (float)Para["BigTime"];
                    }
                    if (Para.ContainsKey("SmallTime"))
                    {
                        SmallTime = (float)Para["SmallTime"];
                    }
                    if (Para.ContainsKey("Pause"))
                    {
                        isPause = true;
                        RealPause = true;
                        PauseRuning = true;
                    }
                    // Resting scale captured here; later scale changes are offsets from this
                    // value.
                    Source_Loc_Scale = transform.localScale.x;
                    tmp_time = Time.time;
                    onEnterFrame("UpdateAnimhandle", null);
                    #endregion
                    break;
                case 4: //抖动
                    if (Para.ContainsKey("StartDelay"))
                    {
                        StartDelay = (float)Para["StartDelay"];
                    }
                    if (Para.ContainsKey("CenterPaused"))
                    {
                        CenterPaused = (float)Para["CenterPaused"];
                    }
                    if (Para.ContainsKey("Pause"))
                    {
                        isPause = true;
                        RealPause = true;
                        PauseRuning = true;
                    }
                    // The shake type records no resting value, because iTween.ShakeScale is left
                    // to restore the scale itself.
                    tmp_time = Time.time;
                    onEnterFrame("UpdateAnimhandle", null);
                    break;
            }
        }
    }
    public void UpdateAnimhandle()
    {
        switch (Anim_Type)
        {
            case 1:
                MoveUpAndDown();
                break;
            case 3:
                ScaleAnim();
                break;
            case 4:
                ShakeHandle();
                break;

        }
    }

    /// <summary>
    /// Moves y as a linear ramp in each phase, keeping x and forcing z to 0.
    /// </summary>
    private void MoveUpAndDown()          //上下移动  Anim_Type ==1
    {

        if (RealPause)
        {
            return;
        }
        // After a reset, this call only restarts the clock.
        if (tmp_time == 0)
        {
            tmp_time = Time.time;
            return;
        }
        float Current_Time = Time.time;
        float U_Time = Current_Time - tmp_time;
        // Waits until more than StartDelay seconds have passed, then clears it and resets the
        // clock so phase timing starts fresh.
        if (StartDelay > 0)
        {
            if (U_Time > StartDelay)
            {
                StartDelay = 0;
                tmp_time = 0;
            }
            return;
        }
        switch (Move_Direct)
        {
            case 0:
                if (U_Time > UpTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    tmp_time = 0;
                }
                else
                {
                    // Example: with UpTime 0.8 and UpDis 0.08, at 0.4 s target is 0.5 and y is the
                    // rest height plus 0.04.
                    float target = U_Time / UpTime;
                    transform.localPosition = new Vector3(transform.localPosition.x, Source_Loc_Y + UpDis * target , 0);
                }
                break;
            case 1:
                if (U_Time > UpTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    tmp_time = 0;
                }
                else
                {
                    float target = U_Time / UpTime;
                    transform.localPosition = new Vector3(transform.localPosition.x, Source_Loc_Y + UpDis - UpDis * target, 0);
                }
                break;
            case 2:
                if (U_Time > DownTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    tmp_time = 0;
                }
                else
                {
                    float target = U_Time / DownTime;
                    transform.localPosition = new Vector3(transform.localPosition.x, Source_Loc_Y - DownDis * target, 0);
                }
                break;
            case 3:
                if (U_Time > DownTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    // Back at 0 means a full cycle ended with the sprite at rest, the only point
                    // where a pending pause takes effect.
                    if (Move_Direct == 0) //一次移动已完毕;
                    {
                        if (isPause)
                        {
                            RealPause = true;
                            PauseRuning = true;
                        }
                        else
                        {
                            StartDelay = CenterPaused;
                            if (RanPos == 1 )
                            {
                                // Example: S_UpDis 0.08 gives a new UpDis between 0.04 and 0.12
                                // for the next cycle.
                                UpDis = S_UpDis + Random.Range(-S_UpDis / 2, S_UpDis / 2);
                                DownDis = S_DownDis + Random.Range(-S_DownDis / 2, S_DownDis / 2);
                            }
                        }
                    }
                    tmp_time = 0;
                }
                else
                {
                    float target = U_Time / DownTime;
                    transform.localPosition = new Vector3(transform.localPosition.x, Source_Loc_Y - DownDis + DownDis * target, 0);
                }
                break;

        }
    }
    /// <summary>
    /// Same phase timing as the float type, applied to scale: it grows by ScaleBig over BigTime and
    /// back, then shrinks by ScaleSmall over SmallTime and back.
    /// </summary>
    public void ScaleAnim()
    {
        if (RealPause)
        {
            return;
        }
        if (tmp_time == 0)
        {
            tmp_time = Time.time;
            return;
        }
        float Current_Time = Time.time;
        float U_Time = Current_Time - tmp_time;
        if (StartDelay > 0)
        {
            if (U_Time > StartDelay)
            {
                StartDelay = 0;
                tmp_time = 0;
            }
            return;
        }
        switch (Move_Direct)
        {
            case 0:
                if (U_Time > BigTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    tmp_time = 0;
                }
                else
                {
                    // Example: resting scale 1, ScaleBig 0.1, BigTime 0.4; at 0.2 s the scale is
                    // 1.05.
                    float target = U_Time / BigTime;
                    transform.localScale = new Vector3(Source_Loc_Scale + ScaleBig * target, Source_Loc_Scale + ScaleBig * target, 0);
                }
                break;
            case 1:
                if (U_Time > BigTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    tmp_time = 0;
                }
                else
                {
                    float target = U_Time / BigTime;
                    transform.localScale = new Vector3(Source_Loc_Scale + ScaleBig - ScaleBig * target, Source_Loc_Scale + ScaleBig - ScaleBig * target, 0);
                }
                break;
            case 2:
                if (U_Time > SmallTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    tmp_time = 0;
                }
                else
                {
                    float target = U_Time / SmallTime;
                    transform.localScale = new Vector3(Source_Loc_Scale - ScaleSmall * target, Source_Loc_Scale - ScaleSmall * target, 0);
                }
                break;
            case 3:
                if (U_Time > SmallTime)
                {
                    Move_Direct++;
                    Move_Direct = Move_Direct % 4;
                    if (Move_Direct == 0) //一次移动已完毕;
                    {
                        if (isPause)
                        {
                            RealPause = true;
                            PauseRuning = true;
                        }
                        else
                        {
                            StartDelay = CenterPaused;
                        }
                    }
                    tmp_time = 0;
                }
                else
                {
                    float target = U_Time / SmallTime;
                    transform.localScale = new Vector3(Source_Loc_Scale - ScaleSmall + ScaleSmall * target, Source_Loc_Scale - ScaleSmall + ScaleSmall * target, 0);
                }
                break;

        }
    }
    public void ShakeHandle()
    {
        if (RealPause)
        {
            return;
        }
        // Unlike the other types, a pause request stops the shake on the very next call instead of
        // at the end of a cycle.
        if (isPause)
        {
            RealPause = true;
            PauseRuning = true;
        }
        if (tmp_time == 0)
        {
            tmp_time = Time.time;
            return;
        }
        float Current_Time = Time.time;
        float U_Time = Current_Time - tmp_time;
        if (StartDelay > 0)
        {
            if (U_Time > StartDelay)
            {
                StartDelay = 0;
                tmp_time = 0;
            }
            return;
        }
        // A fixed 0.2 s shake of 0.25 on x and y is started each time the wait runs out.
        iTween.ShakeScale(gameObject, iTween.Hash("amount", new Vector3(0.25f, 0.25f, 0), "time", 0.2f));
        // The next wait is between half of CenterPaused and all of it; for example, 2 gives 1 to 2
        // s.
        StartDelay = CenterPaused / 2 + Random.Range(0, CenterPaused / 2);
        // A CenterPaused of 0 would give no wait, so 0.3 s is used to stop a shake from starting
        // on every call.
        if (StartDelay == 0)
        {
            StartDelay = 0.3f;
        }

    }

    public void PauseEffect()
    {

    }
    public void ResumeEffect()
    {

    }

    void OnDestroy()
    {

    }
}
