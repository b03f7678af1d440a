using UnityEngine;

/// <summary>
/// The fortune wheel's needle: tilted forward while the wheel spins fast, turned back as it slows.
/// </summary>
public class Niddle : MonoBehaviour {

	public static Niddle instance;

	public bool niddleResponsive;

	Vector3 forwardRotation = new Vector3(0, 0, 20);

	void Awake () {
		instance = instance == null ? this : instance;
	}

	public void TakeNeedleForward () {
		niddleResponsive = true;
		Helper.instance.RotateTo(gameObject, forwardRotation, 0.1f);
	}

	public void BringNeedleBack () {
		Helper.instance.RotateTo(gameObject, Vector3.zero, 0.3f);
	}
}
