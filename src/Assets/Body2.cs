/*
 * Clones the Body_link prefab at the given index as a child of this sprite, and positions the
 * sprite through SetFlashPostion.
 */
using LitJson;
using UnityEngine;

public class Body2 : Sprite
{

    public GameObject[] Body_link;

    private GameObject PartObj;


    // Use this for initialization
    public void init(int index)
    {

        // init needs index within Body_link's range, and each call adds one more clone as a child.
        PartObj = Instantiate(Body_link[index]) as GameObject;

        PartObj.transform.parent = transform;
    }

    public void draw(float xx, float yy)
    {
        SetFlashPostion(xx, yy);
    }
}
