/*
 * Transfers an amount of the store item "vc" into or out of the inventory bit by bit, one step
 * every 0.01 s, instead of in a single call. Each public call starts its own coroutine, so several
 * transfers can run at once.
 */
using System.Collections;
using Soomla.Store;
using UnityEngine;

public class CurrencyManager : MonoBehaviour
{
    public static CurrencyManager instance;

    private float maxTime = 2.6f;
    private float interval = 0.01f;
    /// <summary>
    /// With interval 0.01 the step size is about amount / 260, rounded up. For 1000 that is 1000 /
    /// 2.6 * 0.01 = 3.85, so 4 per step.
    /// </summary>
    private float totalSlots = 260;

    private WaitForSeconds wait = new WaitForSeconds(0.01f);

    private void Awake()
    {
        // The first instance to wake keeps the reference, and later ones leave it unchanged.
        instance = instance == null ? this : instance;
    }

    public void GiveVirtualCurrency(int amount)
    {
        StartCoroutine(GivingVirtualCurrency(amount));
    }

    public void TakeVirtualCurrency(int amount)
    {
        StartCoroutine(TakingVirtualCurrency(amount));
    }

    private IEnumerator GivingVirtualCurrency(int amount)
    {
        int vcToGivePerSlot = (int)Mathf.Ceil((amount / maxTime) * interval);
        int totalGiven = 0;
        for (int i = 0; i < totalSlots; i++)
        {
            // A step that would overshoot is replaced by the remainder, and the loop ends. For
            // 1000 at 4 per step, 250 steps give 1000 and the next pass gives 0.
            if (totalGiven + vcToGivePerSlot > amount)
            {
                StoreInventory.GiveItem("vc", amount - totalGiven);
                break;
            }
            else
            {
                StoreInventory.GiveItem("vc", vcToGivePerSlot);
                totalGiven = totalGiven + vcToGivePerSlot;
                yield return wait;
            }
        }
    }

    private IEnumerator TakingVirtualCurrency(int amount)
    {
        int vcToTakePerSlot = (int)Mathf.Ceil((amount / maxTime) * interval);
        int totalTaken = 0;
        for (int i = 0; i < totalSlots; i++)
        {
            if (totalTaken + vcToTakePerSlot > amount)
            {
                StoreInventory.TakeItem("vc", amount - totalTaken);
                break;
            }
            else
            {
                StoreInventory.TakeItem("vc", vcToTakePerSlot);
                totalTaken = totalTaken + vcToTakePerSlot;
                yield return wait;
            }
        }
    }
}
