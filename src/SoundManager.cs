using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public static SoundManager instance;
	public const string SOUND_KEY 		= "soundKey";
	public const string BG_SOUND_KEY 	= "bgSoundKey";
	public static System.Action OnSoundToggled = delegate{};
	public static System.Action OnBgSoundToggled = delegate{};

	public AudioSource sound_Bg;
	public AudioSource sound_Button;
	//********* Sound Variables for Sounds in the Game ********
	public AudioSource sound_Celebration;
	public AudioSource sound_RubyGet;
	public AudioSource sound_HighScore;
	public AudioSource sound_NotEnoughRuby;
	public AudioSource sound_GameOver;
	public AudioSource sound_spin_running;
	public AudioSource sound_spin_stop;
	public AudioSource sound_spin_youWin;
	public AudioSource sound_spin_tick;
    public AudioSource sound_jump;
    public AudioSource sound_clone;
    public AudioSource sound_power;
    public AudioSource sound_menuSound;

	public static int index = 0;

	//**********************************************************
	void Awake () 
	{
		// Make This Instance Call able in other Scripts
		instance = instance == null ? this : instance;
	}
	
	//************* *********  
	void Start () 
	{
		CheckSound ();
	}
	//**********************************
	// Check Sound
	void CheckSound()
	{
		#if !UNITY_WINRT 
		// Sound ON
		int soundKey = PlayerPrefs.GetInt (SOUND_KEY);
		if (soundKey == 0)
		{
			AudioListener.volume = 1;
			int bgsound = PlayerPrefs.GetInt(BG_SOUND_KEY);
			if(bgsound == 0){
				sound_Bg.Stop();
				sound_Bg.Play ();
			}else{
				sound_Bg.Stop();
			}
			
		} 
		// Sound OFF
		else 
		{
            AudioListener.volume = 0;
            sound_Bg.Stop();
		}
		#endif
	}

	//******************************
	// Toogle Sound
	public void ToggleSound()
	{
		#if !UNITY_WINRT 
		int soundKey = PlayerPrefs.GetInt (SOUND_KEY);
		if (soundKey == 0)
		{
			PlayerPrefs.SetInt (SOUND_KEY, 1);
            AudioListener.volume = 0;
            sound_Bg.Stop ();
		} 
		else 
		{
			PlayerPrefs.SetInt (SOUND_KEY, 0);
            AudioListener.volume = 1;
            sound_Bg.Stop();
            sound_Bg.Play ();
		}
		#endif
		OnSoundToggled();
	}
	
	
	public void ToggleBgSound()
	{
		#if !UNITY_WINRT 
		int soundKey = PlayerPrefs.GetInt (BG_SOUND_KEY);
		if (soundKey == 0)
		{
			PlayerPrefs.SetInt (BG_SOUND_KEY, 1);
			sound_Bg.Stop ();
		} 
		else 
		{
			PlayerPrefs.SetInt (BG_SOUND_KEY, 0);
			sound_Bg.Stop ();
			sound_Bg.Play ();
		}
		#endif
		OnBgSoundToggled();
	}
	
	
	//******************************
	// Play Sound
	public void PlaySound(AudioSource audioSource)
	{
		audioSource.Play();
	}

	public void StopSound(AudioSource audioSource)
	{
		if(audioSource == null){
			return;
		}
		audioSource.Stop();
	}
}
