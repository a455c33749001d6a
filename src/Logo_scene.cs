/*
 * Plays a logo intro and then loads build index 1. Start enables the VR camera when OVRDevice
 * reports both a sensor and an HMD, and the ordinary camera otherwise. After 200 frames, Update
 * starts the animations, sound and particles. From then on it fades the full-screen Logo1 and
 * leaves on a key or button press or when the fade sequence ends.
 */
using UnityEngine;


public class Logo_scene : MonoBehaviour
{
    public float fadeSpeed = 1.5f;         // Speed that the screen fades to and from black.
    public float fadeSpeedOut = 2.8f;
    public float pause = 0.7f;
    private int drawDepth = -1000;
    private float alpha = 1.0f;            // The texture's alpha value between 0 and 1.
    private int fadeDir = -1;
    public float pauseLeft;
    public bool pauseOn;
    private int logoNum;
    public Texture2D Logo1;
    public Texture2D Logo2;
    private float timerLoad;
    private bool timerLoadBool;
    public AudioClip aclips;
    public Animation[] animLogo;
    public ParticleSystem PT1;
    public GameObject OVRCamera1;
    public GameObject Camera1;
    bool OVR;

    void Start()
    {
        Screen.lockCursor = true;
        if (OVRDevice.IsSensorPresent() && OVRDevice.IsHMDPresent())
        {
            OVR = true;
            Camera1.SetActive(false);
            OVRCamera1.SetActive(true);
            OVRDevice.ResetOrientation();
        }
        else
        {
            OVR = false;
            Camera1.SetActive(true);
            OVRCamera1.SetActive(false);
        }
    }

    void Update()
    {
        timerLoad = timerLoad + 1;
        if (timerLoad > 200)
        {
            // A very negative value keeps this start block from running again while the timer
            // counts up.
            timerLoad = -10000000;
            animLogo[0].Play();
            animLogo[1].Play();
            animLogo[2].Play();
            animLogo[3].Play();
            animLogo[4].Play();
            animLogo[5].Play();
            audio.PlayOneShot(aclips);
            PT1.Play();
            timerLoadBool = true;
        }

        if (timerLoadBool == true)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("space") || Input.GetKeyDown("enter") || Input.GetKeyDown("escape") || Input.GetButtonDown("360_Start"))
            {
                Screen.lockCursor = false;
                Application.LoadLevel(1);
            }

            // fadeDir -1 lowers alpha at fadeSpeedOut, and +1 raises it at fadeSpeed. Reaching 0
            // advances logoNum and flips the direction. Reaching 1 starts a pause.
            if (pauseOn == false)
            {
                if (fadeDir > 0)
                {
                    alpha = alpha + fadeDir * fadeSpeed * Time.deltaTime;
                }

                if (fadeDir < 0)
                {
                    alpha = alpha + fadeDir * fadeSpeedOut * Time.deltaTime;
                }

                alpha = Mathf.Clamp01(alpha);

                if (alpha == 1)
                {
                    pauseOn = true;
                    pauseLeft = pause;
                }
                else if (alpha == 0 && fadeDir < 0)
                {
                    logoNum = logoNum + 1;
                    fadeDir = -fadeDir;
                }
            }

            if (pauseOn == true)
            {
                // The 0.5 factor makes a pause last twice `pause` in seconds, so 0.7 gives 1.4 s.
                pauseLeft = pauseLeft - .5f * Time.deltaTime;
                if (pauseLeft < 0)
                {
                    pauseOn = false;
                    fadeDir = -fadeDir;
                }
            }

            // Traced from alpha 1: fade out (logoNum 1), fade in, pause, fade out (logoNum 2).
            // pauseLeft is still negative from that pause, so the scene loads in the frame the
            // second fade-out ends.
            if (logoNum == 2 && pauseLeft < 0)
            {
                Screen.lockCursor = false;
                Application.LoadLevel(1);
            }
        }
    }

    void OnGUI()
    {
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;

        // Logo1 is drawn only while logoNum is 0.
        if (logoNum == 0)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Logo1);
        }
    }
}
