/*
 * Helpers that build scene objects in code. Every UI helper goes through Ui, which makes a
 * RectTransform placed in pixels from its parent's centre. Label, Picture and Btn then add a Text,
 * Image or Button on top of it, and Btn names its label child so that ButtonText can find it
 * later. Canvas, Sounds and Popups use these helpers to put together the pieces that several
 * scenes share. Set writes fields by reflection where a component exposes no public field.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Makes scene objects as the Unity editor would: objects under parents, UI rectangles in canvas
	/// pixels, buttons wired to the game's methods, colliders on layers, and blank art.
	/// </summary>
	static class Builder
	{
		/// <summary>
		/// Layer for the fortune wheel's prize colliders. The wheel's ray mask is built from this
		/// same number, so the two always agree.
		/// </summary>
		public const int WheelSliceLayer = 9;

		public static GameObject Obj(string name, Transform parent, Vector3 local = default, int layer = 0)
		{
			var go = new GameObject(name) { layer = layer };
			// With worldPositionStays false the object keeps its local values, so local is
			// measured from the parent. With a null parent the object lands at the scene root and
			// local becomes a world position.
			go.transform.SetParent(parent, false);
			go.transform.localPosition = local;
			return go;
		}

		/// <summary>
		/// Lets the builders add a component to a new object within a single expression.
		/// </summary>
		public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

		public static GameObject Ui(string name, Transform parent, float x, float y, float width = 0, float height = 0)
		{
			var go = new GameObject(name);
			var rect = go.AddComponent<RectTransform>();
			rect.sizeDelta = new Vector2(width, height);
			go.transform.SetParent(parent, false);
			// A new RectTransform has its anchors and pivot at the centre, so x and y are pixel
			// offsets from the centre of the parent's rectangle. For example, y 960 under the
			// 1080×1920 canvas is its top edge. A width and height of zero give an empty
			// rectangle, used here for grouping nodes.
			rect.anchoredPosition = new Vector2(x, y);
			return go;
		}

		public static Text Label(string name, Transform parent, float x, float y, string text, float width = 400, float height = 60)
		{
			Text label = Ui(name, parent, x, y, width, height).Add<Text>();
			label.text = text;
			// Labels ignore raycasts, so a label lying over a button never takes the button's
			// click.
			label.raycastTarget = false;
			return label;
		}

		/// <summary>A label whose text is the language text keyed by its name.</summary>
		public static Text Localized(string key, Transform parent, float x, float y)
		{
			// The key doubles as the object name. The text starts empty, at the default 400×60
			// size.
			Text label = Label(key, parent, x, y, string.Empty);
			label.gameObject.Add<UILocalization>();
			return label;
		}

		/// <summary>A button whose label is the language text keyed by <paramref name="key"/>.</summary>
		public static Button LocalizedBtn(string name, Transform parent, float x, float y, UnityAction onClick, string key, float width = 160, float height = 120)
		{
			// No label is passed, so this button has no "<name>Text" child and ButtonText cannot
			// be used on it. Its localized label is named by key instead.
			Button button = Btn(name, parent, x, y, onClick, null, width, height);
			Localized(key, button.transform, 0, 0);
			return button;
		}

		public static Image Picture(string name, Transform parent, float x, float y, float width, float height, string sprite = null)
		{
			Image image = Ui(name, parent, x, y, width, height).Add<Image>();
			// Without a sprite name the image has no sprite and draws as a plain rectangle.
			image.sprite = sprite == null ? null : Blank(sprite);
			image.raycastTarget = false;
			return image;
		}

		public static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick, string label = null, float width = 160, float height = 120)
		{
			GameObject go = Ui(name, parent, x, y, width, height);
			// The Image keeps its default raycast target, so the button's whole rectangle is
			// clickable.
			go.Add<Image>().sprite = Blank(name);
			var button = go.Add<Button>();
			// A null onClick leaves the button with no listener.
			if (onClick != null) button.onClick.AddListener(onClick);
			// The label covers the whole button and is named name + "Text", the name ButtonText
			// looks up. An empty string still creates the label; only null skips it.
			if (label != null) Label(name + "Text", go.transform, 0, 0, label, width, height);
			return button;
		}

		/// <summary>
		/// Throws when the button was built without a label, because Find then returns null.
		/// </summary>
		public static Text ButtonText(Button button) => button.transform.Find(button.name + "Text").GetComponent<Text>();

		public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
		{
			var box = go.Add<BoxCollider>();
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>Blank placeholder art, named after what it stands for.</summary>
		public static UnityEngine.Sprite Blank(string name, int width = 100, int height = 100)
		{
			// The rectangle covers the whole texture, and the pivot is its centre.
			UnityEngine.Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}

		/// <summary>
		/// Meshes are empty; only their names tell the themes apart.
		/// </summary>
		public static Mesh Shape(string name) => new Mesh { name = name };

		public static SpriteRenderer Sprite(string name, Transform parent, Vector3 local, string sprite)
		{
			var renderer = Obj(name, parent, local).Add<SpriteRenderer>();
			renderer.sprite = Blank(sprite);
			return renderer;
		}

		/// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
		public static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

		/// <summary>A UI canvas covering the screen, with the event system and three anchors (top, centre, bottom).</summary>
		public static (Transform canvas, Transform top, Transform center, Transform bottom) Canvas()
		{
			// The EventSystem is what routes pointer input to the buttons on the canvas.
			Obj("EventSystem", null).Add<EventSystem>();
			GameObject canvas = Ui("Canvas", null, 0, 0, 1080, 1920);
			canvas.Add<Canvas>();
			// Top and Bottom sit 960 pixels above and below the centre, on the edges of the
			// 1920-pixel-high canvas.
			return (canvas.transform, Ui("Top", canvas.transform, 0, 960).transform, Ui("Center", canvas.transform, 0, 0).transform,
				Ui("Bottom", canvas.transform, 0, -960).transform);
		}

		public static Camera MainCamera(Transform parent, Vector3 local, float size)
		{
			GameObject go = Obj("Main Camera", parent, local);
			// Camera.main finds the camera by this tag.
			go.tag = "MainCamera";
			var camera = go.Add<Camera>();
			camera.orthographicSize = size;
			return camera;
		}

		/// <summary>The sound manager with one audio source per sound it names.</summary>
		public static SoundManager Sounds()
		{
			GameObject go = Obj("SoundManager", null);
			var sounds = go.Add<SoundManager>();
			// Every public field of type AudioSource, static or instance, gets its own new
			// AudioSource on the same object. Fields of other types are left alone.
			foreach (FieldInfo field in typeof(SoundManager).GetFields())
				if (field.FieldType == typeof(AudioSource)) field.SetValue(sounds, go.Add<AudioSource>());
			return sounds;
		}

		/// <summary>The shared pop-up and loading bar, drawn over everything else.</summary>
		public static Notification Popups()
		{
			GameObject root = Ui("Notification", null, 0, 0, 1080, 1920);
			var notification = root.Add<Notification>();
			// The panel, the pop-up and the loading bar all live under this canvas, so hiding it
			// at the end hides all of them together.
			GameObject canvas = Ui("PopUpCanvas", root.transform, 0, 0, 1080, 1920);
			notification.canvas = canvas;
			notification.NotificationPanel = Picture("PopUpPanel", canvas.transform, 0, 0, 1080, 1920);
			// The panel is fully transparent but still takes raycasts. While the pop-up canvas is
			// active, it swallows clicks aimed at the UI beneath.
			notification.NotificationPanel.color = new Color(0, 0, 0, 0);
			notification.NotificationPanel.raycastTarget = true;

			GameObject popUp = Ui("PopUp", canvas.transform, 0, 0, 800, 900);
			popUp.transform.localScale = PV.VECTOR_0;
			notification.UIParentPopUp = popUp;
			// Title and description start empty and are 700 pixels wide, inside the 800-pixel
			// pop-up.
			notification.UIPopUpTitle = Label("PopUpTitle", popUp.transform, 0, 360, string.Empty, 700);
			notification.UIPopUpDescription = Label("PopUpDescription", popUp.transform, 0, 270, string.Empty, 700);
			// All seven images occupy the same 300-pixel square, 30 pixels above the pop-up's
			// centre.
			notification.UIRateImage = Picture("RateImage", popUp.transform, 0, 30, 300, 300, "rate").gameObject;
			notification.UIVideoRevivalImage = Picture("VideoRevivalImage", popUp.transform, 0, 30, 300, 300, "video_revival").gameObject;
			notification.UICoinRevivalImage = Picture("CoinRevivalImage", popUp.transform, 0, 30, 300, 300, "coin_revival").gameObject;
			notification.UISuccessImage = Picture("SuccessImage", popUp.transform, 0, 30, 300, 300, "success").gameObject;
			notification.UIErrorImage = Picture("ErrorImage", popUp.transform, 0, 30, 300, 300, "error").gameObject;
			notification.UIWowImage = Picture("WowImage", popUp.transform, 0, 30, 300, 300, "wow").gameObject;
			notification.UIPAUSEImage = Picture("PauseImage", popUp.transform, 0, 30, 300, 300, "pause").gameObject;
			// The countdown bar sits 190 pixels below the video revival image's centre, just under
			// its 300-pixel square.
			notification.UIVideoRevivalImage.Add<Revival>().full = Picture("RevivalCountdown", notification.UIVideoRevivalImage.transform, 0, -190, 300, 30, "countdown");

			// Empty-string labels create the "<name>Text" children that ButtonText reads below.
			// Yes and OK both call Submit, and No calls ClosePopUp.
			Button yes = Btn("PopUpYes", popUp.transform, -180, -300, notification.Submit, string.Empty, 300);
			Button no = Btn("PopUpNo", popUp.transform, 180, -300, notification.ClosePopUp, string.Empty, 300);
			Button single = Btn("PopUpOk", popUp.transform, 0, -300, notification.Submit, string.Empty, 300);
			// buttons and buttonTexts use the same order (yes, no, single), so index i in one
			// array matches index i in the other.
			notification.buttons = new[] { yes.gameObject, no.gameObject, single.gameObject };
			notification.buttonTexts = new[] { ButtonText(yes), ButtonText(no), ButtonText(single) };

			GameObject bar = Ui("ProgressBar", canvas.transform, 0, 0, 1080, 1920);
			notification.UIParentProgressBar = bar;
			notification.UIProgressBarPanel = Picture("ProgressBarPanel", bar.transform, 0, 0, 600, 200, "progress");
			notification.UIProgressBarLoading = Picture("Loading", bar.transform, 0, 0, 400, 100, "loading").gameObject;
			notification.UIProgressBarLoading.transform.localScale = PV.VECTOR_0;
			notification.UIProgressBarLoadingText = Label("LoadingText", notification.UIProgressBarLoading.transform, 0, 0, "Loading...");
			// Both start hidden, after all their children have been built.
			bar.SetActive(false);
			canvas.SetActive(false);
			return notification;
		}
	}
}
