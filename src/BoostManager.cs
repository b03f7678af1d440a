/*
 * Places pooled boost pickups in one of three lanes at the spawn area's height. Start fills the
 * pool with five copies. DropBoost takes one from the pool, places it and enables it, and enabling
 * it resets its look.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoostManager : MonoBehaviour
{

    public static BoostManager instance;

    public Transform spawnAreaTransform;
    public GameObject boost;
    private List<GameObject> boosts = new List<GameObject>();

    public const int boostAmount = 25;
    public const int boostTime = 2;

    private Vector3 leftPos = new Vector3(-1.75f, 0f, -2f);
    private Vector3 middlePos = new Vector3(0.6f, 0f, -2f);
    private Vector3 rightPos = new Vector3(2.4f, 0f, -2f);

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    void Start()
    {
        ObjectPooler.CreateObjects(boost, transform, 5, boosts);
    }

    public void DropBoost()
    {
        GameObject powerup = ObjectPooler.GetObject(boost, transform, boosts);

        // The values 0 to 32 give the left lane, 33 to 65 the middle and 66 to 99 the right, so
        // the right lane is slightly more likely at 34 percent.
        int rand = Random.Range(0, 100);

        if (rand < 33)
        {
            powerup.transform.position = leftPos;
        }
        else if (rand >= 33 && rand < 66)
        {
            powerup.transform.position = middlePos;
        }
        else
        {
            powerup.transform.position = rightPos;
        }

        // Only the lane's x and z are kept; the height always comes from the spawn area.
        powerup.transform.position = new Vector3(powerup.transform.position.x, spawnAreaTransform.position.y, powerup.transform.position.z);

        powerup.SetActive(true);
    }

}
