/*
 * Builds the fortune wheel, shop and language scenes with the same Builder helpers as the gameplay
 * scene. The wheel and shop first call Managers for a camera and a shared manager object, then
 * take a canvas from Canvas and finish with Popups. The language scene makes only a camera, a
 * Navigation and a canvas. In all three scenes the Home button goes back to gameplay through
 * Navigation.LoadLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Builder;

namespace Example
{
	/// <summary>
	/// The fortune wheel, the character shop and the language scenes.
	/// </summary>
	static class OtherScenes
	{
		/// <summary>
		/// There are eight prizes, and prize i is drawn at -45·i degrees, so the eight together
		/// fill the circle exactly (8 × 45 = 360).
		/// </summary>
		public static readonly int[] Prizes = { 10, 50, 20, 100, 25, 200, 40, 500 };

		/// <summary>What the wheel and the shop both hold: the camera, the tween helper, the shaker, navigation, the currency and the sounds.</summary>
		static (Shaker, Navigation) Managers()
		{
			// The wheel and shop both use a camera 10 units back with orthographic size 5.
			MainCamera(null, new Vector3(0, 0, -10), 5);
			GameObject managers = Obj("Managers", null);
			managers.Add<Helper>();
			var shaker = managers.Add<Shaker>();
			var navigation = managers.Add<Navigation>();
			managers.Add<CurrencyManager>();
			Sounds();
			return (shaker, navigation);
		}

		public static void FortuneWheel()
		{
			(Shaker shaker, Navigation navigation) = Managers();

			GameObject wheel = Sprite("Wheel", null, Vector3.zero, "wheel").gameObject;
			var sliceManager = wheel.Add<CircleSliceManager>();
			sliceManager.slices = new CircleSlice[Prizes.Length];
			// values is the Prizes array itself, not a copy, so it is shared with this static
			// field.
			sliceManager.values = Prizes;
			sliceManager.colors = new Color[Prizes.Length];
			for (int i = 0; i < Prizes.Length; i++) {
				GameObject go = Obj("Prize" + Prizes[i], wheel.transform);
				// For example, prize 100 at index 3 is turned -135 degrees.
				go.transform.localRotation = Quaternion.Euler(0, 0, -45 * i);
				var slice = go.Add<CircleSlice>();
				slice.prizeAmount = Prizes[i];
				// The sprite and collider sit 1.5 out along the rotated axis, so the rotation
				// alone places each of them on the rim.
				slice.spriteRend = Sprite("Prize" + Prizes[i] + "Sprite", go.transform, new Vector3(0, 1.5f, 0), "prize_" + Prizes[i]);
				GameObject collider = Obj("Prize" + Prizes[i] + "Collider", go.transform, new Vector3(0, 1.5f, 0), WheelSliceLayer);
				collider.Add<BoxCollider2D>().size = new Vector2(1.4f, 1f);
				collider.Add<CircleSliceCollider>().circleSlice = slice;
				sliceManager.slices[i] = slice;
				// Each colour is read from the sprite just made, so it holds that renderer's
				// starting colour.
				sliceManager.colors[i] = slice.spriteRend.color;
			}
			// The needle sits 2.6 above the centre, beyond the prizes at 1.5, and 0.1 in front of
			// the wheel.
			GameObject needle = Sprite("Niddle", null, new Vector3(0, 2.6f, -0.1f), "needle").gameObject;
			needle.Add<Niddle>();

			(Transform canvas, Transform top, Transform center, Transform bottom) = Canvas();
			var fortuneWheel = Obj("FortuneWheel", null).Add<FortuneWheel>();
			fortuneWheel.wheel = wheel;
			fortuneWheel.niddle = needle;
			// 1 << 9 = 512, the mask for WheelSliceLayer alone, which selects only the prize
			// colliders.
			fortuneWheel.layerMask = 1 << WheelSliceLayer;
			fortuneWheel.blinkColor = Color.yellow;

			var ui = Ui("UIManagerFortuneWheel", canvas, 0, 0).Add<UIManagerFortuneWheel>();
			GameObject header = Ui("Header", top, 0, 250, 600, 150);
			ui.header = header.GetComponent<RectTransform>();
			fortuneWheel.virtualCurrency = Label("Balance", header.transform, 0, 0, "0");
			// The shaker shakes the balance label.
			shaker.objectToShake = fortuneWheel.virtualCurrency.gameObject;
			ui.spin = Btn("Spin", bottom, -900, 0, fortuneWheel.SpinStart, "Spin 100").GetComponent<RectTransform>();
			ui.home = Btn("Home", bottom, 0, -360, () => navigation.LoadLevel(Navigation.LEVEL.GAMEPLAY), "Home").GetComponent<RectTransform>();
			ui.rubyForVideo = Btn("RubyForVideo", bottom, 900, 0, null, "Video").GetComponent<RectTransform>();
			fortuneWheel.notSufficientMsgRect = Localized("not_enough_rubies", center, -1000, 700).GetComponent<RectTransform>();

			GameObject youWin = Ui("YouWin", center, 0, -500);
			var win = youWin.Add<YouWin>();
			win.components = Ui("YouWinComponents", youWin.transform, 0, 0);
			// One hidden label per prize, named by its amount (for example "500"), and all placed
			// in the same spot.
			foreach (int prize in Prizes) Label(prize.ToString(), win.components.transform, 0, 0, "You win " + prize + "!").gameObject.SetActive(false);

			Popups();
		}

		public static void Shop()
		{
			(Shaker shaker, Navigation navigation) = Managers();

			(Transform canvas, Transform top, Transform center, Transform bottom) = Canvas();
			// A card is built for every model, but only model 0 is instantiated, 2 below the
			// centre, as the preview.
			var cards = new List<GameObject>();
			GameObject preview = null;
			for (int i = 0; i < PlayerCards.Count; i++) {
				GameObject model = PlayerCards.Model(i);
				cards.Add(PlayerCards.Card(i, model));
				if (i == 0) preview = Object.Instantiate(model, new Vector3(0, -2, 0), Quaternion.identity);
			}
			preview.name = "CharacterPreview";
			preview.Add<CharacterRotation>().characterTransform = preview.transform;
			var carousel = new List<GameObject>();
			// ScrollRectSnap.Create fills carousel through ref, and the purchase manager gets that
			// list, not the raw cards.
			ScrollRectSnap.Create(cards, canvas.GetComponent<Canvas>(), Vector3.one, ref carousel);

			var purchases = Obj("PurchaseManager", null).Add<PurchaseManager>();
			purchases.purchaseableItems = carousel.ToArray();
			var ui = Ui("UIManagerPurchase", canvas, 0, 0).Add<UIManagerPurchase>();
			ui.header = Label("Header", top, 0, 275, "Characters").GetComponent<RectTransform>();
			shaker.objectToShake = ui.header.gameObject;
			Transform row = Ui("Buttons", bottom, 0, 200).transform;
			ui.home = Btn("Home", row, -800, -500, () => navigation.LoadLevel(Navigation.LEVEL.GAMEPLAY), "Home").GetComponent<RectTransform>();
			// Home and Play both load the gameplay scene.
			ui.play = Btn("Play", row, -200, -500, () => navigation.LoadLevel(Navigation.LEVEL.GAMEPLAY), "Play").GetComponent<RectTransform>();
			ui.removeAd = Btn("RemoveAd", row, 200, -500, () => IStore.Buy(IStoreIDS.REMOVE_AD), "No ads").GetComponent<RectTransform>();
			ui.restorePurchase = Btn("Restore", row, 800, -500, IStore.Restore, "Restore").GetComponent<RectTransform>();
			// The purchase scene manager is handed the No ads button.
			Obj("PurchaseSceneManager", null).Add<PurchaseSceneManager>().removeAdButton = ui.removeAd.gameObject;

			Popups();
		}

		public static void Language()
		{
			MainCamera(null, new Vector3(0, 0, -10), 5);
			var navigation = Obj("Navigation", null).Add<Navigation>();
			(Transform canvas, Transform top, Transform center, Transform bottom) = Canvas();

			var ui = Ui("UIManagerLanguage", canvas, 0, 0).Add<UIManagerLanguage>();
			Text title = Localized("language", top, 0, 250);
			ui.header = title.GetComponent<RectTransform>();
			Button home = Btn("Home", bottom, 0, -185, () => navigation.LoadLevel(Navigation.LEVEL.GAMEPLAY));
			Localized("home", home.transform, 0, 0);
			ui.home = home.GetComponent<RectTransform>();

			GameObject panel = Ui("Languages", center, 0, 0);
			var page = panel.Add<LanguagePage>();
			page.parent = panel;
			page.languageTitle = title;
			page.selectedLanguageButtonSprite = Blank("language_selected");
			page.deselectedLanguageButtonSprite = Blank("language_deselected");
			page.selectedTextColor = Color.white;
			page.deSelectedTextColor = Color.black;
			page.selectedFlagBg = Color.yellow;
			page.deSelectedFlagBg = Color.white;
			// languages and names are parallel arrays. languages names each button object and its
			// flag art, and names holds the text shown on the label.
			string[] languages = { "English", "Turkish" };
			string[] names = { "English", "Türkçe" };
			page.buttons = new GameObject[languages.Length];
			for (int i = 0; i < languages.Length; i++) {
				// Buttons run downward 200 pixels apart from y 100: English at 100, Turkish at
				// -100.
				GameObject button = Ui(languages[i], panel.transform, 0, 100 - 200 * i, 600, 150);
				// button is declared inside the loop body, so each lambda captures its own button
				// and passes that one to ChangeLanguage.
				button.Add<Button>().onClick.AddListener(() => page.ChangeLanguage(button));
				// The root has no Image, so this background takes the raycast, and the click then
				// reaches the Button on its parent.
				Picture("Button_Background", button.transform, 0, 0, 600, 150).raycastTarget = true;
				Label("Button_Text", button.transform, 60, 0, names[i]);
				GameObject flag = Ui("Flag", button.transform, -220, 0, 100, 100);
				Picture("Flag_Background", flag.transform, 0, 0, 100, 100, "flag_" + languages[i]);
				page.buttons[i] = button;
			}
		}
	}
}
