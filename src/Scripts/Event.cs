/*
 * Holds the string key for the mouse release event.
 */
using UnityEngine;

public class Event
{

    //===========  点下事件，无返回参数
    public static string EVENT_MOUSE_UP = "mouse_up";

}
