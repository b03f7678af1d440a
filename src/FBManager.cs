/*
 * Wraps the Facebook Unity SDK for the game: initialization, login, profile and app-link lookup,
 * sharing, gift, challenge and invite requests, and reading and posting scores. Results are kept
 * in properties such as ProfileName, ID, AppLinkURL, scoresList and friendList, and reported
 * through FBActionHandler.FireFBEvent. InitFB must run first. Its completion handler SetInit, or
 * AuthCallBack after LogInFB, calls GetProfile, whose callbacks fill the profile fields and the
 * AppLinkURL that Share and Invite later need. Gift, challenge and non-user invite requests first
 * probe the Graph API through CheckFBNet and only send when the probe succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using Facebook.Unity;
using SimpleJSON;
using FBIntegration;
using Object = UnityEngine.Object;

public class FBManager :MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance; Awake overwrites it with whichever FBManager component woke
	/// last.
	/// </summary>
	private static FBManager _instance;
	public bool IsLoggedIn{get;set;}
	/// <summary>
	/// True while a CheckFBNet probe is in flight; cleared in the probe's callback.
	/// </summary>
	private bool isFBChecking = false;
	public string ProfileName{get;set;}
	public string ID{get;set;}
	public string Score{get;set;}
	public Sprite ProfilePic{get;set;}
	public string AppLinkURL{get;set;}
	public List<object> scoresList{get;set;}
	public List<object> friendList{get;set;}
	public static bool fbInitCalled = false;
	
	#region Properties
	/// <summary>
	/// Lazily creates a "FBManager" GameObject when no instance exists. AddComponent runs Awake at
	/// once, which assigns _instance, so the getter can return it in the same call.
	/// </summary>
	public static FBManager Instance {
		get {
			if(_instance == null)
			{
				GameObject fbManager = new GameObject("FBManager");
				fbManager.AddComponent<FBManager>();

			}
			return _instance;
		}
	}
	
	public List<object> invitableFriendList{get;set;}
	#endregion
	
	void Awake()
	{
		// Keeps the manager, and the SDK callbacks bound to it, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);

		_instance = this;
	}


	#region Login Based Functions
	/// <summary>
	/// An empty appID lets the SDK use its own configured app ID; any other value is passed
	/// explicitly. SetInit runs when initialization completes. If initialization already happened,
	/// the else branch only refreshes IsLoggedIn.
	/// </summary>
	public void InitFB(string appID = "") {
		if (!FB.IsInitialized)
		{
			if(appID == string.Empty)
			{

				FB.Init(() => SetInit(), OnHideUnity);
			}
			else
			{
				FB.Init(appID, true, true, true, false, false, null, "en_US",  OnHideUnity, ()=>SetInit() );	
			}
		}
		else
		{
			// Already initialized, signal an app activation App Event
			IsLoggedIn = FB.IsLoggedIn;
			FB.ActivateApp();
		}
	}
	
	/// <summary>
	/// Probes connectivity with a small /me request and reports true only when the result is
	/// neither cancelled nor an error. While a probe is in flight, further calls return at once and
	/// their callbacks are never invoked, so callers must not wait on them.
	/// </summary>
	public void CheckFBNet(Action<bool> success)
	{
		if(isFBChecking)
			return;
		isFBChecking = true;
		FB.API("/me?fields=first_name", HttpMethod.GET,  (IGraphResult result)=>
           {
				// Cleared before invoking the callback so that the callback itself may start a new
				// probe.
				isFBChecking = false;
				if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
				{
					success(false);
				}
				else
				{
					success(true);
				}
			});
	}
	
	public void LogInFB()
	{
		// Read permissions only; publish permission is requested separately in AuthCallBack after
		// login succeeds.
		var perms = new List<string>(){"public_profile","user_friends"};
		FB.LogInWithReadPermissions(perms, this.AuthCallBack);
	}
	
	/// <summary>
	/// Handles the login dialog result. Connection-type errors fire CONNECTION_FAILURE and then
	/// LOGIN_FAILED as well. On success, LOGIN_SUCCESS is not fired here; it comes from
	/// DisplayUsername once GetProfile's /me request returns.
	/// </summary>
	void AuthCallBack(ILoginResult result) {
		if (result.Error != null)
		{
			if(result.Error.Contains("CONNECTION_FAILURE")
			   || result.Error.Contains("ERR_NAME_NOT_RESOLVED")
			   || result.Error.Contains("ERR_INTERNET_DISCONNECTED"))
			{
				FBActionHandler.FireFBEvent(FB_EVENTS.CONNECTION_FAILURE);
			}
			FBActionHandler.FireFBEvent(FB_EVENTS.LOGIN_FAILED);
			Instance.IsLoggedIn = false;
			
		}
		else if (FB.IsLoggedIn)
		{
			IsLoggedIn = true;
			GetProfile();
			// If the token lacks publish_actions, a second login asks for it. That callback only
			// logs, so a refusal does not change IsLoggedIn.
			if(!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
			{
				Debug.Log("publish action not found");
				var publishPermissions = new List<string>(){"publish_actions"};
				FB.LogInWithPublishPermissions(publishPermissions, lresult =>
				                               {
					Debug.Log("publish "+result);
				});
			}
		}
		else
		{
			Debug.Log("FB is not logged in");
			Instance.IsLoggedIn = false;
			FBActionHandler.FireFBEvent(FB_EVENTS.LOGIN_FAILED);
		}
	}
	
	/// <summary>
	/// Init completion handler: a session restored from an earlier login triggers GetProfile just
	/// as a fresh login does.
	/// </summary>
	void SetInit()
	{
		if (FB.IsLoggedIn)
		{
			Debug.Log("FB is logged in");
			GetProfile();
			// Signal an app activation App Event
			FB.ActivateApp();
		}
		else
		{
			Debug.Log("FB is not logged in");
		}
		IsLoggedIn = FB.IsLoggedIn;
	}
	
	/// <summary>
	/// Called by the SDK when its UI hides or reveals the game. A timeScale of 0 freezes time-based
	/// updates, and returning always sets it to 1 rather than to any earlier value.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	public void FetchUserID()
	{
		FB.API("/me?fields=first_name", HttpMethod.GET, this.InstertUserID);
	}
	
	/// <summary>
	/// Stores the name and id without firing events; concatenating with "" turns each value into a
	/// string. On error, the old values are kept.
	/// </summary>
	public void InstertUserID(IResult result)
	{
		if (result.Error == null)
		{
			ProfileName = "" + result.ResultDictionary["first_name"];
			ID = "" + result.ResultDictionary["id"];
		}
	}
	
	/// <summary>
	/// Starts two independent requests. DisplayUsername fills the profile and reports login success
	/// or failure, while DealWithAppLink sets AppLinkURL; their callbacks may arrive in either
	/// order.
	/// </summary>
	public void GetProfile()
	{
		FB.API("/me?fields=first_name", HttpMethod.GET, this.DisplayUsername);
		FB.GetAppLink(this.DealWithAppLink);
	}
	
	public void CheckNetConnection()
	{
		FB.API("/me?fields=first_name", HttpMethod.GET, this.GetUserInfo);
	}
	
	/// <summary>
	/// Fires HOST_FOUND on success and UNKNOWN_HOST only for errors naming UnknownHostException;
	/// any other error fires nothing.
	/// </summary>
	void GetUserInfo(IResult result)
	{
		if (result.Error == null )
		{
			FBActionHandler.FireFBEvent(FB_EVENTS.HOST_FOUND);
		}
		else if(result.Error.Contains("UnknownHostException"))
		{
			FBActionHandler.FireFBEvent(FB_EVENTS.UNKNOWN_HOST);
		}
	}
	
	/// <summary>
	/// When the SDK returns no app link, falls back to FBActionHandler's appLinkId, so AppLinkURL
	/// is set either way.
	/// </summary>
	void DealWithAppLink(IAppLinkResult result)
	{
		if(!String.IsNullOrEmpty(result.Url))
		{
			AppLinkURL = "" +result.Url+"";
			Debug.Log(AppLinkURL);
		}
		else
			AppLinkURL = FBActionHandler.Instance.appLinkId;
	}

	/// <summary>
	/// Callback of GetProfile. A failed /me request is treated as a failed login and clears
	/// IsLoggedIn.
	/// </summary>
	void DisplayUsername(IResult result)
	{
		if (result.Error == null)
		{
			ProfileName = "" + result.ResultDictionary["first_name"];
			
			ID = "" + result.ResultDictionary["id"];
		
			FBActionHandler.FireFBEvent(FB_EVENTS.LOGIN_SUCCESS);
		}
		else
		{
			Instance.IsLoggedIn = false;
			FBActionHandler.FireFBEvent(FB_EVENTS.LOGIN_FAILED);
			Debug.Log("user name error "+result.Error);
		}
	}

	/// <summary>
	/// Sprite.Create needs the texture to be at least 128 by 128 pixels, because the rect starts at
	/// its lower-left corner; the zero pivot also sits at the lower-left.
	/// </summary>
	void DisplayProfilePic(IGraphResult result)
	{
		if (result.Texture != null)
		{
			ProfilePic = Sprite.Create (result.Texture, new Rect (0, 0, 128, 128), new Vector2 ());
		}
	}
	#endregion
	#region Feed Functions
	/// <summary>
	/// AppLinkURL must already be set by DealWithAppLink, because the Uri constructor rejects null.
	/// </summary>
	public void Share()
	{
		FB.FeedShare(string.Empty, new Uri(AppLinkURL), "Hello this is the title", 
		             "This is the caption", "Check out this game", new Uri(FBActionHandler.Instance.fbShareImageLink), 
		             string.Empty, ShareCallback);
	}
	
	/// <summary>
	/// Only logs. It checks cancellation first, then error, then a non-empty raw result.
	/// </summary>
	void ShareCallback(IResult result) {
		if(result.Cancelled)
		{
			Debug.Log("Share Cancelled");
		}
		else if(!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Error on share!");
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log("Success on share");
		}
	}
	#endregion
	
	#region App Request
	
	public void Invite() {
		FB.Mobile.AppInvite(new Uri(AppLinkURL),
		                    new Uri(FBActionHandler.Instance.fbShareImageLink),
		                    InviteCallback);
	}
	
	/// <summary>
	/// Sends the gift id as request data, with a message made of the gift amount plus the localized
	/// currency name. A failed connectivity probe fires GIFT_SEND_FAILED without opening any
	/// dialog.
	/// </summary>
	public void SendGift(List<string> IDs = null) {
		Instance.CheckFBNet((bool success) =>
		                    {
					if(success)
					{
							string message = FBActionHandler.Instance.giftAmount + " "+ Localize.Instance. GetTextValue(Localize.GetMemberName( () => Messages.currency));
							string data = FBActionHandler.Instance.giftId;
							string title = Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.send_gift));

							FB.AppRequest(message, OGActionType.SEND, data,	IDs, string.Empty,title, SendGiftCallback);
					}
					else
					{
					  FBActionHandler.FireFBEvent(FB_EVENTS.GIFT_SEND_FAILED);
              		}	
				});

	}
	
	/// <summary>
	/// Reads the outcome from keys in the result dictionary, checked in the order cancelled, error,
	/// request; if none is present, no event fires.
	/// </summary>
	void SendGiftCallback(IAppRequestResult result) {
		object obj = null;
		if (result.ResultDictionary.TryGetValue ("cancelled", out obj)) {
			FBActionHandler.FireFBEvent(FB_EVENTS.GIFT_SEND_CANCELLED);
		}  
		else if (result.ResultDictionary.TryGetValue ("error", out obj)){
			FBActionHandler.FireFBEvent(FB_EVENTS.GIFT_SEND_FAILED);
		}
		else if (result.ResultDictionary.TryGetValue ("request", out obj)){
			FBActionHandler.FireFBEvent(FB_EVENTS.GIFT_SEND_SUCCESS);
		}
	}

	/// <summary>
	/// Replaces length characters starting at index, clamped to the end of the string. Example:
	/// "Scored 100!" with index 7, length 3 and "250" gives "Scored 250!"; on "ab100" with index 3,
	/// only the two remaining characters are removed.
	/// </summary>
	public string Replace100(string str, int index, int length, string replace)
	{
		return str.Remove(index, Math.Min(length, str.Length - index)).Insert(index, replace);
	}

	/// <summary>
	/// Puts the score in place of the first "100" in the localized score message; a score of 0
	/// switches to the download message instead. The share callback fires SHARE_CANCELLED or
	/// SHARE_FAILED before calling success(false). On success it calls success(true) before firing
	/// SHARE_SUCCESS.
	/// </summary>
	public void ShareScoreOnFB(Action<bool> success, int score)
	{
		string message = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.just_managed_a_score));
		message = Replace100(message, message.IndexOf("100"), 3, score.ToString());
		if(score == 0)
		{
			message = Localize.Instance.GetTextValue(Localize.GetMemberName(()  => Messages.download_this_amazing_game));
		}

		FB.ShareLink(new Uri(FBActionHandler.Instance.appLinkId),
				     Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.shared_title)),
		             message,
		             new Uri(FBActionHandler.Instance.fbShareImageLink),
		             delegate(IShareResult result) {
						if(result.Cancelled)
						{
							FBActionHandler.FireFBEvent(FB_EVENTS.SHARE_CANCELLED);
						}
						else if(!string.IsNullOrEmpty(result.Error))
						{
							FBActionHandler.FireFBEvent(FB_EVENTS.SHARE_FAILED);
						}

						if(result.Cancelled || !string.IsNullOrEmpty(result.Error))
						{
							success(false);
						}
						else
						{
							success(true);
							FBActionHandler.FireFBEvent(FB_EVENTS.SHARE_SUCCESS);
						}
					}
		             );

	}
	
	public void RequestChallenge(List<string> IDs = null, int highScore = 0) {
		string data = string.Empty;
		string message = Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.just_managed_a_score));
		message = Replace100(message, message.IndexOf("100"), 3, highScore.ToString());
		string title = Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.challenge));
		// Challenge data is a JSON object; a highScore of 480 gives {"challenge_score":480}.
		data = "{\"challenge_score\":"+highScore+"}";
		Instance.CheckFBNet((bool success) =>
		                    {
								if(success)
								{
									// IDs are the recipients; the message carries the score text
									// and the data carries the challenge score.
									FB.AppRequest(message
									              , IDs
									              , null
									              , null
												  ,null
									              , data
									              , title
									              , AppRequestCallback);
								}
								else
								{
								       FBActionHandler.FireFBEvent(FB_EVENTS.CHALLENGE_FAILED);
							    }
							});
		
				
		
	}
	
	/// <summary>
	/// Error is checked before the dictionary keys; a result with neither cancelled nor request
	/// fires no event.
	/// </summary>
	void AppRequestCallback(IAppRequestResult result) {
		Debug.Log("AppRequestCallback");
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
			FBActionHandler.FireFBEvent(FB_EVENTS.CHALLENGE_FAILED);
			return;
		}
		object obj = null;
		if (result.ResultDictionary.TryGetValue ("cancelled", out obj)){
			
			Debug.Log("Request cancelled");
			FBActionHandler.FireFBEvent(FB_EVENTS.CHALLENGE_CANCELLED);
		}  
		else if (result.ResultDictionary.TryGetValue ("request", out obj)){
			Debug.Log("Request sent");
			FBActionHandler.FireFBEvent(FB_EVENTS.CHALLENGE_SUCCESS);
		}
	}
	
	
	void InviteCallback(IResult result) {
		if(result.Cancelled)
		{
			Debug.Log("Invite Cancelled");
		}
		else if(!string.IsNullOrEmpty(result.Error) )
		{
			Debug.Log("Error on invite!");
		}
		else if(!string.IsNullOrEmpty(result.RawResult) )
		{
			Debug.Log("Success on Invite");
		}
	}
	
	/// <summary>
	/// Asks friends who do not use the app to install it, passing 30 as the recipient limit; a
	/// failed probe fires INVITE_FAILED.
	/// </summary>
	public void InviteNonAppUsers() {
		Instance.CheckFBNet((bool success) =>
		                    {
					if(success)
					{
							string message = Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.download_this_amazing_game));
							IEnumerable<object> filters = new List<object>() {"app_non_users"};
							string title = Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.invite_your_friends));
							FB.AppRequest(message, null, filters,null, 30, null, title,	 InviteAppUsersCallback);
					}
					else
					{
					    FBActionHandler.FireFBEvent(FB_EVENTS.INVITE_FAILED);
					}
				});
		
	}
	
	/// <summary>
	/// Unlike InviteNonAppUsers, sends without a connectivity probe and targets friends who already
	/// use the app.
	/// </summary>
	public void InviteAppUsers() {
		string message = Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.invite_your_friends));
		IEnumerable<object> filters = new List<object>() {"app_users"};
		FB.AppRequest(message, null, filters,
		              null
		              , null, null, null,
		              InviteAppUsersCallback);
		
		
	}
	
	void InviteAppUsersCallback(IAppRequestResult result) {
		if(result.Cancelled)
		{
			Debug.Log("Invite Cancelled");
			FBActionHandler.FireFBEvent(FB_EVENTS.INVITE_CANCELLED);
		}
		else if(!string.IsNullOrEmpty(result.Error) )
		{
			Debug.Log("Error on Invite!");
			FBActionHandler.FireFBEvent(FB_EVENTS.INVITE_FAILED);
		}
		else if(!string.IsNullOrEmpty(result.RawResult) )
		{
			FBActionHandler.FireFBEvent(FB_EVENTS.INVITE_SUCCESS);
			Debug.Log("Success on Invite");
		}
	}
	
	#endregion
	
	#region Social Function
	
	public void QueryScores()
	{
		FB.API("/app/scores?fields=score", HttpMethod.GET, ScoresCallback);
	}
	
	/// <summary>
	/// On success, stores the parsed scores, loads the score panel and fires FRIEND_SCORE_SUCCESS
	/// before chaining a /me/friends request. An error stops the chain, so the friend list is not
	/// refreshed.
	/// </summary>
	void ScoresCallback(IResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
			FBActionHandler.FireFBEvent(FB_EVENTS.FRIEND_SCORE_FAILED);
			return ;
		}

		scoresList = Util.DeserializeScores (result.RawResult);
		FBActionHandler.Instance.LoadScorePanel ();
		FBActionHandler.FireFBEvent(FB_EVENTS.FRIEND_SCORE_SUCCESS);

			FB.API ("/me/friends", HttpMethod.GET, FriendListCallback);
	}
	/// <summary>
	/// Parses the friend list with the same deserializer as the scores and fires
	/// FRIEND_LIST_SUCCESS before FBActionHandler loads the friends.
	/// </summary>
	void FriendListCallback(IResult result)
	{
		if(result.Error != null)
		{
			Debug.LogError(result.Error);
			FBActionHandler.FireFBEvent(FB_EVENTS.FRIEND_LIST_FAILED);
			return ;
		}
		friendList = Util.DeserializeScores (result.RawResult);
		FBActionHandler.FireFBEvent(FB_EVENTS.FRIEND_LIST_SUCCESS);
		FBActionHandler.Instance.LoadFriends ();
	}
	
	public void GetFriends()
	{
		// Asks for at most 10 friends, each with id, first name and a 128 by 128 picture.
		string query = "/me/friends?fields=id,first_name,picture.width(128).height(128)&limit=10";
		FB.API(query, HttpMethod.GET, GetFriendsCallback);
	}

	void GetFriendsCallback(IGraphResult result)
	{
		Debug.Log("GetFriendsCallback");
		if (result.Error != null)
		{
			Debug.LogError(result.Error);
			return;
		}
	}
	
	void checkSendScorePermission()
	{
		if(AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
		{
			Debug.Log("have publish actions");
		}
		else
		{
			Debug.Log("no publish actions");
		}
		
	}
	
	/// <summary>
	/// Posts a score only when it beats the player's stored score, and the read also overwrites
	/// ProfileName and ID from the first score entry. Example: with 120 stored, a score of 100 or
	/// 120 fires SCORE_SEND_FAILED without posting, while 150 is posted and fires
	/// SCORE_SEND_SUCCESS once the POST returns without error.
	/// </summary>
	public void SendScore(int score)
	{
		// query current score then compare then do post score (if score is better)
		// if not, done post score
		FB.API("/me/scores?fields=score", HttpMethod.GET, result=>
		   {
			if (result.Error != null)
			{
				FBActionHandler.FireFBEvent(FB_EVENTS.SCORE_SEND_FAILED);
				Debug.LogError(result.Error);
				return ;
			}
			JSONNode node = JSON.Parse(result.RawResult);
			// had score entry
			ProfileName = ""+ (string)node["data"][0]["user"]["name"];
			ID = ""+(string)node["data"][0]["user"]["id"];
			if(node["data"][0]["score"].AsInt >= score)
			{
				FBActionHandler.FireFBEvent(FB_EVENTS.SCORE_SEND_FAILED);
				return ;
			}
			
			Dictionary<string, string> scoreData = new Dictionary<string, string>();
			scoreData["score"] = ""+score;
			
			FB.API("/me/scores", HttpMethod.POST, result1=>
			   {
				if (result1.Error != null)
				{
				    FBActionHandler.FireFBEvent(FB_EVENTS.SCORE_SEND_FAILED);
					Debug.LogError(result1.Error);
					return ;
				}
				FBActionHandler.FireFBEvent(FB_EVENTS.SCORE_SEND_SUCCESS);
			}, scoreData);
		}
		               ); // API
	}
	
	
	#endregion
}
