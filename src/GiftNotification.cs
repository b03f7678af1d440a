/*
 * Shows gift popups from a single notifier that persists across scenes, since later copies destroy
 * themselves in Awake. Each call builds and fills a popup, then a coroutine waits according to the
 * pending count, lowers it, fires the gift-received event and shows the popup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GiftNotification : MonoBehaviour {

	public static GiftNotification Instance;
	public GameObject GiftPopup;
	private int count = 0;

	void Awake(){
		if(Instance == null){ 
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}else{
			Destroy(this.gameObject);
		}
	}
	
	public void ShowGiftNotif(string name, Sprite image, int giftCount)
	{
		count ++;
		GameObject MainClone = Instantiate(GiftPopup);
		GiftPopup go = MainClone.GetComponent<GiftPopup>();
		go.transform.SetParent(Instance.transform);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.transform.localEulerAngles = Vector3.zero;
		go.userName.text = name;
		go.userPic.sprite = image;
		go.giftStar.text = giftCount + string.Empty;
		StartCoroutine(EnableGiftPopup(go.gameObject));
	}

	IEnumerator EnableGiftPopup(GameObject go)
	{
		// Delay uses the count of popups still waiting: gifts received together wait 3s, 6s, 9s.
		yield return new WaitForSeconds(count * 3f);
		count --;
		FBActionHandler.FireFBEvent(FB_EVENTS.GIFT_RECEIVE_SUCCESS);
		// The popup may have been destroyed during the wait, and Unity's null check then skips
		// activating it.
		if(go)
		{
			go.SetActive(true);
		}
	}
}
