/*
 * Holds the sharing link, image and page links, and the store rating page as string constants for
 * other code.
 */
using UnityEngine;

public class CONSTANT {

	

	public const  string FB_APP_LINK="https://fb.me/YOUR_APP_LINK_ID";
	public const  string FB_IMAGE="https://www.gamestudio.example/common/fb/dove.png";
	public const  string FB_PAGE_LINK="https://www.facebook.com/ExampleGameStudio";
	public const  string FB_PAGE_LINK_W_APP="https://www.facebook.com/ExampleGameStudio";
	public const  string RATE_URL = "https://play.google.com/store/apps/details?id=com.examplegamestudio.ringle";


	
}
