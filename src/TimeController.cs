/*
 * Lazily created singleton on a TimeControllerObject that is kept across scene loads; it times
 * each level and applies pause and resume. In Start it registers with GeneralManager's play, pause
 * and resume delegates, so those events reach it only after Start runs. Starting a level stores a
 * level-relative timestamp and runs a coroutine that keeps rechecking until 30 seconds have
 * passed, then logs once. Pausing sets the time scale to zero and resuming sets it back to one.
 */
using System.Collections;
using UnityEngine;
using System.Timers;

public class TimeController : MonoBehaviour
{
    const int DEMO_TIME_LIMIT_SECONDS = 30;
    static GameObject mTimeControllerGameObject;
    float startTimestamp;
    /// <summary>
    /// Reset by each startCountingTime, so the message is logged at most once per start.
    /// </summary>
    bool notifiedTimeUp = false;
    static Timer msTimer;

    public TimeController()
    {
    }

    private static TimeController msInstance = null;

    public static TimeController getInstance()
    {
        if (msInstance == null)
        {
            mTimeControllerGameObject = new GameObject("TimeControllerObject");
            DontDestroyOnLoad(mTimeControllerGameObject);
            msInstance = mTimeControllerGameObject.AddComponent<TimeController>();
        }

        return msInstance;
    }

	// Use this for initialization
	void Start () {
        Debug.Log("Sign up for game events");
        GeneralManager.registerPlayLevelDelegate(startCountingTime);
        GeneralManager.registerPauseGameDelegate(pauseGame);
        GeneralManager.registerResumeGameDelegate(resumeGame);
    }	

    public IEnumerator check(float timeInSeconds)
    {
        Debug.Log("Before yield");
        yield return new WaitForSeconds(timeInSeconds);    
        Debug.Log("After yield");
        float timeElapsed = Time.timeSinceLevelLoad - startTimestamp;
        // Rechecks for the remaining time: if 29.98 seconds have elapsed, it waits 0.02 seconds
        // more and checks again.
        if (Time.timeSinceLevelLoad - startTimestamp > DEMO_TIME_LIMIT_SECONDS)
        {
            if (!notifiedTimeUp)
            {
                Debug.Log("Time is up!");
                notifiedTimeUp = true;
            }
        }
        else
        {
            StartCoroutine
            (
                check(DEMO_TIME_LIMIT_SECONDS - timeElapsed)
            );
        }
    }

    public void startCountingTime()
    {
        Debug.Log("Started counting time...");
        startTimestamp = Time.timeSinceLevelLoad;
        notifiedTimeUp = false;
        StartCoroutine
        (
            check(DEMO_TIME_LIMIT_SECONDS)
        );
    }
    
    public float getLevelTime()
    {
        return Time.timeSinceLevelLoad - startTimestamp;
    }

    public void pauseGame()
    {
        // WaitForSeconds uses scaled time, so the check coroutine also stalls while the time scale
        // is zero.
        Time.timeScale = 0.0f;
    }

    public void resumeGame()
    {
        Time.timeScale = 1;
    }
}
