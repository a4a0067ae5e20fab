/*
 * A MonoBehaviour component whose init does nothing.
 */
using UnityEngine;

public class newRecord : MonoBehaviour
{
	public void init()
	{
	}
}
