/*
 * Holds the collision objects of one level piece, and Dispose releases them and destroys the
 * piece.
 */
using UnityEngine;

public class Field : Sprite
{
    

	public GameObject[] areas;

    public void Dispose()
    {
		areas = null;

		base.Dispose();

		Destroy (gameObject);
    }

}
