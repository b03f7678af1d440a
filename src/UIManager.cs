/*
 * Drives the menu and settings screens by sliding their RectTransforms between fixed show and hide
 * anchored positions, and eases the camera holder from its menu height down to gameplay. Show and
 * Hide methods only set per-object targets, and Update moves every object part of the way to its
 * target each frame, so a call made mid-animation just redirects the motion. The
 * Move...ToHiddenPos methods snap objects instead, which OnEnable uses so the menu slides in from
 * off-screen. GameManager events swap the menu for the gameplay UI, and GlobalData flags decide
 * whether the menu and tutorial appear at start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq.Expressions;

public class UIManager : MonoBehaviour
{
	//--------------------------------------------------------------------------

	public static UIManager instance;

	/// <summary>
	/// isSettingsOpen follows the last show, hide or snap call, not whether the slide has finished.
	/// </summary>
	[Header("Flags")]
	public bool isSettingsOpen;
	
	//--------------------------------------------------------------------------

	[Header("Menu Objects")]
	public RectTransform logo;
	public RectTransform tapToPlay;
	public RectTransform wheel;
	public RectTransform moreGames;
	public RectTransform settings;
	public RectTransform purchase;
	public RectTransform score;
	public RectTransform best;
	/// <summary>
	/// menuOverlay is switched off when play starts and is not switched back on in this class.
	/// </summary>
	public GameObject menuOverlay;
	public GameObject periodicRevival;

	//--------------------------------------------------------------------------

	[Header("Settings Objects")]
	public RectTransform settingsTitle;
	public RectTransform achievement;
	public RectTransform leaderboard;
	public RectTransform removeAd;
	public RectTransform musicToggle;
	public RectTransform bgMusicToggle;
	public RectTransform tutorial;
	public RectTransform language;
	public RectTransform home;
	
	//--------------------------------------------------------------------------

	[Header("Menu Scores_BestScore_Incentive")]
	public Text UIBestScore;
	public Text UIScore;
	public RectTransform bestScoreMenu;
	/// <summary>
	/// incentiveService is switched on with the menu and off when the menu hides.
	/// </summary>
	public GameObject incentiveService;

	//--------------------------------------------------------------------------

	[Header("GamePLay Things")]
	public GameObject gamePlayScore;
	/// <summary>
	/// The gameplay score and ruby objects are shown during play and hidden while the tutorial
	/// prompt is up.
	/// </summary>
	public GameObject gamePlayRuby;
	public GameObject tutorialOk;
	public GameObject tutorialTitle;

	//--------------------------------------------------------------------------

	[Header("Camera")]
	public Transform camHolder;

	//--------------------------------------------------------------------------

	[Range(1,20), Header("UI Move Speed")]
	public int speed = 8;

	//--------------------------------------------------------------------------

	float amount;

	//--------------------------------------------------------------------------
	
	Vector3 	camHolder_initPos 			= new Vector3(0, 9.0f, 0), 
				camHolder_finalPos 			= new Vector3(0, 0, 0), 
				camHolder_targetPos;

	/// <summary>
	/// Destinations that Update eases toward; only the Show and Hide methods change them, and until
	/// set they are (0, 0). The position tables below are written as Vector3 and implicitly
	/// converted, dropping z; hide positions sit far outside the show layout, e.g. the logo rests
	/// at y -270 and hides at y 1000.
	/// </summary>
	Vector2 	targetPos_logo,
				targetPos_tapToPlay,
				targetPos_wheel,
				targetPos_moreGames,
				targetPos_settings,
				targetPos_purchase,
				targetPos_score,
				targetPos_best,

				targetPos_settingsTitle,
				targetPos_achievement,
				targetPos_leaderboard,
				targetPos_removeAd,
				targetPos_musicToggle,
				targetPos_bgMusicToggle,
				targetPos_tutorial,
				targetPos_language,
				targetPos_home;

	//--------------------------------------------------------------------------

	/// SHOW POSITIONS OF OBJECTS

	Vector2		showPos_logo 				= new Vector3(0,		-270	),
				showPos_tapToPlay 			= new Vector3(0,		-250	),
				showPos_wheel		 		= new Vector3(-330,		0		),
				showPos_moreGames 			= new Vector3(-110,		0		),
				showPos_settings		 	= new Vector3(110,		0		),
				showPos_purchase		 	= new Vector3(330,		0		),
				showPos_score		 		= new Vector3(0,		0		),
				showPos_best				= new Vector3(0,		-85		);

	

	/// HIDE POSITIONS OF OBJECTS
	
	Vector2 	hidePos_logo 				= new Vector3(0, 		1000	),
				hidePos_tapToPlay 			= new Vector3(0, 		-1150	),
				hidePos_wheel				= new Vector3(-1000,  	-330	),
				hidePos_moreGames 			= new Vector3(-700, 	-700	),
				hidePos_settings		 	= new Vector3(700,		-700	),
				hidePos_purchase			= new Vector3(1000,  	-330	),
				hidePos_score		 		= new Vector3(-800,		0		),
				hidePos_best				= new Vector3(800,		-85		);
	
	//--------------------------------------------------------------------------
	
	Vector2 	//SHOW POSITIONS OF OBJECTS
				showPos_settingsTitle 		= new Vector3(0,		700		),
				showPos_achievement 		= new Vector3(-240,		380		),
				showPos_leaderboard 		= new Vector3(0,		380		),
				showPos_removeAd 			= new Vector3(240,		380 	),
				showPos_musicToggle			= new Vector3(-110,  	160		),
				showPos_bgMusicToggle		= new Vector3(110,  	160		),
				showPos_tutorial 			= new Vector3(0,		-90		),
				showPos_language			= new Vector3(0,		-338	),
				showPos_home		 		= new Vector3(0,		360		);


	//HIDE POSITIONS OF OBJECTS
		Vector2 hidePos_settingsTitle 		= new Vector3(0, 		1550	),
				hidePos_achievement 		= new Vector3(-900, 	380		),
				hidePos_leaderboard 		= new Vector3(0, 		1350	),
				hidePos_removeAd 			= new Vector3(900,	 	380	 	),
				hidePos_musicToggle			= new Vector3(-740,  	100		),
				hidePos_bgMusicToggle		= new Vector3(740,  	100		),
				hidePos_tutorial 			= new Vector3(0, 		-1450	),
				hidePos_language			= new Vector3(0,		-1700	),
				hidePos_home		 		= new Vector3(0,		-650	);

	//--------------------------------------------------------------------------
	void Awake () {
		// Keeps the first UIManager as the shared instance; a later one leaves it unchanged but
		// still runs its own OnEnable and Update.
		instance = (instance == null)? this : instance;
	}

	/// <summary>
	/// Subscribes to game and score events, then rebuilds the starting layout each time the object
	/// is enabled.
	/// </summary>
	void OnEnable ()
	{
		GameManager.OnGamePlay += OnGamePlay;
		GameManager.OnGameOver += OnGameOver;
		GameManager.OnTutorial += OnTutorial;

		ScoreManager.OnScoreIncreased += OnScoreIncreased;
		ScoreManager.OnStarIncreased += OnStarIncreased;

		//HIDE SETTINGS
		MoveSettingUIObjectsToHiddenPos();
		// Snapping and targeting the hidden positions together keeps the settings controls
		// off-screen with no slide.
		HideSettingsUI();
		
		//SHOW MENU
		MoveMenuUIObjectsToHiddenPos();
		// The menu was snapped off-screen just above, so ShowMenuUI makes it slide in; with
		// disableMenuUI set, the menu targets and the incentive object keep whatever state they
		// had.
		if(!GlobalData.disableMenuUI)
			ShowMenuUI();

		// Score labels are set once per enable from Stats: the localized label, a space, the value
		// and "m", e.g. a best of 42 ends in "42m".
		ShowLastGameScores();

		HideGamePlayUI();

		// The camera holder eases toward (0, 9, 0) for the menu; OnGamePlay later retargets it to
		// the origin.
		camHolder_targetPos = camHolder_initPos;

		// The tutorial is hidden last here; Start runs after OnEnable and shows it again when
		// GlobalData.isInTutorial is set.
		HideTutorial();
	}

	void Start ()
	{
		//SHOW TUTORIAL
		if(GlobalData.isInTutorial)
			ShowTutorial();
		
		// Menu music plays only when the menu is shown, matching the check in OnEnable.
		if(!GlobalData.disableMenuUI) 
			SoundManager.instance.PlaySound(SoundManager.instance.sound_menuSound);
	}
	
	void OnDisable ()
	{
		// Removes the same five handlers added in OnEnable, so a disabled manager receives no game
		// or score events.
		GameManager.OnGamePlay -= OnGamePlay;
		GameManager.OnGameOver -= OnGameOver;
		GameManager.OnTutorial -= OnTutorial;

		ScoreManager.OnScoreIncreased -= OnScoreIncreased;
		ScoreManager.OnStarIncreased -= OnStarIncreased;
	}

	void ShowLastGameScores ()
	{
		// Best score is read under the "Default" key; the second label shows the last play's
		// score.
		UIBestScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName( () =>Messages.best)) + " " +  Stats.GetBestScore("Default") + "m";
		UIScore.text = Localize.Instance.GetTextValue(Localize.GetMemberName( () =>Messages.score)) + " "  + Stats.GetLastGamePlayScore() + "m";
	}

	public void HideTutorial ()
	{
		tutorialOk.SetActive(false);
		tutorialTitle.SetActive(false);
	}

	public void ShowTutorial ()
	{
		// Showing the tutorial also hides the gameplay score and ruby; HideTutorial does not turn
		// them back on.
		tutorialOk.SetActive(true);
		tutorialTitle.SetActive(true);
		gamePlayScore.SetActive(false);
		gamePlayRuby.SetActive(false);
	}

	//--------------------------------------------------------------------------

	public void ShowMenuUI ()
	{
		// Only sets targets, so Update performs the slide over the following frames, while the
		// incentive object appears at once.
		targetPos_logo = showPos_logo;
		targetPos_tapToPlay = showPos_tapToPlay;
		targetPos_wheel = showPos_wheel;
		targetPos_moreGames = showPos_moreGames;
		targetPos_settings = showPos_settings;
		targetPos_purchase = showPos_purchase;
		targetPos_best = showPos_best;
		targetPos_score = showPos_score;

		ShowIncentive();
	}

	//--------------------------------------------------------------------------

	public void HideMenuUI ()
	{
		// Sends each menu object toward its off-screen target, e.g. the wheel from (-330, 0)
		// toward (-1000, -330).
		targetPos_logo = hidePos_logo;
		targetPos_tapToPlay = hidePos_tapToPlay;
		targetPos_wheel = hidePos_wheel;
		targetPos_moreGames = hidePos_moreGames;
		targetPos_settings = hidePos_settings;
		targetPos_purchase = hidePos_purchase;
		targetPos_best = hidePos_best;
		targetPos_score = hidePos_score;

		HideIncentive();
	}

	//--------------------------------------------------------------------------

	void MoveMenuUIObjectsToHiddenPos ()
	{
		// Snaps instead of easing and leaves the targets alone, so if they still point at show
		// positions Update slides the menu straight back.
		logo.anchoredPosition = hidePos_logo;
		tapToPlay.anchoredPosition = hidePos_tapToPlay;
		wheel.anchoredPosition = hidePos_wheel;
		moreGames.anchoredPosition = hidePos_moreGames;
		settings.anchoredPosition = hidePos_settings;
		purchase.anchoredPosition = hidePos_purchase;
		score.anchoredPosition = hidePos_score;
		best.anchoredPosition = hidePos_best;
	}

	//--------------------------------------------------------------------------

	public void ShowSettingsUI ()
	{
		targetPos_settingsTitle = showPos_settingsTitle;
		targetPos_achievement = showPos_achievement;
		targetPos_leaderboard = showPos_leaderboard;
		targetPos_removeAd = showPos_removeAd;
		targetPos_musicToggle = showPos_musicToggle;
		targetPos_bgMusicToggle = showPos_bgMusicToggle;
		targetPos_tutorial = showPos_tutorial;
		targetPos_language = showPos_language;
		targetPos_home = showPos_home;

		// Set at once, before the controls have finished sliding in.
		isSettingsOpen = true;
	}

	//--------------------------------------------------------------------------
	
	public void HideSettingsUI ()
	{
		targetPos_settingsTitle = hidePos_settingsTitle;
		targetPos_achievement = hidePos_achievement;
		targetPos_leaderboard = hidePos_leaderboard;
		targetPos_removeAd = hidePos_removeAd;
		targetPos_musicToggle = hidePos_musicToggle;
		targetPos_bgMusicToggle = hidePos_bgMusicToggle;
		targetPos_tutorial = hidePos_tutorial;
		targetPos_language = hidePos_language;
		targetPos_home = hidePos_home;

		// Cleared at once, while the controls are still sliding out.
		isSettingsOpen = false;
	}

	//--------------------------------------------------------------------------

	public void MoveSettingUIObjectsToHiddenPos ()
	{
		// Snaps the settings off-screen and clears isSettingsOpen but leaves the targets, so
		// without a matching HideSettingsUI the controls slide back.
		settingsTitle.anchoredPosition = hidePos_settingsTitle;
		achievement.anchoredPosition = hidePos_achievement;
		leaderboard.anchoredPosition = hidePos_leaderboard;
		removeAd.anchoredPosition = hidePos_removeAd;
		musicToggle.anchoredPosition = hidePos_musicToggle;
		bgMusicToggle.anchoredPosition = hidePos_bgMusicToggle;
		tutorial.anchoredPosition = hidePos_tutorial;
		language.anchoredPosition = hidePos_language;
		home.anchoredPosition = hidePos_home;

		isSettingsOpen = false;
	}

	//--------------------------------------------------------------------------
	void ShowGamePlayUI ()
	{
		// Both gameplay objects are toggled together here, while ShowTutorial hides them on its
		// own.
		gamePlayScore.SetActive(true);
		gamePlayRuby.SetActive(true);
	}

	void HideGamePlayUI ()
	{
		gamePlayScore.SetActive(false);
		gamePlayRuby.SetActive(false);
	}

	void ShowIncentive ()
	{
		incentiveService.SetActive(true);
	}

	void HideIncentive ()
	{
		incentiveService.SetActive(false);
	}

	//--------------------------------------------------------------------------
	void Update ()
	{
		// Each frame every object covers a fixed fraction of its remaining distance, which gives
		// an ease-out: at speed 8 and 60 fps, amount ≈ 8 × 0.0167 ≈ 0.133, so about 13% of the gap
		// closes per frame. Lerp clamps t at 1, so a frame longer than 1/speed seconds (0.125 s at
		// speed 8) jumps straight to the target.
		amount = speed * Time.deltaTime;
		logo.anchoredPosition = Vector2.Lerp(logo.anchoredPosition, targetPos_logo, amount);
		tapToPlay.anchoredPosition = Vector2.Lerp(tapToPlay.anchoredPosition, targetPos_tapToPlay, amount);
		wheel.anchoredPosition = Vector2.Lerp(wheel.anchoredPosition, targetPos_wheel, amount);
		moreGames.anchoredPosition = Vector2.Lerp(moreGames.anchoredPosition, targetPos_moreGames, amount);
		settings.anchoredPosition = Vector2.Lerp(settings.anchoredPosition, targetPos_settings, amount);
		purchase.anchoredPosition = Vector2.Lerp(purchase.anchoredPosition, targetPos_purchase, amount);
		score.anchoredPosition = Vector2.Lerp(score.anchoredPosition, targetPos_score, amount);
		best.anchoredPosition = Vector2.Lerp(best.anchoredPosition, targetPos_best, amount);
		
		// Settings objects are eased every frame too, even while hidden, so retargeting them is
		// all a show or hide needs.
		settingsTitle.anchoredPosition = Vector2.Lerp(settingsTitle.anchoredPosition, targetPos_settingsTitle, amount);
		achievement.anchoredPosition = Vector2.Lerp(achievement.anchoredPosition, targetPos_achievement, amount);
		leaderboard.anchoredPosition = Vector2.Lerp(leaderboard.anchoredPosition, targetPos_leaderboard, amount);
		removeAd.anchoredPosition = Vector2.Lerp(removeAd.anchoredPosition, targetPos_removeAd, amount);
		musicToggle.anchoredPosition = Vector2.Lerp(musicToggle.anchoredPosition, targetPos_musicToggle, amount);
		bgMusicToggle.anchoredPosition = Vector2.Lerp(bgMusicToggle.anchoredPosition, targetPos_bgMusicToggle, amount);
		tutorial.anchoredPosition = Vector2.Lerp(tutorial.anchoredPosition, targetPos_tutorial, amount);
		language.anchoredPosition = Vector2.Lerp(language.anchoredPosition, targetPos_language, amount);
		home.anchoredPosition = Vector2.Lerp(home.anchoredPosition, targetPos_home, amount);

		// The camera uses a third of the UI rate, about 4.4% of the gap per frame at speed 8 and
		// 60 fps, so it settles more slowly than the menus.
		camHolder.localPosition = Vector3.Lerp(camHolder.localPosition, camHolder_targetPos, amount / 3);
	}

	//--------------------------------------------------------------------------
	void OnGamePlay ()
	{
		// Starting play slides the menu out, shows the gameplay score and ruby, sends the camera
		// holder to the origin and hides the overlay; the settings targets are left unchanged.
		HideMenuUI();
		ShowGamePlayUI();
		camHolder_targetPos = camHolder_finalPos;
		menuOverlay.SetActive(false);
	}
	
	void SetGamePlayVariables ()
	{
		GlobalData.isInGamePlay = true;
	}
	
	void OnGameOver ()
	{
		// Clearing disableMenuUI lets the next OnEnable show the menu and Start play the menu
		// sound; nothing on screen changes here.
		GlobalData.disableMenuUI = false;
	}

	void OnTutorial ()
	{
		// The GameManager tutorial event goes through ShowTutorial, so the gameplay score and ruby
		// are hidden as well.
		ShowTutorial();
	}
	
	//--------------------------------------------------------------------------
    void OnScoreIncreased ()
    {
    }

	void OnStarIncreased ()
	{
	}
	//--------------------------------------------------------------------------
}
