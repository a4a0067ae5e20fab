/*
 * Carries one score value as the payload of an event.
 */
using UnityEngine;

public class FlyEvent {
	public int Score ;
	public FlyEvent(int score) {
		Score = score;
	}
}
