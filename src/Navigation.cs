using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene of each UI manager: gameplay, fortune wheel, character shop and language.
/// </summary>
public class Navigation : MonoBehaviour {

	public static Navigation instance;

	/// <summary>
	/// The other scenes follow the gameplay scene in the build, in this order.
	/// </summary>
	public enum LEVEL {
		GAMEPLAY,
		FORTUNE_WHEEL,
		PURCHASE,
		LANGUAGE
	}

	void Awake () {
		instance = instance == null ? this : instance;
	}

	public void LoadLevel (LEVEL level) {
		SceneManager.LoadScene(level == LEVEL.GAMEPLAY ? Scenes.GamePlay : (int)level);
	}
}
