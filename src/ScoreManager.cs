using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the run's score and the rubies picked up in it, and shows both during play.
/// </summary>
public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;

	public static int score;

	public static Action OnScoreIncreased = delegate{};
	public static Action OnStarIncreased = delegate{};

	public Text UIScore;
	public Text UIStar;

	/// <summary>
	/// Rubies picked up in this run; Stats records them as the run's stars.
	/// </summary>
	public int star;

	void Awake () {
		instance = instance == null ? this : instance;
		// Each load of the gameplay scene starts a new run from zero.
		score = 0;
	}

	public void UpdateScore (int amount) {
		score += amount;
		UIScore.text = score.ToString();
		OnScoreIncreased();
	}

	public void UpdateStar () {
		star++;
		IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 1);
		UIStar.text = star.ToString();
		OnStarIncreased();
	}
}
