/*
 * Popup showing a user's name, picture and star text, and able to destroy itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPopup : MonoBehaviour {
	public static GiftPopup Instance;

	public Text userName;
	public Image userPic;
	public Text giftStar;

	void Awake () 
	{
		// Each newly woken popup replaces the static reference.
		Instance = this;
	}

	void Start () 
	{
		
	}
	
	public void DeleteSelf()
	{
		Destroy (this.gameObject);
	}
}
