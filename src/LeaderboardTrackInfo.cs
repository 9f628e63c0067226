/*
 * One leaderboard row that hides itself in Awake; Init then fills its track name and formatted
 * score and shows it.
 */
using UnityEngine;
using UnityEngine.UI;



	public class LeaderboardTrackInfo : MonoBehaviour
	{
		[SerializeField]
		private Text trackNameText;
		[SerializeField]
		private Text scoreText;

		private void Awake()
		{
			gameObject.SetActive(false);
		}

		public void Init(string _trackName, int _bestScore)
		{
			trackNameText.text = _trackName;
			scoreText.text = Strings.Score(_bestScore);

			gameObject.SetActive(true);
		}
	}
