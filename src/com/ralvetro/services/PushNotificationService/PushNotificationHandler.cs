using UnityEngine;

namespace com.ralvetro.services.PushNotificationService {

	/// <summary>
	/// Keeps the tags the push service reads for this player; the push server is not part of the
	/// game.
	/// </summary>
	public class PushNotificationHandler {

		const string KEY_PLAYER_EXPERTISE = "pushTagPlayerExpertise";

		static PushNotificationHandler instance;

		public static PushNotificationHandler Instance {
			get {
				if (instance == null) {
					instance = new PushNotificationHandler();
				}
				return instance;
			}
		}

		/// <summary>
		/// The player's expertise is the best score.
		/// </summary>
		public void SetPlayerExpertise (int score) {
			PlayerPrefs.SetInt(KEY_PLAYER_EXPERTISE, score);
			Debug.Log("Push tag player_expertise = " + score);
		}
	}
}
