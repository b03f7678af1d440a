/*
 * Shows and hides a prize popup: BeginYouWin activates the root and the child named after the
 * prize, then scales up; EndYouWin scales down, then hides both.
 */
using UnityEngine;
using com.ralvetro.services.Analytics;

public class YouWin : MonoBehaviour
{
	public static YouWin instance;
	public GameObject components;

	string nameOfWonValue;

	void Awake()
	{
		// Keeps the first instance if Awake runs on several objects.
		instance = instance == null ? this : instance;
		Init();
	}

	void Init()
	{
		components.transform.localScale = Vector3.zero;
		components.SetActive(false);
	}

	public void BeginYouWin(string name)
	{
		components.SetActive(true);
		nameOfWonValue = name;
		components.transform.FindChild(nameOfWonValue).transform.gameObject.SetActive(true);

		Helper.instance.ScaleTo(components, Vector3.zero, Vector3.one, 0.2f);
	}

	public void EndYouWin()
	{
		// There is nothing to close when the popup was never opened.
		if (!components.activeInHierarchy) return;

		Helper.instance.ScaleTo(components, Vector3.one, Vector3.zero, 0.2f, delegate
		{
			components.transform.FindChild(nameOfWonValue).transform.gameObject.SetActive(false);
			components.SetActive(false);
		});

	}
}
