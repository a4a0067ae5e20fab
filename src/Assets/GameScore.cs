/*
 * Wraps a GameScoreScript counter: init prepares it, SetScore and GetScore pass through to it, and
 * Dispose destroys the display.
 */
using LitJson;
using UnityEngine;

public class GameScore : Sprite
{
	public GameScoreScript Num;

    public void init()
    {
        Num.init();

    }

    public void SetScore(int Score)
    {
        Num.setNumber(Score);
    }

    public int GetScore()
    {
        return Num.crrrentScore;
    }

    public void Dispose()
    {

        base.Dispose();
        Destroy(gameObject);
		
    }
    
}
