using UnityEngine;

/// <summary>
/// Shares the last score with the store link through the Android bridge.
/// </summary>
public class ShareService : MonoBehaviour {

	public static ShareService instance;

	void Awake () {
		instance = instance == null ? this : instance;
	}

	public void Share () {
		string message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.just_managed_a_score));
		message = message.Replace("100", Stats.GetLastGamePlayScore().ToString());
		NativeActivity.ShareText(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), message + " " + CONSTANT.RATE_URL);
	}
}
