/*
 * Routes a share request through Android's external-storage write permission. When the permission
 * is already held it shares at once; otherwise it shows a localized dialog whose accept button
 * requests the permission and whose other button shares without it. The native permission results
 * come back through the handlers hooked in Start: a grant or a permanent denial both share, while
 * a one-time denial reopens the dialog.
 */
using System.Linq.Expressions;
using UnityEngine;

public class Permission : MonoBehaviour {


	public static Permission Instance;

	private static System.Action permissionsGranted;

	void Awake ()
	{
		// Keeps the first instance as Instance; later instances leave it unchanged but still
		// subscribe in their own Start.
		if(Instance == null) Instance = this;
	}

	void Start ()
	{
		// OnDestroy removes these handlers, so a destroyed instance does not stay subscribed to
		// the native events.
		NativeActivity.OnPermissionGranted += OnPermissionGranted;
		NativeActivity.OnPermissionDeniedOnce += OnPermissionDenied;
		NativeActivity.OnPermissionDeniedForever += OnPermissionDeniedForever;
	}

	void OnDestroy ()
	{
		NativeActivity.OnPermissionGranted -= OnPermissionGranted;
		NativeActivity.OnPermissionDeniedOnce -= OnPermissionDenied;
		NativeActivity.OnPermissionDeniedForever -= OnPermissionDeniedForever;
	}

	/* 
	 *  Mevcut izinleri kontrol et ve gerekliyse izin iste.
	 */
	public void OpenPermissionPopup()
	{
		if(!NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
		{
			var dontShowButtonTitle = Localize.Instance.GetTextValue(Localize.GetMemberName( () => Messages.share_anyway));
			var acceptButtonTitle = Localize.Instance.GetTextValue(Localize.GetMemberName( () => Messages.accept));
			var alertTitle = Localize.Instance.GetTextValue(Localize.GetMemberName( () => Messages.access_permission));
			var alertMessage = Localize.Instance.GetTextValue(Localize.GetMemberName( () => Messages.needs_read_write));

			// Accept runs AskWritePermission, which repeats the permission check before
			// requesting; the second button shares straight away.
			NativeActivity.ShowAndroidAlertDialog(alertTitle, 
			                                      alertMessage, 
			                                      acceptButtonTitle, 
			                                      dontShowButtonTitle, 
			                                      () => { AskWritePermission(); }, 
			                                      () => { ShareService.instance.Share(); }
			                                     );
		} 
		else {
			ShareService.instance.Share();
		}
	}
	
	/*
	 * Storage içersine yazma izni iste.
	 */ 
	public void AskWritePermission()
	{		
		if(!NativeActivity.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
		{
			// Sharing after this request happens only in one of the native result handlers below,
			// not here.
			NativeActivity.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);			
		}
		else
		{
			ShareService.instance.Share();
		}
	}

	// Kabul edilince çağır.
	private void OnPermissionGranted(string permission)
	{
		ShareService.instance.Share();
	}
	
	// Define ertelenirse çağır.
	private void OnPermissionDenied(string permission)
	{
		// A one-time denial returns the user to the explanation dialog instead of sharing.
		OpenPermissionPopup();
	}

	// Define ve hatırlamama işaretlenirse çağır.
	private void OnPermissionDeniedForever(string permission)
	{
		// foreverle izin vermedik. Yinede paylaş.
		ShareService.instance.Share();
	}
}
