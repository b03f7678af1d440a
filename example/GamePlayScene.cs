/*
 * Builds the gameplay scene entirely in code. Build makes the long-lived services, the player
 * models with their shop cards, and one object holding the game-wide managers. It then adds the
 * theme art, a camera rig with the recyclers and faller riding on it, three pillars of slices,
 * three balls, the height marker, the tutorial and the pickup prefabs, and finally calls BuildUI.
 * Components are linked by assigning one to another's fields, so anything referenced must exist
 * before it is assigned, which fixes the order of the steps. BuildUI runs last because it needs
 * managers made earlier, and MakeSlice, Pickup, FacebookRows and GiftPopupPrefab build the
 * repeated pieces.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Builder;

namespace Example
{
	/// <summary>
	/// The gameplay scene: the menu with its settings and offers, and the run itself (three pillars of
	/// slices, three balls, the camera rig that climbs with them, pickups and the tutorial).
	/// </summary>
	static class GamePlayScene
	{
		/// <summary>
		/// Slices are one world unit apart, and slice i starts at y i - 8, so a pillar's 18 slices
		/// run from y -8 to y 9.
		/// </summary>
		public const int SlicesPerPillar = 18;
		/// <summary>
		/// These three arrays are indexed by pillar (0 left, 1 middle, 2 right). The pillars, their
		/// recyclers and the marker colliders all read them, so changing a width here resizes the
		/// slice box, the recycler box and the marker box together.
		/// </summary>
		static readonly float[] pillarX = { -2f, 0.4f, 2.5f };
		static readonly float[] sliceWidth = { 1.4f, 1.6f, 1.4f };
		static readonly string[] pillarName = { "L", "M", "R" };

		public static void Build()
		{
			// The store, ad, permission and share services share a single root object with
			// DontDestroy.
			Transform keep = Obj("DontDestroy", null).transform;
			keep.gameObject.Add<DontDestroy>();
			keep.gameObject.Add<IStoreEvents>();
			keep.gameObject.Add<AdExpert>();
			keep.gameObject.Add<Permission>();
			keep.gameObject.Add<ShareService>();
			// The theme is picked once per start of the program and advances at each game over.
			var themes = keep.gameObject.Add<ThemeManager>();

			// Each model is built before its card because Card takes the model. The cards become
			// the purchase manager's items, and model 0 is the one cloned onto every ball and into
			// the offers row.
			GameObject[] models = new GameObject[PlayerCards.Count];
			GameObject[] cards = new GameObject[PlayerCards.Count];
			for (int i = 0; i < PlayerCards.Count; i++) {
				models[i] = PlayerCards.Model(i);
				cards[i] = PlayerCards.Card(i, models[i]);
			}

			// Most game-wide components share this one object. Only those that later code wires up
			// are kept in locals.
			GameObject managers = Obj("GameManager", null);
			var game = managers.Add<GameManager>();
			var score = managers.Add<ScoreManager>();
			var purchases = managers.Add<PurchaseManager>();
			purchases.purchaseableItems = cards;
			managers.Add<Difficulty>();
			var slices = managers.Add<SliceManager>();
			var input = managers.Add<InputManager>();
			managers.Add<PowerupManager>();
			managers.Add<AchievementService>();
			managers.Add<CurrencyManager>();
			managers.Add<Helper>();
			var navigation = managers.Add<Navigation>();
			var facebook = managers.Add<FBActionHandler>();
			var shaker = managers.Add<Shaker>();
			var stats = managers.Add<Stats>();
			var best = managers.Add<BestScoreManager>();
			managers.Add<GreatScoreShare>();
			managers.Add<GameEvents>();
			SoundManager sounds = Sounds();

			// There are ten themes, and each index holds a slice mesh, a lighter slice mesh, a
			// colour and a background. backgroundSprites is a single array referenced by both
			// SliceManager and ThemeManager, so filling it once fills both.
			slices.sliceMeshes = new Mesh[10];
			slices.sliceMeshesLighter = new Mesh[10];
			slices.backgroundColors = new Color[10];
			slices.backgroundSprites = themes.backgroundSprites = new Sprite[10];
			for (int i = 0; i < 10; i++) {
				slices.sliceMeshes[i] = Shape("slice_theme" + i);
				slices.sliceMeshesLighter[i] = Shape("slice_light_theme" + i);
				// The colour runs from blue to orange: theme 0 gives (0, 0.5, 1) and theme 9 gives
				// (0.9, 0.5, 0.1).
				slices.backgroundColors[i] = new Color(i / 10f, 0.5f, 1 - i / 10f);
				slices.backgroundSprites[i] = Blank("background_theme" + i, 1080, 1920);
			}

			// The camera rig climbs with the highest ball; the recyclers, the faller and the top and
			// bottom edges ride on it.
			GameObject rig = Obj("CameraRig", null);
			var follow = rig.Add<CameraFollow>();
			rig.Add<HeightCalculator>();
			// The holder is 9 units up the rig, and the camera sits 2 below it and 10 back. With
			// the rig at the origin, the camera starts at (0.25, 7, -10) in world space.
			GameObject holder = Obj("CamHolder", rig.transform, new Vector3(0, 9, 0));
			Camera camera = MainCamera(holder.transform, new Vector3(0.25f, -2, -10), 7);
			camera.gameObject.Add<CameraColorSetter>();
			// The background is a child of the camera, 30 units in front of it, so it moves with
			// the view.
			SpriteRenderer background = Sprite("Background", camera.transform, new Vector3(0, 0, 30), "background_theme0");
			background.gameObject.Add<ChangeCameraBackground>();
			background.gameObject.Add<Tiling>();
			// CameraUp sits 5 units up the rig and is later handed to both the ruby and the boost
			// managers.
			Transform cameraUp = Obj("CameraUp", rig.transform, new Vector3(0, 5, 0)).transform;
			follow.camComponents = rig.transform;
			follow.cam = camera;
			// CameraDown sits 9 units below the rig, mirroring the holder above it.
			follow.cameraDown = Obj("CameraDown", rig.transform, new Vector3(0, -9, 0)).transform;
			// The marker recycler, like the slice recyclers, sits half a unit below CameraDown at
			// -9.5, and the faller sits lower still at -12. All are trigger boxes on the rig, so
			// they travel with the camera.
			Box(Obj("MeterMarkerRecycler", rig.transform, new Vector3(0, -9.5f, -1), Layers.meterMarkerRecycler), new Vector3(8, 1, 4), true);
			GameObject faller = Obj("Faller", rig.transform, new Vector3(0.048f, -12, -0.1f), Layers.faller);
			Box(faller, new Vector3(8, 0.5f, 4), true);
			faller.Add<Faller>();
			faller.Add<FallerManager>();

			// Set finds fields by name, so each name must match a field on Parallax and each value
			// must fit that field's type. For example, 0.5f is passed as a boxed float.
			var parallax = new Parallax();
			Set(parallax, "objectToParallax", Sprite("Hills", null, new Vector3(0, 0, 25), "hills").transform);
			Set(parallax, "target", camera.transform);
			Set(parallax, "parallaxFactor", 0.5f);
			Set(Obj("Parallax", null).Add<Parallaxing>(), "parallaxObjects", new[] { parallax });
			// The bird starts up and to the left at (-6, 12), at z 5, behind the slices at z 0.
			Sprite("Bird", null, new Vector3(-6, 12, 5), "bird").gameObject.Add<GoX>();

			// Three pillars of slices; each has a recycler under the view that moves its slices to
			// its top.
			var pillars = new Piller[3];
			for (int p = 0; p < 3; p++) {
				// Pillar x positions come from pillarX: -2, 0.4 and 2.5.
				pillars[p] = Obj(pillarName[p] + "Pillar", null, new Vector3(pillarX[p], 0, 0)).Add<Piller>();
				pillars[p].totalSlice = SlicesPerPillar;
				pillars[p].sliceToSliceDistance = 1;
				pillars[p].slices = new GameObject[SlicesPerPillar];
				pillars[p].sliceScripts = new Slice[SlicesPerPillar];
				for (int i = 0; i < SlicesPerPillar; i++) {
					// Slice i of a pillar is named by the pillar letter and index (L0 to L17) and
					// placed at y i - 8. The pillar index is cast straight to SlicePosition, so
					// pillar p gets the enum value numbered p.
					Slice slice = MakeSlice(pillars[p].transform, pillarName[p] + i, i - 8, (SlicePosition)p, sliceWidth[p]);
					pillars[p].slices[i] = slice.gameObject;
					pillars[p].sliceScripts[i] = slice;
				}
				// The last slice, index 17, sits at y 17 - 8 = 9, which is what SlicesPerPillar -
				// 9 gives.
				pillars[p].lastSlice = pillars[p].slices[SlicesPerPillar - 1];
				pillars[p].lastSliceY = SlicesPerPillar - 9;

				GameObject recycler = Obj(pillarName[p] + "Recycler", rig.transform, new Vector3(pillarX[p], -9.5f, -1), Layers.recycler);
				// The recycler box is 0.2 wider than its pillar's slices and spans y -10 to -9 at
				// start, below the lowest slice.
				Box(recycler, new Vector3(sliceWidth[p] + 0.2f, 1, 4), true);
				recycler.Add<Recycler>().piller = pillars[p];
			}

			GameObject ballHolder = Obj("Balls", null);
			var balls = ballHolder.Add<BallManager>();
			balls.ballScripts = new Ball[3];
			balls.ballTransforms = new Transform[3];
			for (int i = 0; i < 3; i++) {
				// All balls start at x -2, over the left pillar, which matches BallPosition.Left.
				// Their z of -2 puts them in front of the slices.
				GameObject go = Obj("Ball" + i, ballHolder.transform, new Vector3(-2, 2, -2));
				Ball ball = go.Add<Ball>();
				// A mask with one bit set, selecting only the slice layer.
				ball.layerMask = 1 << Layers.slice;
				ball.ballPosition = BallPosition.Left;
				ball.ballNumber = (BallNumber)i;
				// Each ball carries its own clone of model 0, named Character, and its Character
				// component is taken from that clone.
				GameObject character = Object.Instantiate(models[0], go.transform);
				character.name = "Character";
				ball.character = character.GetComponent<Character>();
				// The ball's collider is a solid 0.5 box on its own layer, and it holds a
				// reference back to its ball.
				GameObject collider = Obj("BallCollider", go.transform, Vector3.zero, Layers.ballCollider);
				Box(collider, Vector3.one * 0.5f, false);
				collider.Add<BallCollider>().ball = ball;
				// Only ball 0 starts active; the other two are built hidden.
				go.SetActive(i == 0);
				balls.ballScripts[i] = ball;
				balls.ballTransforms[i] = go.transform;
			}
			// Only ball 0 gets the two position components.
			balls.ballTransforms[0].gameObject.Add<LocalPosition>();
			balls.ballTransforms[0].gameObject.Add<GlobalPosition>();

			// The height marker: its colliders hide the slice at its height, and the left one moves it
			// on when the marker recycler passes.
			GameObject marker = Obj("MeterMarker", null);
			var meterMarker = marker.Add<MeterMarker>();
			meterMarker.components = Obj("MarkerComponents", marker.transform, new Vector3(0, 0, -0.6f));
			// The marker's parts sit 0.6 toward the camera, and each collider sits 0.6 back within
			// them. The colliders therefore end at z 0, the slices' depth, while the text stays at
			// -0.6, 3.5 units to the right.
			GameObject markerText = Obj("MarkerText", meterMarker.components.transform, new Vector3(3.5f, 0, 0));
			meterMarker.textMesh = markerText.Add<TextMesh>();
			meterMarker.textMeshRend = markerText.Add<MeshRenderer>();
			var markerColliders = new MeterMarkerCollider[3];
			for (int p = 0; p < 3; p++) {
				GameObject go = Obj(pillarName[p] + "MarkerCollider", meterMarker.components.transform, new Vector3(pillarX[p], 0, 0.6f), Layers.meterMarker);
				// Each marker collider matches its pillar's slice width and is 0.3 tall, a thin
				// band at the marker's height.
				Box(go, new Vector3(sliceWidth[p], 0.3f, 1), true);
				markerColliders[p] = go.Add<MeterMarkerCollider>();
			}
			markerColliders[0].isToRepositionMeterMarker = true;
			meterMarker.left = markerColliders[0];
			meterMarker.middle = markerColliders[1];
			meterMarker.right = markerColliders[2];

			GameObject tutorialObject = Obj("TutorialGuide", null);
			// The kinematic Rigidbody lets the tutorial's trigger box receive trigger messages
			// without physics moving it.
			tutorialObject.Add<Rigidbody>().isKinematic = true;
			var tutorial = tutorialObject.Add<Tutorial>();
			tutorial.layer = 1 << Layers.slice;
			tutorial.cam = camera;
			// The tutorial box spans the full width (8) at z -2, the balls' depth.
			tutorial.tutorialCollider = Obj("TutorialCollider", tutorialObject.transform, new Vector3(0.25f, 0, -2), Layers.tutorialCollider);
			Box(tutorial.tutorialCollider, new Vector3(8, 0.5f, 2), true);
			tutorial.hand = Sprite("Hand", tutorialObject.transform, new Vector3(0, 0, -3), "hand").gameObject;
			Sprite("HandIcon", tutorial.hand.transform, Vector3.zero, "hand_icon").gameObject.Add<Move>().moveHeight = 0.2f;
			tutorial.hand.SetActive(false);

			var rubies = Obj("Rubies", null).Add<RubyManager>();
			rubies.cameraUp = cameraUp;
			// Rubies and boosts each get one pickup prefab built by Pickup, plus the CameraUp
			// transform.
			rubies.ruby = Pickup<Ruby>("Ruby", Layers.ruby);
			var boosts = Obj("Boosts", null).Add<BoostManager>();
			boosts.spawnAreaTransform = cameraUp;
			boosts.boost = Pickup<Boost>("Boost", Layers.boost);

			// Input uses the same main camera and a mask that selects only the slice layer.
			input.cam = camera;
			input.layer = 1 << Layers.slice;

			// The UI needs components made above, so it is built last.
			BuildUI(game, score, best, stats, input, facebook, shaker, navigation, sounds, holder.transform, models[0]);
		}

		static Slice MakeSlice(Transform pillar, string name, float y, SlicePosition position, float width)
		{
			// Builds "Slice<name>" with a Components child holding a mesh holder and a collider.
			// The mesh holder gets a MeshFilter and MeshRenderer, but no mesh is assigned here.
			GameObject go = Obj("Slice" + name, pillar, new Vector3(0, y, 0));
			var slice = go.Add<Slice>();
			slice.slicePosition = position;
			slice.components = Obj("Components", go.transform).transform;
			slice.meshHolder = Obj(name, slice.components);
			slice.meshFilter = slice.meshHolder.Add<MeshFilter>();
			slice.meshHolder.Add<MeshRenderer>();
			GameObject collider = Obj("Collider", slice.components, Vector3.zero, Layers.slice);
			// A height of 0.98 on one-unit spacing leaves a 0.02 gap between neighbouring slice
			// boxes. The boxes are solid, not triggers.
			Box(collider, new Vector3(width, 0.98f, 1), false);
			collider.Add<SliceCollider>().slice = slice;
			return slice;
		}

		/// <summary>A falling pickup prefab: its collider sits on a child beside the model, so a collected pickup still meets its recycler, and the body on the root takes the trigger messages.</summary>
		static GameObject Pickup<T>(string name, int layer) where T : MonoBehaviour
		{
			GameObject root = Engine.CreatePrefab(name);
			root.Add<Rigidbody>().isKinematic = true;
			root.Add<Fall>();
			// The model sprite uses the lower-cased name, so "Ruby" asks for "ruby".
			GameObject components = Sprite(name + "Model", root.transform, Vector3.zero, name.ToLower()).gameObject;
			GameObject collider = Obj(name + "Collider", root.transform, Vector3.zero, layer);
			Box(collider, Vector3.one * 0.5f, true);
			// The particle object starts inactive.
			GameObject particle = Obj(name + "Particle", root.transform);
			particle.Add<ParticleSystem>();
			particle.Add<GoY>();
			particle.SetActive(false);
			// T is added after its children exist so that the fields below can point at them. Only
			// Ruby gets a collider script linking back to it, Boost's collider gets none, and any
			// other T is returned with no fields set.
			T pickup = root.Add<T>();
			if (pickup is Ruby ruby) {
				ruby.components = components;
				ruby.particle = particle;
				collider.Add<RubyCollider>().ruby = ruby;
			}
			else if (pickup is Boost boost) {
				boost.components = components;
				boost.particle = particle;
			}
			return root;
		}

		static void BuildUI(GameManager game, ScoreManager score, BestScoreManager best, Stats stats, InputManager input, FBActionHandler facebook,
			Shaker shaker, Navigation navigation, SoundManager sounds, Transform camHolder, GameObject model)
		{
			(Transform canvas, Transform top, Transform center, Transform bottom) = Canvas();
			// UIManager sits at the canvas centre with an empty rectangle. The parts below are
			// spread among Top, Center and Bottom rather than placed under it.
			GameObject menuObject = Ui("UIManager", canvas, 0, 0);
			var ui = menuObject.Add<UIManager>();
			ui.camHolder = camHolder;

			// The full-screen play button is Top's first child, so every other part of the canvas is drawn over it.
			ui.menuOverlay = Btn("MenuOverlay", top, 0, -960, game.StartGame, null, 1080, 1920).gameObject;
			// The overlay is fully transparent, but its Image still takes raycasts, so a tap
			// anywhere no other button covers calls StartGame.
			ui.menuOverlay.GetComponent<Image>().color = new Color(0, 0, 0, 0);
			// The tap hint sits 300 pixels below the canvas centre.
			input.taptap = Picture("TapHint", canvas, 0, -300, 200, 200, "tap_hint").gameObject;

			// The menu.
			ui.logo = Picture("Logo", top, 0, 1000, 600, 200, "logo").rectTransform();
			ui.tapToPlay = Localized("tap_to_play", center, 0, -1150).rectTransform();
			// The menu's bottom row sits higher on a 16:9 screen than in the editor's layout.
			Transform menuBottom = Ui("MenuBottom", bottom, 0, 100).transform;
			var resize = menuBottom.gameObject.Add<ForceResize>();
			resize.rect = menuBottom.GetComponent<RectTransform>();
			resize.scaleIPhone5 = Vector3.one;
			resize.ancorIPhone5 = new Vector3(0, 150, 0);
			// The four menu buttons come in mirrored pairs: Wheel and Shop at x ±1000, y -330, and
			// More games and Settings at x ±700, y -700.
			ui.wheel = Btn("Wheel", menuBottom, -1000, -330, () => navigation.LoadLevel(Navigation.LEVEL.FORTUNE_WHEEL)).rectTransform();
			ui.moreGames = Btn("MoreGames", menuBottom, -700, -700, FacebookService.LikeCyravanOnFacebook).rectTransform();
			// Settings and Home swap the two panels, each hiding its own panel before showing the
			// other.
			ui.settings = Btn("Settings", menuBottom, 700, -700, () => { ui.HideMenuUI(); ui.ShowSettingsUI(); }).rectTransform();
			ui.purchase = Btn("Shop", menuBottom, 1000, -330, () => navigation.LoadLevel(Navigation.LEVEL.PURCHASE)).rectTransform();
			Transform scores = Ui("Scores", center, 0, 350).transform;
			Text uiScore = Label("Score", scores, -800, 0, string.Empty);
			Text uiBest = Label("Best", scores, 800, -85, string.Empty);
			ui.UIScore = uiScore;
			ui.UIBestScore = uiBest;
			ui.score = uiScore.rectTransform();
			ui.best = uiBest.rectTransform();
			// Share hangs off the best-score label, 330 pixels to its right, so it moves with that
			// label. It opens the permission pop-up.
			LocalizedBtn("Share", uiBest.transform, 330, 0, () => Permission.Instance.OpenPermissionPopup(), "share", 140, 80);

			// Facebook, under the logo.
			Transform fbRow = Ui("FacebookRow", ui.logo, 0, -140).transform;
			// Seven buttons sit 150 pixels apart, from x -450 to 450. Each calls the FB manager's
			// singleton or the handler.
			Btn("FBLogin", fbRow, -450, 0, () => FBManager.Instance.LogInFB(), "Log in", 140, 90);
			Btn("FBShare", fbRow, -300, 0, () => facebook.ShareScoreOnFB(Stats.GetLastGamePlayScore()), "Share", 140, 90);
			Btn("FBGift", fbRow, -150, 0, () => FBManager.Instance.SendGift(), "Gift", 140, 90);
			Btn("FBChallenge", fbRow, 0, 0, () => FBManager.Instance.RequestChallenge(null, Stats.GetBestScore()), "Challenge", 140, 90);
			Btn("FBInvite", fbRow, 150, 0, () => FBManager.Instance.InviteNonAppUsers(), "Invite", 140, 90);
			Btn("FBScores", fbRow, 300, 0, () => FBManager.Instance.QueryScores(), "Scores", 140, 90);
			Btn("FBSendScore", fbRow, 450, 0, () => FBManager.Instance.SendScore(Stats.GetBestScore()), "Send score", 140, 90);
			// Three score rows go 270 pixels to the left of the row centre and three friend rows
			// 270 to the right.
			facebook.scoreRows = FacebookRows("FBScore", fbRow, -270);
			facebook.friendRows = FacebookRows("FBFriend", fbRow, 270);

			// The best-score celebration.
			GameObject celebration = Ui("BestScoreCelebration", scores, 0, 90);
			// The celebration group sits 90 pixels above the score labels.
			ui.bestScoreMenu = celebration.GetComponent<RectTransform>();
			best.bestScoreParent = Picture("BestGlow", celebration.transform, 0, 0, 400, 200, "best_glow").gameObject;
			Image badge = Picture("BestBadge", celebration.transform, 0, 0, 200, 100, "best_badge");
			best.bestScoreBadgeGO = badge.gameObject;
			best.bestScoreBadgeImage = badge;
			best.bestScoreBadgeRect = badge.rectTransform();
			best.bestScoreText = Label("NewBestText", celebration.transform, 0, -60, "New best!").gameObject;
			best.bestScoreParticlesHighEnd = new[] { Particle("BestParticle0", celebration.transform), Particle("BestParticle1", celebration.transform) };

			// The offers.
			GameObject offers = Ui("Offers", center, 0, -520);
			ui.incentiveService = offers;
			var incentives = offers.Add<IncentiveService>();
			// Each offer has a button and a success label in the same spot. The four pairs are 240
			// pixels apart, from x -360 to 360.
			incentives.firstTimeFreeRubyButton = Btn("FirstTimeRuby", offers.transform, -360, 0, incentives.GiveFirstTimeFreeRuby, "Free rubies").gameObject;
			incentives.firstTimeFreeRubySuccessButton = Label("FirstTimeRubyDone", offers.transform, -360, 0, "+80").gameObject;
			incentives.dailyRubyOfferButton = Btn("DailyRuby", offers.transform, -120, 0, incentives.GiveDailyFreeRuby, "Daily rubies").gameObject;
			incentives.dailyRubyOfferSuccessButton = Label("DailyRubyDone", offers.transform, -120, 0, "+25").gameObject;
			incentives.rubyForVideoButton = Btn("RubyForVideo", offers.transform, 120, 0, incentives.ShowVideoForRuby, "Video rubies").gameObject;
			incentives.rubyForVideoSuccessButton = Label("RubyForVideoDone", offers.transform, 120, 0, "+25").gameObject;
			incentives.characterPurchaseButton = Btn("CharacterPurchase", offers.transform, 360, 0, incentives.GiveRandomCharacter, "Character").gameObject;
			incentives.characterPurchaseSuccessButton = Label("CharacterPurchaseDone", offers.transform, 360, 0, "New!").gameObject;
			incentives.characterHolder = Ui("CharacterHolder", offers.transform, 360, 120);
			// A clone of model 0 stands 120 pixels above the character offer.
			Object.Instantiate(model, incentives.characterHolder.transform).name = "Character";
			incentives.starParticle = Particle("StarParticle", offers.transform);
			incentives.starParticleCharacter = Particle("StarParticleCharacter", offers.transform);
			incentives.starParticleRubyForVideo = Particle("StarParticleRubyForVideo", offers.transform);
			// The ruby count is 1400 above Offers, which is itself 520 below the centre, so the
			// label sits 880 above the canvas centre. The shaker shakes this label.
			incentives.UIRubyCount = Label("RubyCount", offers.transform, 380, 1400, "0", 200);
			shaker.objectToShake = incentives.UIRubyCount.gameObject;

			GameObject adServer = Obj("AdServer", null);
			// The chained assignment stores one button both as the UI manager's periodic revival
			// and as the ad server's revival button.
			adServer.Add<AdServer>().revivalButton = ui.periodicRevival = Btn("RevivalButton", center, 0, 100, game.ExpertRevival, "Revive").gameObject;

			// The settings.
			ui.settingsTitle = Localized("settings", center, 0, 1550).rectTransform();
			// The settings title doubles as the parent of the stats labels, which are stacked 40
			// pixels apart from -60 to -220 below it.
			Transform statsPanel = ui.settingsTitle;
			// Stats keeps these labels in non-public fields, so they are written through Set. Each
			// name must match a Text field on Stats.
			Set(stats, "UIBestScore", Label("StatsBest", statsPanel, 0, -60, string.Empty));
			Set(stats, "UIGamePlayed", Label("StatsGamesPlayed", statsPanel, 0, -100, string.Empty));
			Set(stats, "UITotalScore", Label("StatsTotal", statsPanel, 0, -140, string.Empty));
			Set(stats, "UIAverageScore", Label("StatsAverage", statsPanel, 0, -180, string.Empty));
			Set(stats, "UITimeSpent", Label("StatsTimeSpent", statsPanel, 0, -220, string.Empty));
			// Achievements and Leaderboard get no click listener here.
			ui.achievement = Btn("Achievements", center, -900, 380, null).rectTransform();
			ui.leaderboard = Btn("Leaderboard", center, 0, 1350, null).rectTransform();
			ui.removeAd = Btn("RemoveAd", center, 900, 380, () => IStore.Buy(IStoreIDS.REMOVE_AD)).rectTransform();
			Button soundButton = Btn("SoundToggle", center, -740, 100, sounds.ToggleSound);
			Button musicButton = Btn("MusicToggle", center, 740, 100, sounds.ToggleBgSound);
			ui.musicToggle = soundButton.rectTransform();
			ui.bgMusicToggle = musicButton.rectTransform();
			// The toggle lives on the sound button but holds both buttons' images and the four
			// on/off sprites.
			var toggle = soundButton.gameObject.Add<SoundToggle>();
			toggle.soundImage = soundButton.GetComponent<Image>();
			toggle.musicImage = musicButton.GetComponent<Image>();
			toggle.soundOn = Blank("sound_on");
			toggle.soundOff = Blank("sound_off");
			toggle.musicOn = Blank("music_on");
			toggle.musicOff = Blank("music_off");
			ui.tutorial = Btn("Tutorial", center, 0, -1450, game.ReplayTutorial, "Tutorial").rectTransform();
			ui.language = LocalizedBtn("Language", center, 0, -1700, () => navigation.LoadLevel(Navigation.LEVEL.LANGUAGE), "language").rectTransform();
			ui.home = LocalizedBtn("Home", bottom, 0, -650, () => { ui.HideSettingsUI(); ui.ShowMenuUI(); }, "home").rectTransform();

			// The run.
			score.UIScore = Label("GamePlayScore", top, 0, -150, "0");
			score.UIStar = Label("GamePlayRuby", top, 400, -150, "0", 200);
			ui.gamePlayScore = score.UIScore.gameObject;
			ui.gamePlayRuby = score.UIStar.gameObject;
			// Pause is a child of the score label, 420 pixels to its left.
			Btn("Pause", score.UIScore.transform, -420, 0, game.Pause, "Pause", 140, 100);
			ui.tutorialTitle = Label("TutorialTitle", top, 0, -300, "Tap the slice under the ball", 800).gameObject;
			ui.tutorialOk = LocalizedBtn("TutorialOk", bottom, 0, 200, game.EndTutorial, "ok").gameObject;
			Text fps = Label("FPS", top, -480, -30, string.Empty, 100);
			// The FPS component is handed the same label it sits on.
			fps.gameObject.Add<FPS>().FPS_Text = fps;

			GameObject fight = Ui("FightPopup", top, 0, -80, 1000, 80);
			var fightPopup = fight.Add<FightPopup>();
			fightPopup.rank1Icon = Picture("Rank1Icon", fight.transform, -450, 0, 60, 60, "profile");
			fightPopup.rank1Name = Label("Rank1Name", fight.transform, -300, 0, string.Empty, 200);
			fightPopup.rank1Score = Label("Rank1Score", fight.transform, -120, 0, string.Empty, 120);
			fightPopup.rank2Icon = Picture("Rank2Icon", fight.transform, 120, 0, 60, 60, "profile");
			fightPopup.rank2Name = Label("Rank2Name", fight.transform, 270, 0, string.Empty, 200);
			fightPopup.rank2Score = Label("Rank2Score", fight.transform, 450, 0, string.Empty, 120);
			// The fight pop-up and its two rank rows are built hidden.
			fight.SetActive(false);

			// Gifts received show over everything, in their own canvas kept across scenes.
			GameObject gifts = Ui("GiftNotification", null, 0, 0, 1080, 1920);
			gifts.Add<Canvas>();
			// The gift pop-up is built as an inactive prefab and handed to GiftNotification.
			gifts.Add<GiftNotification>().GiftPopup = GiftPopupPrefab();

			// The returned Notification is not kept, since nothing here refers to it.
			Popups();
		}

		static DataFB[] FacebookRows(string name, Transform parent, float x)
		{
			var rows = new DataFB[3];
			for (int i = 0; i < 3; i++) {
				// Row i sits at y -80 - 45i, giving -80, -125 and -170. Each row is 40 tall, which
				// leaves 5 pixels between rows.
				GameObject row = Ui(name + i, parent, x, -80 - 45 * i, 500, 40);
				rows[i] = row.Add<DataFB>();
				rows[i].userPic = Picture(name + i + "Pic", row.transform, -220, 0, 40, 40, "profile");
				rows[i].userName = Label(name + i + "Name", row.transform, 20, 0, string.Empty, 400, 40);
				// Rows start hidden.
				row.SetActive(false);
			}
			return rows;
		}

		/// <summary>
		/// Each particle system sits on a UI node with an empty rectangle at its parent's centre.
		/// </summary>
		static ParticleSystem Particle(string name, Transform parent) => Ui(name, parent, 0, 0).Add<ParticleSystem>();

		static GameObject GiftPopupPrefab()
		{
			GameObject root = Engine.CreatePrefab("GiftPopup");
			// Adding a RectTransform to a plain object replaces its Transform, so the prefab root
			// becomes a 700×500 UI rectangle.
			root.Add<RectTransform>().sizeDelta = new Vector2(700, 500);
			var popup = root.Add<GiftPopup>();
			popup.userPic = Picture("GiftUserPic", root.transform, 0, 120, 120, 120, "profile");
			popup.userName = Label("GiftUserName", root.transform, 0, 20, string.Empty);
			popup.giftStar = Label("GiftStars", root.transform, 0, -60, string.Empty);
			// Listeners added through AddListener are not serialized, so copies of the prefab
			// would lose them. The close action is therefore registered through
			// AddPersistentListener by method name.
			Btn("GiftClose", root.transform, 0, -180, null, "OK").onClick.AddPersistentListener(popup, "DeleteSelf");
			// The prefab root is stored inactive.
			root.SetActive(false);
			return root;
		}

		/// <summary>
		/// Returns null for an object without a RectTransform. Every caller here passes objects
		/// made by Ui.
		/// </summary>
		static RectTransform rectTransform(this Component c) => c.GetComponent<RectTransform>();
	}
}
