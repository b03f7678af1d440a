using UnityEngine;

namespace Unity.Lang {

	public static class Utils {

		/// <summary>
		/// A stored count, such as the store's balance of an item.
		/// </summary>
		public static int GetInt (string key) {
			return PlayerPrefs.GetInt(key);
		}

		/// <summary>
		/// Opens the address.
		/// </summary>
		public static void OpenURL (string url) {
			Application.OpenURL(url);
		}
	}
}
