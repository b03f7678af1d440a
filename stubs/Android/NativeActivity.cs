// Stand-in for the Android bridge (NativeActivity, AndroidPermission). Permissions start not
// granted; the alert dialog prints itself and answers with its accept button; a permission request
// grants it and raises OnPermissionGranted; a share prints what would be shared.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidPermission
{
	public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
}

public static class NativeActivity
{
	static readonly HashSet<string> granted = new HashSet<string>();

	public static Action<string> OnPermissionGranted = delegate { };
	public static Action<string> OnPermissionDeniedOnce = delegate { };
	public static Action<string> OnPermissionDeniedForever = delegate { };

	public static readonly List<string> Shared = new List<string>();

	public static bool IsPermitted(string permission) => granted.Contains(permission);

	public static void ShowAndroidAlertDialog(string title, string message, string positiveButton, string negativeButton, Action onPositive, Action onNegative)
	{
		Debug.Log("Android dialog: " + title + " - " + message + " [" + positiveButton + "] [" + negativeButton + "] -> " + positiveButton);
		onPositive();
	}

	public static void RequestPremission(string permission)
	{
		granted.Add(permission);
		Debug.Log("Android: " + permission + " granted");
		OnPermissionGranted(permission);
	}

	public static void ShareText(string subject, string text)
	{
		Shared.Add(text);
		Debug.Log("Android share: " + subject + " - " + text);
	}

	/// <summary>Takes back the permissions and forgets the shares and listeners (for the tests).</summary>
	public static void Reset()
	{
		granted.Clear();
		Shared.Clear();
		OnPermissionGranted = OnPermissionDeniedOnce = OnPermissionDeniedForever = delegate { };
	}
}
