using System;
using System.Collections.Generic;
using com.ralvetro.services.Analytics;
using UnityEngine;

/// <summary>
/// The scene's side of Facebook: starts FBManager, logs its results, reports a login to analytics and
/// fills the score and friend rows.
/// </summary>
public class FBActionHandler : MonoBehaviour {

	public static FBActionHandler Instance;

	public string appLinkId = CONSTANT.FB_APP_LINK;
	public string fbShareImageLink = CONSTANT.FB_IMAGE;
	public int giftAmount = 10;
	public string giftId = IStoreIDS.VIRTUAL_CURRENCY;

	public DataFB[] scoreRows;
	public DataFB[] friendRows;

	void Awake () {
		Instance = Instance == null ? this : Instance;
	}

	void Start () {
		FBManager.Instance.InitFB();
	}

	public static void FireFBEvent (FB_EVENTS fbEvent) {
		Debug.Log("Facebook event: " + fbEvent);
		if (fbEvent == FB_EVENTS.LOGIN_SUCCESS) AnalyticsService.Report("Facebook_Logged_In");
	}

	public void LoadScorePanel () {
		FillRows(scoreRows, FBManager.Instance.scoresList);
	}

	public void LoadFriends () {
		FillRows(friendRows, FBManager.Instance.friendList);
	}

	/// <summary>
	/// A score entry names its player under "user"; a friend entry is the player. Rows left over are
	/// hidden.
	/// </summary>
	void FillRows (DataFB[] rows, List<object> entries) {
		for (int i = 0; i < rows.Length; i++) {
			rows[i].gameObject.SetActive(i < entries.Count);
			if (i >= entries.Count) {
				continue;
			}
			Dictionary<string, object> entry = (Dictionary<string, object>)entries[i];
			Dictionary<string, object> user = entry.ContainsKey("user") ? (Dictionary<string, object>)entry["user"] : entry;
			rows[i].userName.text = user["name"] + string.Empty;
			rows[i].score = entry.ContainsKey("score") ? Convert.ToInt32(entry["score"]) : 0;
		}
	}

	public void ShareScoreOnFB (int score) {
		FBManager.Instance.ShareScoreOnFB((bool success) => {}, score);
	}
}
