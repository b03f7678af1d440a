using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drops pooled rubies in one of three lanes at the top camera edge, on a score schedule. Start
/// fills the pool with five copies. Each play start sets the next threshold 30 to 49 points ahead.
/// Update drops a ruby once the score passes the threshold and no power-up is active, then sets a
/// new threshold.
/// </summary>
public class RubyManager : MonoBehaviour
{

    public static RubyManager instance;

    public Transform cameraUp; //  Useful for setting the ruby position.
    public GameObject ruby;
    private List<GameObject> rubies = new List<GameObject>();

    private Vector3 leftRubyPos = new Vector3(-1.25f, 0f, -2f);
    private Vector3 middleRubyPos = new Vector3(0.1f, 0f, -2f);
    private Vector3 rightRubyPos = new Vector3(1.9f, 0f, -2f);

    void Awake()
    {
        instance = instance == null ? this : instance;
    }

    /// <summary>
    /// Starts high so that no ruby drops before the first OnGamePlay sets a real threshold.
    /// </summary>
    private static int nextRubyAtScore = 99999;

    void OnEnable()
    {
        GameManager.OnGamePlay += OnGamePlay;
    }

    void OnDisable()
    {
        GameManager.OnGamePlay -= OnGamePlay;
    }

    void OnGamePlay()
    {
        // A revival schedules from the kept score, and a fresh game from its current score.
        if (GlobalData.isInRevival)
        {
            IncreaseNextRubyAtScore();
        }
        else
        {
            nextRubyAtScore = 0;
            IncreaseNextRubyAtScore();
        }
    }

    void Start()
    {
        ObjectPooler.CreateObjects(ruby, transform, 5, rubies);
    }

    public void IncreaseNextRubyAtScore()
    {
        // With a score of 20, the next ruby comes after a score from 50 to 69.
        nextRubyAtScore = ScoreManager.score + Random.Range(30, 50);
    }

    void Update()
    {
        if (!GlobalData.isInGamePlay ||
            GlobalData.isInGameOver ||
            GlobalData.isInTutorial)
        {
            return;
        }

        // While a power-up is active the threshold stays passed, so the ruby drops as soon as the
        // power-up ends.
        if (nextRubyAtScore < ScoreManager.score && !BallManager.instance.IsAnyPowerUpActive())
        {
            IncreaseNextRubyAtScore();
            DropRuby();
        }
    }

    void DropRuby()
    {
        GameObject ruby = ObjectPooler.GetObject(this.ruby, transform, rubies);

        // The values 0 to 32 give the left lane, 33 to 65 the middle and 66 to 99 the right.
        int rand = Random.Range(0, 100);

        if (rand < 33)
        {
            ruby.transform.position = leftRubyPos;
        }
        else if (rand >= 33 && rand < 66)
        {
            ruby.transform.position = middleRubyPos;
        }
        else
        {
            ruby.transform.position = rightRubyPos;
        }

        // Only the lane's x and z are kept; the height comes from cameraUp.
        ruby.transform.position = new Vector3(ruby.transform.position.x, cameraUp.transform.position.y, ruby.transform.position.z);

        ruby.SetActive(true);
    }

}
