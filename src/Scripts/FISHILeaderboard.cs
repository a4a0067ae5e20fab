/*
 * Wraps a leaderboard so a loaded score can update the stored high score for one slot.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class FISHILeaderboard  {

    private ILeaderboard m_Leaderboard;
    private int index;
    public FISHILeaderboard (ILeaderboard m_Leaderboard) {
        this.m_Leaderboard = m_Leaderboard;
	}

    public int Index
    {
        set { index = value; }
        get { return index; }
    }

    public void SetId(string Id)
    {
        m_Leaderboard.id = Id;
    }
    public void SetUserFilter(string[] User)
    {
        m_Leaderboard.SetUserFilter(User);
    }
    public void LoadScores()
    {
        m_Leaderboard.LoadScores(OnHiScoresLoaded);
    }
    /// <summary>
    /// Index must be set before LoadScores; on success the user's score raises SubmitHighScore at
    /// that slot when it is higher, and is then passed to saveHighSore either way.
    /// </summary>
    private void OnHiScoresLoaded(bool success)
    {
        if (success)
        {
            int Score = (int)m_Leaderboard.localUserScore.value;
            if (Score > (int)GameData.SubmitHighScore[index])
            {
                GameData.SubmitHighScore[index] = Score;
            }
            GameData.saveHighSore(index, Score, false);
        }
    }
}
