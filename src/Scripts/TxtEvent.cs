/*
 * Carries one string value for events that pass text.
 */
using UnityEngine;

/// <summary>
/// 抛出带参数string的事件
/// </summary>
public class TxtEvent
{
    public string txt;
    public TxtEvent(string txt)
    {
        this.txt = txt;
    }

}
