/*
 * Lazily created singleton that relays game events through three static multicast delegates.
 * Components register handlers for play, pause and resume, and playLevel, pauseGame and resumeGame
 * invoke whatever handlers are registered. Creating the instance also creates the TimeController
 * singleton. getInstance touches PlayerManager each time so that its object exists before
 * setPlayerVechicle forwards the vehicle and prefab to it. endLevel only logs the elapsed level
 * time read from TimeController.
 */
using UnityEngine;

public class GeneralManager
{
    public static Camera_Menager mCameraManager;

    public delegate void voidDelegate();
    static voidDelegate mPlayLevelDelegate;
    static voidDelegate mGamePausedDelegate;
    static voidDelegate mGameResumedDelegate;

    private GeneralManager()
    {
        initialiseManagers();
    }

    private static GeneralManager msInstance = null;

    private void initialiseManagers()
    {
        TimeController.getInstance();
    }

    public void setPlayerVechicle(GameObject playerVechicle, GameObject bikePrefab)
    {
        PlayerManager.getInstance().setPlayerVechicle(playerVechicle, bikePrefab);
    }

    public static GeneralManager getInstance()
    {
        if (msInstance == null)
        {
            msInstance = new GeneralManager();
        }

        PlayerManager.getInstance();
        return msInstance;
    }

    public void playLevel()
    {
        Debug.Log("Playing level");
        // At least one handler must be registered before this call, since a delegate with no
        // handlers is null.
        mPlayLevelDelegate();
    }
    
    public void endLevel()
    {
        Debug.Log("Level time was: " + TimeController.getInstance().getLevelTime() + " s");
    }

    public static void registerPlayLevelDelegate(voidDelegate inDelegate)
    {
        // Handlers combine with +=, so registering the same method twice makes it run twice; -=
        // removes one occurrence.
        mPlayLevelDelegate += inDelegate;
    }

    public static void unRegisterPlayLevelDelegate(voidDelegate inDelegate)
    {
        mPlayLevelDelegate -= inDelegate;
    }

    public static void registerPauseGameDelegate(voidDelegate inDelegate)
    {
        mGamePausedDelegate += inDelegate;
    }

    public static void unregisterPauseGameDelegate(voidDelegate inDelegate)
    {
        mGamePausedDelegate -= inDelegate;
    }

    public static void registerResumeGameDelegate(voidDelegate inDelegate)
    {
        mGameResumedDelegate += inDelegate;
    }

    public static void unregisterResumeGameDelegate(voidDelegate inDelegate)
    {
        mGameResumedDelegate -= inDelegate;
    }

    public void pauseGame()
    {
        mGamePausedDelegate();
    }

    public void resumeGame()
    {
        mGameResumedDelegate();
    }
}
