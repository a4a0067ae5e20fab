/*
 * Event payload holding an x and y coordinate pair for drag-release notifications.
 */
using UnityEngine;

public class DEvent
{

    //===========  MouseUp   事件，返回坐标
    public static string EVENT_MOUSE_DRAG_UP = "mouse_draging";

    public float xx;
    public float yy;

    public DEvent(float xx, float yy)
    {
        this.xx = xx;
        this.yy = yy;
    }
}
