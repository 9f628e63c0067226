using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class LeaderboardManager : MonoBehaviour
{
	[SerializeField]
	private Transform scoresPanel;
	[SerializeField]
	private Text totalScoreText;

	[SerializeField]
	private Transform worldRankingPanel;
	[SerializeField]
	private Text worldRankingText;

	[SerializeField]
	private string leaderboardId = "best_scores";

	[SerializeField]
	private Dictionary<string, int> trackName_bestScore_Dict = new Dictionary<string, int>();

	/// <summary>
	/// The world ranking panel stays hidden until SetWorldRanking gets a positive rank. The
	/// dictionary has to be filled before SetLeaderboardTrackInfo reads it.
	/// </summary>
	private void Start()
	{
		worldRankingPanel.gameObject.SetActive(false);

		SetTrackName_BestScore_Dict();

		SetLeaderboardTrackInfo();
		GetLeaderboardRanking();
	}

	/// <summary>
	/// Builds one entry per TrackName that has database tracks. The key is the localized world name
	/// of the first matching track plus the localized track name, and the value is the highest best
	/// score among tracks sharing that name. A repeated key would make Add throw.
	/// </summary>
	void SetTrackName_BestScore_Dict()
	{
		foreach(TrackName _trackName in System.Enum.GetValues(typeof(TrackName)))
		{
			var _tracks = Database.Instance.allTracks.FindAll(x => x.track.trackName == _trackName);

			List<int> _totalBestScore_per_trackList = new List<int>();
			foreach(var _trackSO in _tracks)
			{
				// Every database track needs a progress entry with the same id, otherwise Find
				// yields null and reading bestScore throws.
				_totalBestScore_per_trackList.Add(GameProgress.instance.AllData.tracks.Find(x => x.id == _trackSO.track.jsonProperties.id).bestScore);
			}

			if(_totalBestScore_per_trackList.Count == 0) //if there is no track unlocked bu player
				continue;
			
			// For example, best scores 300, 1000 and 450 give the entry 1000.
			int _maxTotalBestScore = Mathf.Max(_totalBestScore_per_trackList.ToArray());

			trackName_bestScore_Dict.Add( TinyLocalization.LocalizationManager.Instance.GetLocalizedText(_tracks[0].track.worldName.ToString()) + " " + TinyLocalization.LocalizationManager.Instance.GetLocalizedText(_trackName.ToString()),
										_maxTotalBestScore );		//London/ American GP's totalBestScore-> 1000
		}
	}

	void SetLeaderboardTrackInfo()
	{
		// Inactive children are included because each row hides itself in Awake. The panel needs
		// at least as many rows as dictionary entries, or indexing runs out of range.
		LeaderboardTrackInfo[] _trackInfos = scoresPanel.GetComponentsInChildren<LeaderboardTrackInfo>(true);
    	int _totalBestScore = 0;
		int i = 0;
    	// Rows are filled highest score first, and the total is the plain sum, e.g. 1000 + 800 =
    	// 1800.
    	var _result = trackName_bestScore_Dict.OrderByDescending(pair => pair.Value);
	   	foreach (KeyValuePair<string, int> entry in _result)
		{
	        _trackInfos[i].Init(entry.Key, entry.Value);
			i++;
			_totalBestScore += entry.Value;
	    }

		SetTotalBestScoreText(_totalBestScore);
	}

	private void SetTotalBestScoreText(int totalBestScore)
	{
		totalScoreText.text = Strings.Score(totalBestScore);
	}

	public void GetLeaderboardRanking()
	{
		if(GooglePlayServices.isAuth())
		{
			Social.LoadScores(leaderboardId, scores =>
			{
				foreach(var score in scores)
				{
					if(score.userID == Social.localUser.id)
					{
						SetWorldRanking(score.rank, score.value);
					}
				}
			});
		}
	}

	/// <summary>
	/// A rank of zero or less leaves the panel hidden.
	/// </summary>
	void SetWorldRanking(int _rank, long _score)
	{
		if(_rank > 0)
		{
			worldRankingPanel.gameObject.SetActive(true);
			worldRankingText.text = _rank.ToString();
		}
	}

}
