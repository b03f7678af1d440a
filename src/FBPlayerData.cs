/*
 * Serializable record of one Facebook player's score, id, name and picture, plus a static rank
 * shared by all, starting at -1.
 */
using Facebook.Unity;
using UnityEngine;

[System.Serializable]
public class FBPlayerData {
	
	public static int userRank = -1;
	[SerializeField] public string score;
	[SerializeField] public string id;
	[SerializeField] public string name;
	[SerializeField] public Sprite profilePic;

	public FBPlayerData()
	{
		profilePic = new Sprite();
	}
}
