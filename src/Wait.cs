/*
 * Pre-built WaitForSeconds values that coroutines yield, such as the 0.2 s steps of the wheel's
 * prize blinking, so each yield can reuse an object instead of allocating a new one.
 */
using UnityEngine;

public class Wait : MonoBehaviour
{

	/// <summary>
	/// A WaitForSeconds only stores its duration, so one instance can be yielded repeatedly and by
	/// several coroutines at once.
	/// </summary>
	public static WaitForSeconds WAIT_FOR_POINT_ONE_SECOND = new WaitForSeconds(0.1f);
	public static WaitForSeconds WAIT_FOR_POINT_TWO_SECOND = new WaitForSeconds(0.2f);
	public static WaitForSeconds WAIT_FOR_POINT_THREE_SECOND = new WaitForSeconds(0.3f);
	public static WaitForSeconds WAIT_FOR_POINT_FOUR_SECOND = new WaitForSeconds(0.4f);
	public static WaitForSeconds WAIT_FOR_POINT_FIVE_SECOND = new WaitForSeconds(0.5f);
	public static WaitForSeconds WAIT_FOR_POINT_SIX_SECOND = new WaitForSeconds(0.6f);
	public static WaitForSeconds WAIT_FOR_POINT_SEVEN_SECOND = new WaitForSeconds(0.7f);
	public static WaitForSeconds WAIT_FOR_POINT_EIGHT_SECOND = new WaitForSeconds(0.8f);
	public static WaitForSeconds WAIT_FOR_POINT_NINE_SECOND = new WaitForSeconds(0.9f);

	/// <summary>
	/// Whole-second waits, from one to five seconds.
	/// </summary>
	public static WaitForSeconds WAIT_FOR_ONE_SECOND = new WaitForSeconds(1);
	public static WaitForSeconds WAIT_FOR_TWO_SECOND = new WaitForSeconds(2);
	public static WaitForSeconds WAIT_FOR_THREE_SECOND = new WaitForSeconds(3);
	public static WaitForSeconds WAIT_FOR_FOUR_SECOND = new WaitForSeconds(4);
	public static WaitForSeconds WAIT_FOR_FIVE_SECOND = new WaitForSeconds(5);
}
