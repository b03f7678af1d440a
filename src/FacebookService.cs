/*
 * Holds Facebook link and message constants. Its one method opens the page link through
 * Utils.OpenURL.
 */
using UnityEngine;
using System;
using Unity.Lang;
using Framework;

public class FacebookService : MonoBehaviour
{
    public const string FB_APP_LINK = "https://fb.me/FB_APP_ID_PLACEHOLDER";
    public const string FB_PHOTO_LINK = "https://www.studio.example/common/fb/dove.png";
    public const string FB_CYRAVAN_PAGE_LINK = "https://www.facebook.com/ExampleStudioPage";
    public const string FB_GAME_PAGE_LINK = "https://www.facebook.com/ExampleStudioPage"; 
    public const string messageTitle = "Title";
    public const string messageDescription = "Short Description";
    static Uri appURL;
    static Uri photoURL;

    /// <summary>
    /// Static, so a button can call it without an instance in the scene.
    /// </summary>
    public static void LikeCyravanOnFacebook()
    {
        Utils.OpenURL(FB_CYRAVAN_PAGE_LINK);
    }
}
