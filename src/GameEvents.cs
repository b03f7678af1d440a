/*
 * Attaches its handlers to GameManager's play and game-over events while enabled and detaches them
 * on disable, so a disabled or destroyed component stays unsubscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEvents : MonoBehaviour
{
	void OnEnable ()
	{
		GameManager.OnGamePlay += onGamePlay;
		GameManager.OnGameOver += onGameOver;
	}
	
	void OnDisable ()
	{
		GameManager.OnGamePlay -= onGamePlay;
		GameManager.OnGameOver -= onGameOver;
	}

	void onGamePlay ()
	{	
	
	}
	
	void onGameOver ()
	{	
	
	}
	
	void onGamePause ()
	{
		
	}
	
	void onHighScore ()
	{
		
	}
}
