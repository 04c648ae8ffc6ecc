/*
 * ScoreData carries one leaderboard entry. LeaderboardScore writes it into a row: rank, picture,
 * name, time rendered from milliseconds, and a medal sprite looked up by index. Setup chooses
 * between the normal fill and the new-best fill, which also tints the rank and time.
 */
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreData
{
    public int _ranking;
    public int _oldRanking;
    public Texture2D _profilePicture;
    public string _username;
    public long _scoreValueMilliseconds;
    public bool _userScore;
    public int _medalValue;

    public int _numLevelsCompleted;

    /// <summary>
    /// Both the full constructor and Setup set this. An entry built with the empty constructor
    /// stays false until Setup runs.
    /// </summary>
    public bool _init;

    // The raw leaderboard score, before it is turned into a time (_scoreValueMilliseconds).
    public int score;

    public ScoreData()
    {
    }

    // Readies the entry for display and hands it on.
    public ScoreData Setup()
    {
        _init = true;
        return this;
    }

    public ScoreData(int ranking, int oldRanking, Texture2D profilePicture, string username, long scoreValueInMilliseconds, int medalValue, bool userScore, int numLevelsCompleted = -1, bool found = true)
    {
        _ranking = ranking;
        _oldRanking = oldRanking;
        _profilePicture = profilePicture;
        _username = username;
        _scoreValueMilliseconds = scoreValueInMilliseconds;
        _medalValue = medalValue;
        _userScore = userScore;
        // An entry that was not found always records 0 levels completed, whatever was passed.
        if(found)
            _numLevelsCompleted = numLevelsCompleted;
        else
            _numLevelsCompleted = 0;
        _init = true;
    }
}

public class LeaderboardScore : MonoBehaviour
{
    public TextMeshProUGUI _ranking;
    public RawImage _profilePicture;
    public TextMeshProUGUI _username;
    public Image _medal;
    public TextMeshProUGUI _scoreValue;
    public Color defaultColor;
    public Color highlightedColor;
    public Color newBestScoreColor;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public async void SetScore(ScoreData newData) {

        Texture2D profilePictureToShow = newData._profilePicture;

        _ranking.text = newData._ranking.ToString();
        _profilePicture.texture = profilePictureToShow;
        _username.text = newData._username;
        _scoreValue.text = ScoreRenderer.RenderScore(newData._scoreValueMilliseconds);
        // _medalValue indexes the sprite array directly, so it must be within its range.
        _medal.sprite = GameManager.Instance.MedalSprites[newData._medalValue];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetNewBestScore(ScoreData newData)
    {
        _ranking.text = newData._ranking.ToString();
        // SetScore does not reset colours, so a reused row keeps the new-best colours until
        // SetTextColor is called.
        _ranking.color = newBestScoreColor;
        _profilePicture.texture = newData._profilePicture;
        _username.text = newData._username;
        _scoreValue.text = ScoreRenderer.RenderScore(newData._scoreValueMilliseconds);
        _scoreValue.color = newBestScoreColor;
        _medal.sprite = GameManager.Instance.MedalSprites[newData._medalValue];
    }

    // Shows an entry: the player's own entry, when it is a new best, in the new best colours.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Setup(ScoreData newData, int highestRanking, int userRanking, bool levelRush, bool newScore = false, bool displayConversion = false, bool skipNewScoreInitalDelay = false)
    {
        // All four must hold. For example, a new score for the user's own entry at rank 3, with
        // the user ranked 3 and the highest ranking 5, is shown as a new best.
        if (newScore && newData._userScore && newData._ranking == userRanking && userRanking <= highestRanking)
        {
            SetNewBestScore(newData);
        }
        else
        {
            SetScore(newData);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTextColor(Color textColor)
    {
        // The medal and picture are never tinted.
        _ranking.color = textColor;
        _username.color = textColor;
        _scoreValue.color = textColor;
    }
}
