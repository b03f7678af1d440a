using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the Facebook score or friend panel.
/// </summary>
public class DataFB : MonoBehaviour {

	public Image userPic;
	public Text userName;
	public int score;
}
