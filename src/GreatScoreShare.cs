/*
 * Shows a one-time share pop-up once the score reaches greatScore. IsToShowGreatScorePopUp saves a
 * PlayerPrefs key and marks the pop-up pending, and a later Start of this component clears the
 * flag and opens the pop-up. While the saved key exists the pop-up is never offered again.
 */
using UnityEngine;

public class GreatScoreShare : MonoBehaviour {

    public const string KEY_GREAT_SCORE = "keyGreatScore";
    public const int greatScore         = int.MaxValue;

    public static bool isGreatScorePopUpPending = false;

	void Start () {
		if(isGreatScorePopUpPending) {

            isGreatScorePopUpPending = false;

            Notification.Notify.HideProgressBar();
			Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.share)),
			                              Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.wow_panda)),
			                              Notification.TYPE.DOING_GREAT);
		}
	}

    public static bool IsToShowGreatScorePopUp() {

        if(ScoreManager.score >= greatScore) {

            if(!PlayerPrefs.HasKey(KEY_GREAT_SCORE)) {

                PlayerPrefs.SetInt(KEY_GREAT_SCORE, 1);

                isGreatScorePopUpPending = true;
                return true;

            }
            return false;
        }
        return false;
    }
}
