/*
 * Animates one star particle of a burst effect. init may drop the particle at random; otherwise it
 * spawns the chosen background prefab as a child, randomises size, speed and spin, and offsets its
 * position. Each updateEffectBegin call then moves it along one axis, rotates it and shrinks it
 * until it is removed.
 */
using UnityEngine;
using System.Collections;

public class Effect_starDis : Sprite
{
    //* ======================小星星的爆炸特效

    private float Rot = 0;
    private float Rot_add = 12;
    private float Scale = 1;
    private float Scale_add = 0.04f;
    private float pos_add = -0.04f;
    private float pos_tmp;
    private int power_direct = 1;   //0,  横向消失       1  纵向消失

    public GameObject[] Bg;
    private GameObject BG;


    public void init(Hashtable Para)
    {
        // Index into Bg; it must be within the array's bounds.
        int Type = (int)Para["Type"];
        int ShowPer = 5;
        if (Para.ContainsKey("ShowPer"))
        {
            ShowPer = (int)Para["ShowPer"];
        }
        // When power_direct is given, power_add must be given too, as a boxed float.
        if (Para.ContainsKey("power_direct"))
        {
            power_direct = (int)Para["power_direct"];
            pos_add = (float)Para["power_add"];
        }
        float Scale_begin = 0.25f;
        if (Para.ContainsKey("Scale_begin"))
        {
            Scale_begin = (float)Para["Scale_begin"];
        }
        float Scale_Cha = 0.16f;
        if (Para.ContainsKey("Scale_Cha"))
        {
            Scale_Cha = (float)Para["Scale_Cha"];
        }
        // Example: Scale_begin 0.25 gives a starting scale between 0.125 and 0.375.
        Scale = Scale_begin + Random.Range(-Scale_begin / 2, Scale_begin / 2);
        BG = (GameObject)Instantiate(Bg[Type]);
        BG.transform.parent = transform;
        BG.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        BG.renderer.sortingLayerName = "Effect";
        Scale_add = 0.02f + Random.Range(0, Scale_Cha);
        // Widens the speed by up to half in its own direction; for example, -0.04 becomes between
        // -0.06 and -0.04.
        if (pos_add > 0)
        {
            pos_add += Random.Range(0, pos_add / 2);
        }
        else
        {
            pos_add += Random.Range(pos_add / 2, 0);
        }
        Rot_add = 8 + Random.Range(1f, 6f);
        transform.localScale = new Vector3(Scale, Scale, Scale);
        // Random.Range with ints returns 0 to 9, so the default ShowPer of 5 keeps about 4
        // particles in 10.
        if (Random.Range(0, 10) > ShowPer)
        {
            float Cur_Distance = 0.3f;
            // The sine of a value between 0 and π lies between 0 and 1, so each offset is 0 to 0.3
            // in the positive direction.
            float TarX = transform.position.x + Cur_Distance * Mathf.Sin(Random.Range(0, 1f) * Mathf.PI);
            float TarY = transform.position.y + Cur_Distance * Mathf.Sin(Random.Range(0, 1f) * Mathf.PI);
            if (power_direct == 1)
            {
                pos_tmp = TarY;
            }
            else
            {
                pos_tmp = TarX;
            }
            transform.position = new Vector3(TarX, TarY, 0);
            onEnterFrame("UpdateEffectBegin", null);
        }
        else
        {
            Dispose();
        }
    }

    public void UpdateEffectBegin()
    {
        #region
        pos_tmp += pos_add;
        if (power_direct == 1)
        {
            transform.position = new Vector3(transform.position.x, pos_tmp, 0);
        }
        else
        {

            transform.position = new Vector3(pos_tmp, transform.position.y, 0);
        }
        Rot += Rot_add;
        transform.eulerAngles = new Vector3(0, 0, Rot);
        Scale -= Scale_add;
        transform.localScale = new Vector3(Scale, Scale, Scale);
        // The loop ends once the scale falls below 0.01, even if it has gone negative.
        if (Scale < 0.01f)
        {
            RemoveEnterFrame();
            Dispose();
        }
        #endregion
    }

    public void Dispose()
    {
        base.Dispose();
        Destroy(gameObject);
    }
}
