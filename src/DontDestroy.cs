/*
 * Keeps a single instance across scene loads, destroying later duplicates, and sets a 60 fps
 * target the first time; Start's flags can wipe PlayerPrefs or grant 1000 "vc".
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	public static DontDestroy instance;

	public bool reset, freeVC;

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Application.targetFrameRate = 60;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Use this for initialization
    void Start () 
	{
        if(reset) PlayerPrefs.DeleteAll();
		if(freeVC) IStore.Give("vc", 1000);
	}
	
}
