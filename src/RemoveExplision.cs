/*
 * Destroys its own GameObject 1.5 seconds after Start, using a coroutine delay.
 */
using UnityEngine;
using System.Collections;

public class RemoveExplision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(Dispose()); 
	}
	
	IEnumerator Dispose( )
    {
        yield return new  WaitForSeconds( 1.5f);
     	Destroy(this.gameObject);
    }
}
