/*
 * Every 0.2 seconds shows 1 / deltaTime rounded up, so a 0.0167 s frame reads 60.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPS : MonoBehaviour
{
	public Text FPS_Text;

	void Start ()
	{
		InvokeRepeating ("ShowFPS", 0, 0.2f);
	}

	void ShowFPS ()
	{
		FPS_Text.text = Mathf.CeilToInt(1 / Time.deltaTime).ToString();
	}
}
