/*
 * Drives a physics-simulated bike built from jointed Unity rigidbodies, using keyboard, gamepad
 * and values other scripts push in through the FromBike methods. Update reads input axes, handles
 * view and air-spin toggles, and after a crash waits out a timer before dumping the recording,
 * restarting the ghost and asking PlayerManager to respawn. FixedUpdate runs one fixed chain per
 * physics step: Prepare resets per-step values and refreshes the ground-contact flags, then
 * steering, braking, acceleration, balance and stabilization compute values that SetTorque1 turns
 * into torques, and CrashTest may switch into the ragdoll state. Most methods branch on the flags
 * AirOrGround derives from the collision_play gr values, and several fields carry state from one
 * step to the next. Once crashed, only the camera, hand animation and a decaying spin torque still
 * run.
 */
using System;
using UnityEngine;

public class bike_controller : MonoBehaviour
{
    public GameObject Bip1;
    public ConfigurableJoint RagdollConfigurableJointH1, RagdollConfigurableJointH2, RagdollConfigurableJointF1, RagdollConfigurableJointF2;
    public SpringJoint RagdollSpringJoint;
    /// <summary>
    /// Seconds spent in the crashed state; Update resets it to 0 when it respawns the bike.
    /// </summary>
    private float f_deathTimer;
    /// <summary>
    /// Wait before respawning; OnGUI lowers it to 1 second while a headset is in use.
    /// </summary>
    private float f_deathTimerLimit = 3f;
    public Rigidbody BikeBodyPhx, g_HeadsetPhx;
    public ConfigurableJoint ForkSpringConfigurableJoint;
    public Transform ForkShiftBottom, ForkShiftTop;
    public GameObject frameBox;
    public Rigidbody g_FrontWheelBodyPhx, g_BackWheelBodyPhx;
    public PhysicMaterial g_BackWheelPhxMat, g_GlobalPhxMat;
    private collision_play g_BackWheelGroundCollision, g_FrontWheelGroundCollision;
    public collision_play FrameGroundCollision;
    private HingeJoint g_BackWheelHingeJoint;
    public Rigidbody g_BackSuspensionBodyPhx, g_FrontSuspensionBodyPhx;
    public Transform GroundAlignBox;
    public Texture2D fadeOutTexture;
    public ScrRecord ScriptRecord;
    public ScrPlay GhostPlay;
    public AreaDetector aDetector;
    private float s_forkShift;
    public float a = 1f;
    public float b = 1f;
    public float c = 1f;
    public float d = 1f;
    private float s_backSpringShift, f_DLongx, f_VLongx;
    public GameObject HandleBar;
    /// <summary>
    /// Latch set once the brake animation starts, so CrossFade("brake") fires only once until the
    /// main brake drops below 4.
    /// </summary>
    private int BrakeSwitch;
    public collision_play g_HeadColliderCollision;
    public ConfigurableJoint DetachCameraJoint;
    public BoxCollider g_CameraBoxCollider, BikerHeadBoxCollider, g_CubeBoardBoxCollider;
    /// <summary>
    /// Base field of view; CameraControl adds up to 45 degrees with speed.
    /// </summary>
    private float f_initialCameraFOV = 70f;
    public Transform HandleBarMesh;
    public CapsuleCollider FrameCollider;
    public GameObject DetailSound, BikeFallSound, DustEffect;
    public Camera MainCamera;
    public Transform g_CameraShakeTransform, CameraMouseLook;
    public GameObject CameraDetachObject, Hands;
    /// <summary>
    /// While true, CrashTest detects crash conditions but never enters the crashed state.
    /// </summary>
    public bool b_immortal = true;
    public Transform BalanceRecordPos, OverloadH;
    /// <summary>
    /// Set only by CrashTest; nothing in this class sets it back to false.
    /// </summary>
    private bool b_bikeCrashed;
    private float
        f_dropVibrations,
        f_oldSpeed1,
        f_oldSpeed2;
    private bool g_overrideSteering = false;
    /// <summary>
    /// Sign convention used throughout: negative drives forward, positive drives backward;
    /// CameraControl also reads it for the running bob.
    /// </summary>
    private float f_forwardAccel = 1.1f;
    private float f_yawInput;
    private float f_pitchInput = 1.1f;
    private float f_pitchAcc, f_pitchAccF;
    /// <summary>
    /// Handlebar angle in degrees, carried over between steps and written straight to the headset's
    /// local Y rotation.
    /// </summary>
    private float a_steeringAmount = 0.001f;
    /// <summary>
    /// Reset to 0 in Prepare, built up in Stabilization and clamped to ±3 in SetTorque1 before use.
    /// </summary>
    private float fc_rollStab = 0.0001f;
    private float fc_rollInput = 0.0001f;
    private float f_stearTS, f_stearTSAdd;
    /// <summary>
    /// Moves toward ±150 by 10 per step while a balance side is held on the ground and decays by 1
    /// otherwise; beyond ±15 it unlocks spin yaw in the air.
    /// </summary>
    private float s_TSlock;
    /// <summary>
    /// Number of consecutive fully airborne steps after which the steering limit opens to 70 and
    /// air steering speeds up.
    /// </summary>
    private float s_hBarLockTrsh = 20f;
    private float g_fFAddH, g_fFAddHAcc;
    /// <summary>
    /// The ground flags below are recomputed from scratch by AirOrGround at the start of every
    /// step.
    /// </summary>
    private bool anyWheelAir;
    private bool bothWheelAir;
    private bool backWheelG;
    private bool backWheelGonly;
    private bool frontWheelG;
    private bool bothWheelG;
    private bool anyWheelG;
    private bool anyFrameG;
    /// <summary>
    /// Previous step's roll angle, used to get the roll rate across the 0/360 wrap.
    /// </summary>
    private float a_oldBikeZ;
    private float a_bikeZVel, g_fAdditionalIncline, a_bikeIncline;
    /// <summary>
    /// Smoothed roll of the ground under the back wheel, kept within 20 degrees of level.
    /// </summary>
    private float a_normGroundZ = 0.0001f;
    private float c_stab = 20f;
    /// <summary>
    /// Roll stabilization gain: set to 100 while the back wheel touches ground, reduced by 0.02 per
    /// airborne step, kept within 0 to 100.
    /// </summary>
    private float c_stab2 = 80f;
    private float a_inclineSmooth, f_addInclineSmooth, f_balancePosX, f_inclineCamera;
    private float s_hBarLock;
    private float g_fFrontBrakeDelayScalar = 1.0f;
    private float g_fFrontBrakeAccumulator;
    private float g_fCombinedBrakesOn;
    private float g_fCombinedBrakesDelayScalar = 1.0f;
    private float g_fBrakingThreshold = 0.6f;
    private float g_fBrakingTest;
    private float f_mainBrakes;
    private float f_frontBrakes;
    private float f_backBrakesAcc;
    private float c_sensSteer = 5f;
    /// <summary>
    /// Replaced every step by the recorder's handlebar sensitivity in FixedUpdate.
    /// </summary>
    private float c_sensSteer2 = 2f;
    /// <summary>
    /// Crash thresholds for fork compression, rider overload offset and camera tilt, compared in
    /// CrashTest.
    /// </summary>
    private float c_crashF = 0.5f;
    private float c_crashR = 0.5f;
    private float c_crashZ = 0.3f;
    /// <summary>
    /// Phase (f_run) and amplitude (s_runDir) of the camera's running bob.
    /// </summary>
    private float f_run;
    private float s_runDir;
    private bool outTrig;
    /// <summary>
    /// Counted down in Update; a crash cannot start while it is positive.
    /// </summary>
    private float f_upTimer;
    private static bike_controller instance;
    private Vector3 CameraStartPos;
    private float
        a_camsz,
        a_camsx;
    private float i_balanceLeft ,
        i_balanceRight,
        i_moveForward,
        i_moveBackwards,
        i_balanceForward,
        i_balanceBack;
    private bool i_bikeUp,
        i_bikeDown;
    private float i_pull_distance;
    private bool isAltView = false;
    Vector3 BikeAngVel;
    private float f_steerLimit;
    private float f_steerLimitSm;
    private float f_deltaSteering;
    private float f_bikeSpeed;
    /// <summary>
    /// Spin torque scale after a crash, set from the crash speed in CrashTest and driven to 0 in
    /// FixedUpdate.
    /// </summary>
    float addCrTr = 100;
    bool isAndroid;
    /// <summary>
    /// The soft-brake key only applies the main brake above this speed.
    /// </summary>
    float SoftBrakeLim = 5;
    private float a_downPitch;
    int setstop = 0;
    private float CamTurn = 0;
    public bool isHAirLock = false;
    DebugScreen oDebugScreen;
    /// <summary>
    /// Values pushed in by other scripts through the FromBike methods; while set, they replace the
    /// matching keyboard or stick result.
    /// </summary>
    private float i_forwardForceFromBike = 0;
    private float i_steerFromBike = 0;
    private float i_tiltFromBike = 0;
    private float i_brakeRearFromBike = 0;
    private float i_brakeFrontFromBike = 0;
    private bool OVR = false;
    public bool OVRBalanceLock = false;
    private float f_brakeCamShift = 0;
    private float smoothSteer, smoothSteerInput;
    public int area;

    public float SteeringAmount
    {
        get { return a_steeringAmount; }
        set { a_steeringAmount = value; }
    }

    public bool OverrideSteering
    {
        get { return g_overrideSteering; }
        set { g_overrideSteering = value; }
    }

    public float RollInputForce
    {
        get { return fc_rollInput; }
        set { fc_rollInput = value; }
    }

    /// <summary>
    /// Finds scene objects and components, records the camera's starting pose and restores saved
    /// settings before the first step.
    /// </summary>
    void Start()
    {
        // OVR gates the full-screen fade drawn by OnGUI after a crash.
        if (OVRDevice.IsSensorPresent() && OVRDevice.IsHMDPresent())
        {
            OVR = true;
        }
        else OVR = false;

        // Both objects are looked up by name and must exist, otherwise GetComponent is called on
        // null and throws.
        var gObj = GameObject.Find("DebugScreen");
        oDebugScreen = gObj.GetComponent<DebugScreen>();

        var g = GameObject.Find("GHOST_RIDER");
        GhostPlay = g.GetComponent<ScrPlay>();

        // Every physics step uses the back wheel hinge and both wheel collision_play components,
        // so the wheel bodies must carry them.
        g_BackWheelHingeJoint =
            g_BackWheelBodyPhx.GetComponent<HingeJoint>();

        g_BackWheelGroundCollision =
            g_BackWheelBodyPhx.GetComponent<collision_play>();

        g_FrontWheelGroundCollision =
            g_FrontWheelBodyPhx.GetComponent<collision_play>();
        instance = this;
        PlayerPrefs.SetInt("recording", 1);
        // A saved value of 1 disables headset balance input for this session.
        if (PlayerPrefs.GetInt("OVRBalanceLock") == 1)
        {
            OVRBalanceLock = true;
            oDebugScreen.UpdateDebugObject("NO OCULUS BALANCE INPUT", 0);
        }

        // More solver iterations make Unity resolve the joints linking these six bodies more
        // accurately within each step.
        BikeBodyPhx.solverIterationCount = 220;
        g_HeadsetPhx.solverIterationCount = 220;
        g_FrontWheelBodyPhx.solverIterationCount = 220;
        g_BackWheelBodyPhx.solverIterationCount = 220;
        g_BackSuspensionBodyPhx.solverIterationCount = 220;
        g_FrontSuspensionBodyPhx.solverIterationCount = 220;

        // CameraControl rebuilds the camera position from these start values each step.
        CameraStartPos.x = MainCamera.transform.localPosition.x;
        CameraStartPos.y = MainCamera.transform.localPosition.y;
        CameraStartPos.z = MainCamera.transform.localPosition.z;
        // These are raw quaternion components, not Euler angles; CameraControl adds its small sway
        // to them.
        a_camsz = MainCamera.transform.localRotation.z;
        a_camsx = MainCamera.transform.localRotation.x;

        if (Application.platform == RuntimePlatform.Android)
        {
            // detect Android here
            isAndroid = true;
        }

        // A saved AirLock of 1 means free air spin is on (lock off); the T key in Update writes
        // the inverse.
        if(PlayerPrefs.GetInt("AirLock") == 1)
        {
            isHAirLock = false;
        }else isHAirLock = true;
    }

    /// <summary>
    /// Gives other scripts the controller stored by Start.
    /// </summary>
    public static bike_controller Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.Log("bike_controller instance null");
                instance = new bike_controller();
            }
            return instance;
        }
    }

    /// <summary>
    /// Per-frame work: camera views, input sampling, the crash respawn timer and the air-lock
    /// toggle.
    /// </summary>
    void Update()
    {
        if (Input.GetKey("t"))
        {
            CameraMouseLook.localPosition = new Vector3(0.2526855f, -1.486694f, -2.292358f);
        }
        else CameraMouseLook.localPosition = new Vector3(0, 0.5325317f, -2.731781f);

        if (Input.GetKeyDown("g"))
        {
            isAltView = !isAltView; 
        }
        if (isAltView)
        {
            CameraMouseLook.localPosition = new Vector3(5.2526855f, -1.486694f, -2.292358f);
        }
        else CameraMouseLook.localPosition = new Vector3(0, 0.5325317f, -2.731781f);

        if (f_upTimer > 0) f_upTimer -= Time.deltaTime;

        // Holding F4, M and F11 together clears every saved PlayerPrefs value.
        if (Input.GetKey (KeyCode.F4) && Input.GetKey (KeyCode.M) && Input.GetKey (KeyCode.F11)) {
			PlayerPrefs.DeleteAll ();
		}
        // These fields are read later by FixedUpdate, so input is sampled at frame rate and used
        // at physics rate.
        i_moveBackwards = Input.GetAxis("BACK and SOFT BRAKE");
        i_moveForward = Input.GetAxis("FORWARD");
        i_balanceForward = Input.GetAxis("Balance Forward");
        i_balanceBack = Input.GetAxis("Balance Backward");
        i_balanceLeft = Input.GetAxis("Balance Left");
        i_balanceRight = Input.GetAxis("Balance Right");
        // Each frame while crashed, the crash is reported and the timer advances; once it passes
        // the limit (3 s, or 1 s with a headset), the recording is dumped and reset, the ghost
        // restarts and the bike respawns.
        if (b_bikeCrashed)
        {
            PlayerManager.getInstance().bikeCrashed();
            f_deathTimer += Time.deltaTime;
            if (f_deathTimer > f_deathTimerLimit)
            {
                f_deathTimer = 0;
                ScriptRecord.Dump();
                ScriptRecord.setDefault();
                GhostPlay.Start2();
                PlayerManager.getInstance().reinstantAfterCrash();
            }
        }

        // Copied each frame for Prepare, which picks wheel spin drag by area.
        area = aDetector.area;

        // T flips the air lock and saves it in the inverted AirLock form read by Start.
        if (Input.GetKeyDown(KeyCode.T))
        {
            isHAirLock = !isHAirLock;
            if (isHAirLock) PlayerPrefs.SetInt("AirLock", 0);
            else PlayerPrefs.SetInt("AirLock", 1);
        }

        oDebugScreen.UpdateDebugObject("ThreeSixty360 (Press(T)key):", !(isHAirLock));
    }

    /// <summary>
    /// Physics step; the order below matters because each stage reads fields the previous one
    /// wrote.
    /// </summary>
    void FixedUpdate()
    {
        // Must run first: it clears per-step inputs and refreshes the ground flags that everything
        // after depends on.
        Prepare();
        // The handlebar and camera-turn settings reach the bike through its recorder.
        c_sensSteer2 = ScriptRecord.haldle_sens1;
        CamTurn = ScriptRecord.CamTurn;
        // Scaled speed used by every speed threshold in this class; 10 m/s gives 32.25.
        f_bikeSpeed = BikeBodyPhx.velocity.magnitude * 3.225f;
        if (!b_bikeCrashed)
        {
            // Brakes run before acceleration so a locked back wheel is already set up, and balance
            // and stabilization fill the pitch and roll values that SetTorque1 applies before
            // CrashTest checks the result.
            a_steeringAmount = GetSteer(a_steeringAmount);
            SteerFrontWheel(a_steeringAmount);
            InputBrakes1();
            Set_Brakes1();
            f_forwardAccel = InputAcceleration();
            AccelerateBackWheel(f_forwardAccel);
            ProcessedBalanceInput();
            Stabilization();
            SetTorque1();
            CrashTest();
        }

        CameraControl();
        AnimHand1();
        if (b_bikeCrashed)
        {
            // MoveTowards with a step of 100 removes up to 100 per step, so a crash value of 250
            // gives 150, then 50, then 0: the spin lasts only a few steps.
            BikeBodyPhx.AddRelativeTorque(0, -0.2f * addCrTr, 0.2f * addCrTr);
            addCrTr = Mathf.MoveTowards(addCrTr, 0, 100);
            SteerFrontWheelAfterCrash();
        }
    }

    private void SetIV_balanceforward(float value)
    {
        i_balanceForward = value;
    }

    private void SetIV_balancebackward(float value)
    {
        i_balanceBack = value;
    }

    private void SetIV_balanceleft(float value)
    {
        i_balanceLeft = value;
    }

    private void SetIV_balanceright(float value)
    {
        i_balanceRight = value;
    }

    private void SetIV_moveback(float value)
    {
        i_moveBackwards = value;
    }

    /// <summary>
    /// Resets per-step values and sets drag, wheel mass, back-wheel lock and fork spring from
    /// contact, area and speed.
    /// </summary>
    void Prepare()
    {
        f_pitchInput = 0;
        fc_rollInput = 0;
        fc_rollStab = 0;
        f_stearTS = 0;
        f_mainBrakes = 0;
        AirOrGround();
        BikeBodyPhx.drag = 0.025f;
        g_FrontWheelBodyPhx.angularDrag = 5.4f;
        g_BackWheelBodyPhx.angularDrag = 5.4f;

        // Wheel spin drag by area: default 5.4, area 1 gives 4.4, area 2 gives 0.4, area 3 gives
        // 0.04.
        if (area == 1)
        {
            g_FrontWheelBodyPhx.angularDrag = 4.4f;
            g_BackWheelBodyPhx.angularDrag = 4.4f;
        }
        if (area == 2)
        {
            g_FrontWheelBodyPhx.angularDrag = 0.4f;
            g_BackWheelBodyPhx.angularDrag = 0.4f;
        }
        if (area == 3)
        {
            g_FrontWheelBodyPhx.angularDrag = 0.04f;
            g_BackWheelBodyPhx.angularDrag = 0.04f;
        }

        // Below 0.5 scaled speed, a body drag of 50 damps almost all linear motion.
        if (f_bikeSpeed < 0.5f) BikeBodyPhx.drag = 50;
        g_FrontWheelBodyPhx.mass = 8f;
        g_BackWheelBodyPhx.mass = 8f;
        g_HeadsetPhx.angularDrag = 1000;
        // With both wheels airborne, the headset and wheels turn almost freely; on the ground, the
        // spin yaw add is cleared unless a steer key is held.
        if (bothWheelAir)
        {
            g_HeadsetPhx.angularDrag = 10f;
            g_FrontWheelBodyPhx.angularDrag = 0.001f;
            g_BackWheelBodyPhx.angularDrag = 0.001f;
        }
        else
        {
            if (Input.GetAxis("RIGHT") != 1 && Input.GetAxis("LEFT") != 1)
            {
                f_stearTSAdd = 0;
            }
        }
        // The back wheel lock is cleared every step; Set_Brakes1 re-pins it at the current angle
        // only while braking is hard enough.
        JointLimits limits = g_BackWheelHingeJoint.limits;
        limits.max = 0;
        limits.min = 0;
        g_BackWheelHingeJoint.limits = limits;
        g_BackWheelHingeJoint.useLimits = false;

        SoftJointLimit forkLimit = ForkSpringConfigurableJoint.linearLimit;
        // Fork spring follows last step's fork compression from CrashTest: shift 0.2 gives 80,
        // shift 0.05 gives 20, which is raised to 45.
        forkLimit.spring = Mathf.Clamp(s_forkShift * 400, 45, 180);
        forkLimit.damper = 0.16f;
        ForkSpringConfigurableJoint.linearLimit = forkLimit;
        Vector3 frLbox = frameBox.transform.localPosition;
        // Above speed 20 the frame box is lifted to 2.4 and disabled; otherwise it sits at 1.7 and
        // is active.
        if (f_bikeSpeed > 20)
        {
            frLbox.y = 2.4f;
            frameBox.SetActive(false);
        }
        else
        {
            frLbox.y = 1.7f;
            frameBox.SetActive(true);
        }
        frameBox.transform.localPosition = frLbox;
    }

    /// <summary>
    /// Builds the new handlebar angle from the old one: recentring, key and stick input inside a
    /// speed-based limit, then an optional external override.
    /// </summary>
    float GetSteer(float oldSteer)
    {
        float localY = oldSteer;
        // The limit changes by at most 5 degrees per step, so a sudden jump to 70 in the air opens
        // gradually.
        f_steerLimit = FindSteerLimit();
        f_steerLimitSm = Mathf.MoveTowards(f_steerLimitSm, f_steerLimit, 5f);
        f_deltaSteering = FindDeltaSteer(f_bikeSpeed);
        localY = ReturnBarToCenter(localY);
        // Keyboard and stick steering are only added while the angle is inside the smoothed limit; an angle
        // beyond the limit is pulled back to 0.1 degrees inside it.
        if (localY < f_steerLimitSm && localY > -f_steerLimitSm)
        {
            localY = UpdateSteerFromKeyboard(localY);
            localY = UpdateSteerFromXBox(localY);
        }
        if (oldSteer > f_steerLimitSm)
        {
            localY = f_steerLimitSm - 0.1f;
        }
        if(oldSteer < -f_steerLimitSm)
        {
            localY = -f_steerLimitSm + 0.1f;
        }
        // External steering replaces everything above through two smoothing stages: with c = d = b
        // = 1 and a target of 10, the input moves 0.5 per step and the output follows it 0.025 per
        // step.
        if(i_steerFromBike != 0)
        {
            smoothSteerInput = Mathf.MoveTowards(smoothSteerInput, i_steerFromBike, 0.5f * c);
            smoothSteer = Mathf.MoveTowards(smoothSteer, smoothSteerInput, 0.025f * d);
            localY = smoothSteer * b;
        }
        return localY;
    }

    /// <summary>
    /// Maximum handlebar angle: 55 degrees minus a speed term capped at 40, widened to 70 in the
    /// air under spin or after enough airborne steps.
    /// </summary>
    float FindSteerLimit()
    {
        // Speed 0 gives 55; speed 100 gives 100·0.15·1 = 15, so 40; speed 200 gives 200·0.15·2 =
        // 60, capped at 40, so 15.
        float myLimit = Mathf.Abs(55 - Mathf.Clamp(f_bikeSpeed * 0.15f * Mathf.Clamp(f_bikeSpeed * 0.01f, 1, 2.8f), 0, 40));
        oDebugScreen.UpdateDebugObject("myLimitLocal", myLimit);
        if (bothWheelAir)
        {
            if (s_TSlock > 15) myLimit = 70;
        }
        // Counts consecutive fully airborne steps and restarts at 0 on any ground contact.
        if (bothWheelAir)
        {
            s_hBarLock++;
        }
        else
        {
            s_hBarLock = 0;
        }

        if (s_hBarLock > s_hBarLockTrsh)
        {
            myLimit = 70;
        }

        return myLimit;
    }

    /// <summary>
    /// Per-step steering rate by speed band; smaller values make the bars move more slowly.
    /// </summary>
    float FindDeltaSteer(float speedLocal)
    {
        float vDelta = 0;
        // Speed 5 gives 0.05 / 1.25 = 0.04, then 0.0136 after the 0.34 factor; speed 30 gives 0.04
        // / 3.45 ≈ 0.0116, then about 0.0039. At exactly 10, neither band matches and the rate
        // stays 0.
        if (speedLocal < 10) vDelta = 0.05f / Mathf.Clamp(speedLocal * 0.125f + 1, 1f, 1.25f);
        if (speedLocal > 10) vDelta = 0.04f / Mathf.Clamp(speedLocal * (0.04f + speedLocal * 0.0025f), 1f, 4f);
        if (speedLocal > 20) vDelta = 0.04f / Mathf.Clamp(speedLocal * (0.04f + speedLocal * 0.0025f), 1f, 14f);
        vDelta *= 0.34f;
        oDebugScreen.UpdateDebugObject("speedLocal", speedLocal);
        oDebugScreen.UpdateDebugObject("deltaSteerLocal", vDelta);
        // In the air the ground rate is replaced, without the 0.34 factor: a very small rate while
        // locked or before the threshold, and a rate 100 times larger once free spin has been
        // airborne long enough.
        if (bothWheelAir)
        {
            if (isHAirLock || s_hBarLock < s_hBarLockTrsh)
            {
                vDelta = 0.0025f / Mathf.Clamp(speedLocal * 0.18f, 1f, 20f);
            }

            if (!isHAirLock)
            {
                if (s_hBarLock > s_hBarLockTrsh)
                {
                    vDelta = 0.25f / Mathf.Clamp(speedLocal * 0.18f, 1f, 20f);
                }
            }
        }
        return vDelta;
    }

    /// <summary>
    /// Rotates the headset by setting its transform directly rather than through joint forces; the
    /// handlebar mesh copies the same angle.
    /// </summary>
    void SteerFrontWheel(float angle)
    {
        g_HeadsetPhx.transform.localEulerAngles = new Vector3(
            g_HeadsetPhx.transform.localEulerAngles.x,
            angle,
            g_HeadsetPhx.transform.localEulerAngles.z
            );
        HandleBarMesh.localEulerAngles = new Vector3(
            HandleBarMesh.transform.localEulerAngles.x,
            angle,
            HandleBarMesh.transform.localEulerAngles.z
            );
    }

    /// <summary>
    /// After a crash the bars are no longer driven, so the mesh follows whatever angle physics
    /// leaves on the headset.
    /// </summary>
    void SteerFrontWheelAfterCrash()
    {
        HandleBarMesh.localEulerAngles = new Vector3(
            HandleBarMesh.transform.localEulerAngles.x,
            g_HeadsetPhx.transform.localEulerAngles.y,
            HandleBarMesh.transform.localEulerAngles.z
            );
    }

    /// <summary>
    /// Applies steer keys to the angle and, as side effects, sets the extra lean target and the air
    /// spin yaw inputs.
    /// </summary>
    float UpdateSteerFromKeyboard(float localSteer)
    {
        if (Input.GetAxis("RIGHT") == 1)
        {

            // Already turned right: move a fraction of the remaining distance, e.g. rate 0.0136,
            // limit 50, angle 10 and sensitivity 2 give 0.0136·40·0.7·2 ≈ 0.76 degrees.
            if (localSteer > 0)
            {
                g_fAdditionalIncline =
                    Mathf.MoveTowards(g_fAdditionalIncline, 45, 0.4f);
                localSteer += f_deltaSteering * (f_steerLimitSm - localSteer) * 0.7f * c_sensSteer2;
            }
            else
            {
                // At or left of centre: take a fixed large step of 200 times the rate (2.72 at
                // that rate) so the bars cross centre quickly.
                g_fAdditionalIncline =
                    Mathf.MoveTowards(g_fAdditionalIncline, 45, 1.4f);
                localSteer += f_deltaSteering * 200;
            }
            if (s_TSlock > 15)
            {
                if (anyWheelG)
                {
                    f_stearTSAdd = Mathf.MoveTowards(f_stearTSAdd, 1, 0.01f);
                }
            }

            // Under balance spin, yaw input is ±1 in the key's direction; after more than 20
            // airborne steps without it, the key gives 0.75 in the opposite sign.
            if (s_TSlock > 15 || s_TSlock < -15)
            {
                f_stearTS = 1;
            }
            else if (s_hBarLock > 20)
            {
                f_stearTS = -0.75f;
            }

        }
        else if (Input.GetAxis("LEFT") == 1)
        {
            if (localSteer < 0)
            {
                g_fAdditionalIncline =
                    Mathf.MoveTowards(g_fAdditionalIncline, -45, 0.4f);
                localSteer += f_deltaSteering * (-f_steerLimitSm - localSteer) * 0.7f * c_sensSteer2;
            }
            else
            {
                g_fAdditionalIncline =
                    Mathf.MoveTowards(g_fAdditionalIncline, -45, 1.4f);
                localSteer -= f_deltaSteering * 200;
            }
            if (s_TSlock < -15)
            {
                if (anyWheelG)
                {
                    f_stearTSAdd = Mathf.MoveTowards(f_stearTSAdd, -1, 0.01f);
                }
            }

            if (s_TSlock > 15 || s_TSlock < -15)
            {
                f_stearTS = -1;
            }
            else if (s_hBarLock > 20)
            {
                f_stearTS = 0.75f;
            }
        }
        else
            g_fAdditionalIncline =
                Mathf.MoveTowards(g_fAdditionalIncline, 0, 2f);
        // External tilt sets the lean directly and fades with speed: t = speed/130, so at speed
        // 32.5 the factor is 2·(1 − 0.5) = 1.
        if(i_tiltFromBike != 0)
        {
            float t = f_bikeSpeed / 130;
            t = Mathf.Clamp(t, 0, 1);
            g_fAdditionalIncline = 2 *  i_tiltFromBike * (1 - Mathf.Sqrt(t));
        }
        return localSteer;
    }

    float ReturnBarToCenter(float localSteer)
    {
        // A held stick eases the bars towards its own angle (UpdateSteerFromXBox) instead.
        if (Input.GetAxis("LEFT") != 1 && Input.GetAxis("RIGHT") != 1 && Input.GetAxis("LeftStickX") == 0)
        {
            // The rate depends on contact: on the ground 1.8 / clamp(speed·0.2, 1, 10), so speed 5
            // gives 1.8, speed 25 gives 0.36 and speed 50 or more gives 0.18; in the air it is a
            // flat 0.82. Other gr values leave the angle unchanged.
            if (g_BackWheelGroundCollision.gr == 1)
            {
                localSteer = Mathf.MoveTowards
                    (localSteer, 0, 1.8f / Mathf.Clamp(f_bikeSpeed * 0.2f, 1, 10));
            }
            else if (g_BackWheelGroundCollision.gr == 0)
            {
                localSteer = Mathf.MoveTowards
                    (localSteer, 0, 0.82f);
            }
        }
        return localSteer;
    }

    /// <summary>
    /// Eases toward stick position times the limit; a centred stick pulls toward 0 as well, but
    /// ReturnBarToCenter has already acted in that case.
    /// </summary>
    float UpdateSteerFromXBox(float localSteer)
    {
        if (Input.GetAxis("LEFT") != 1 && Input.GetAxis("RIGHT") != 1)
        {
            localSteer += f_deltaSteering *
                (Input.GetAxis("LeftStickX") * f_steerLimitSm - localSteer)
                * 0.3f * c_sensSteer;
        }

        return localSteer;
    }

    /// <summary>
    /// Turns brake inputs into brake amounts for Set_Brakes1; the main brake was already reset to 0
    /// by Prepare.
    /// </summary>
    void InputBrakes1()
    {
        if (Input.GetAxis("Front Brake") == 1)
        {
            // The front brake builds by 2.5 per step up to 150 and drops to 0 on release.
            f_frontBrakes = Mathf.MoveTowards(f_frontBrakes, 150f, 2.5f);
        } 
        else
        {
            f_frontBrakes = 0;
        }

        if (Input.GetAxis("BACK and SOFT BRAKE") == 1 && f_bikeSpeed > SoftBrakeLim)
        {
            f_mainBrakes = 15;
        }

        if (Input.GetAxis("BRAKE") == 1 || setstop == 1 || Input.GetButton("B1"))
        {
            // The back brake builds by 0.5 per step up to 350 while BRAKE, B1 or setstop is
            // active, and resets to 0 otherwise.
            f_backBrakesAcc = Mathf.MoveTowards(f_backBrakesAcc, 350, 0.5f);
        } 
        else
        {
            f_backBrakesAcc = 0;
        }
        if (i_brakeRearFromBike > 0)
            f_mainBrakes = i_brakeRearFromBike;

        if (i_brakeFrontFromBike > 0)
            f_frontBrakes = i_brakeFrontFromBike * 2f;

    }

    /// <summary>
    /// Brakes act as wheel angular drag; hard enough braking pins the back wheel hinge and lowers
    /// friction so the wheel slides.
    /// </summary>
    void Set_Brakes1()
    {
        if (f_frontBrakes > 0) g_FrontWheelBodyPhx.angularDrag = f_frontBrakes;
        if (f_mainBrakes > 0 || f_backBrakesAcc > 0)
        {
            // The back drag uses the main brake plus at most 35 of the ramped brake.
            g_BackWheelBodyPhx.angularDrag = f_mainBrakes +
                Mathf.Clamp(f_backBrakesAcc, 0, 35);
        }
        // Lock rule: brake sum above 4 + speed, so at speed 20 a held BRAKE locks after about 50
        // steps (25 > 24), and at standstill after about 9.
        if (f_backBrakesAcc + f_mainBrakes > (4 + f_bikeSpeed))
        {
            // These are shared PhysicMaterial assets, so the change applies to every collider that
            // uses them, not just this wheel.
            g_BackWheelPhxMat.dynamicFriction = 0.2f;
            g_BackWheelPhxMat.staticFriction = 4;
            g_GlobalPhxMat.staticFriction = 2;
            JointLimits limits = g_BackWheelHingeJoint.limits;
            limits.max = g_BackWheelHingeJoint.angle;
            limits.min = g_BackWheelHingeJoint.angle;
            g_BackWheelHingeJoint.limits = limits;
            g_BackWheelHingeJoint.useLimits = true;
            c_stab2 = 100;
            c_stab = 40;
            if(g_BackWheelGroundCollision.gr == 1f)
            {
            }
        }
        else
        {
            c_stab = 15;
            g_BackWheelPhxMat.dynamicFriction = 150;
            g_BackWheelPhxMat.staticFriction = 800;
            g_GlobalPhxMat.staticFriction = 800;
        }

        if (f_bikeSpeed > 10)
        {
            // Above speed 10 the camera shifts toward (back + 2.5·main − front)·0.004 at 0.01 per
            // step; a main brake of 15 alone aims at 0.15.
            f_brakeCamShift = Mathf.MoveTowards(f_brakeCamShift,
                               (f_backBrakesAcc + f_mainBrakes * 2.5f - f_frontBrakes) * 0.004f,
                               0.01f);
        }
        else f_brakeCamShift = Mathf.MoveTowards(f_brakeCamShift, 0, 0.02f);
    }

    /// <summary>
    /// Returns the drive direction: backward keys give +1, forward keys give −1 only with some
    /// wheel or frame contact, otherwise the trigger axis.
    /// </summary>
    float InputAcceleration()
    {
        f_forwardAccel = 0;
        if ((i_moveBackwards == 1) || (Input.GetAxis("BACK and SOFT BRAKE") == 1))
        {
			f_forwardAccel = 1;
        }
        else if(anyFrameG && (i_moveForward == 1 || Input.GetAxis("FORWARD") == 1))
        {
            f_forwardAccel = -1;
        }
        else f_forwardAccel = Input.GetAxis("Stick_Trigger");

        if(i_forwardForceFromBike != 0)
        {
            // External force is scaled by 100: a force of 100 with a = 1 gives −1, full forward.
            f_forwardAccel = -a * i_forwardForceFromBike / 100;
        }
        oDebugScreen.UpdateDebugObject("f_forwardAccel", f_forwardAccel);
        return f_forwardAccel;
    }

    /// <summary>
    /// Torque falls with speed. Forward at speed 0 gives 172·25·4 = 17200, times 0.0961 ≈ 1653; at
    /// speed 10 the divisor is 17, about 97. Full reverse at standstill gives about 248.
    /// </summary>
    void AccelerateBackWheel (float direction)
    {
        float backwardsA = 15;
        float forwardA = 25;
        float forwardLimit = 4;
        float backwardsLimit = 1;
        float torque = 0;
        if (direction < 0)
        {
            torque = 172 * direction * forwardA * forwardLimit / (1 + f_bikeSpeed * 0.4f * forwardLimit);
        }
        if (direction > 0)
        {
            torque = 172 * direction * backwardsA * backwardsLimit / (1 + f_bikeSpeed * 0.4f * backwardsLimit);
        }
        g_BackWheelBodyPhx.AddRelativeTorque(0, torque * 0.0961f, 0);
    }

    /// <summary>
    /// Turns balance keys and sticks into pitch and roll inputs, pitch accumulators, spin lock and
    /// the rider and camera offsets.
    /// </summary>
    void ProcessedBalanceInput()
    {
        float ovrBalance = 0;
        if (!OVR || OVRBalanceLock) ovrBalance = 0;

        if (i_balanceForward == 1 || Input.GetAxis("LeftStickY") > 0.5f || ovrBalance > 0)
        {
            // The balance offset moves ±1.5 per step while held, decays 0.8 per step, and is
            // clamped to ±40 below.
            f_balancePosX += 1.5f;
            f_pitchInput = 0.075f;
            if(ovrBalance > 0)
            {
                f_pitchInput = 0.075f * ovrBalance * 1.5f;
            }
        }
        else
        {
            if (i_balanceBack == 1 || Input.GetAxis("LeftStickY") < -0.5f || ovrBalance < 0)
            {
                f_balancePosX -= 1.5f;
                f_pitchInput = -0.075f;
                if (ovrBalance < 0)
                {
                    f_pitchInput = 0.075f * ovrBalance * 1.5f;
                }
            }
            else
            {
                f_balancePosX = Mathf.MoveTowards(f_balancePosX, 0, 0.8f);
            }
        }

        // With wheel contact, these assignments replace the ±0.075 pitch set above; the front
        // brake key takes priority.
        if (g_BackWheelGroundCollision.gr == 1 || g_FrontWheelGroundCollision.gr == 1)
        {
            if (Input.GetAxis("Front Brake") == 1)
            {
                f_pitchInput = 1.9f;
            }
            else
            {
                if (i_balanceForward == 1 || ovrBalance > 0)
                {
                    if(ovrBalance > 0)
                    {
                        f_pitchInput = 1.9f * ovrBalance * 3;
                        // The accumulators grow toward 4 while held and reset only when the back
                        // wheel is grounded without input; SetTorque1 uses them for air pitch.
                        f_pitchAcc = Mathf.MoveTowards(f_pitchAcc, 4, 0.02f * ovrBalance * 0.1f);
                    }
                    if(i_balanceForward == 1)
                    {
                        f_pitchInput = 2.9f;
                        f_pitchAccF = Mathf.MoveTowards(f_pitchAccF, 4, 0.02f);
                    }
                    
                }
                else
                {
                    if (Input.GetAxis("LeftStickY") > 0)
                    {
                        f_pitchInput = 1.5f * Input.GetAxis("LeftStickY");
                        f_pitchAccF += 0.015f * Input.GetAxis("LeftStickY");
                    }
                    else
                    {
                        if (g_BackWheelGroundCollision.gr == 1) f_pitchAccF = 0;
                    }
                }

                if (i_balanceBack == 1 || ovrBalance < 0)
                {
                    if (ovrBalance < 0)
                    {
                        f_pitchInput = 2.1f * ovrBalance * 3;
                        f_pitchAcc = Mathf.MoveTowards(f_pitchAcc, 4, -0.02f * ovrBalance * 0.1f);
                    }
                    if (i_balanceBack == 1)
                    {
                        f_pitchInput = -2.1f;
                        f_pitchAcc = Mathf.MoveTowards(f_pitchAcc, 4, 0.02f);
                    }

                }
                else
                {
                    if (Input.GetAxis("LeftStickY") < 0)
                    {
                        f_pitchInput = 2f * Input.GetAxis("LeftStickY");
                        f_pitchAcc += -0.02f * Input.GetAxis("LeftStickY");
                    }
                    else
                    {
                        if (g_BackWheelGroundCollision.gr == 1) f_pitchAcc = 0;
                    }
                }
            }

        }

        // On the ground, balance left/right leans the bike, applies a strong roll input and builds
        // the spin lock; in the air, only a small roll input is applied.
        if (g_BackWheelGroundCollision.gr == 1 || g_FrontWheelGroundCollision.gr == 1)
        {
            if (Input.GetAxis("Balance Left") == 1 || i_balanceLeft == 1)
            {
                g_fAdditionalIncline =
                        Mathf.MoveTowards(g_fAdditionalIncline, -45, 1.4f);
                fc_rollInput = 1.4f;
                s_TSlock = Mathf.MoveTowards(s_TSlock, 150, 10f);
            }
            else if (Input.GetAxis("Balance Right") == 1 || i_balanceRight == 1)
            {
                g_fAdditionalIncline =
                        Mathf.MoveTowards(g_fAdditionalIncline, 45, 1.4f);
                fc_rollInput = -1.4f;
                s_TSlock = Mathf.MoveTowards(s_TSlock, -150, 10f);
            }
            else
            {
                s_TSlock =
                    Mathf.MoveTowards(s_TSlock, 0, 1f);
            }
        }
        else
        {
            if (Input.GetAxis("Balance Left") == 1 || i_balanceLeft == 1)
            {
                fc_rollInput = 0.05f;
            }
            if (Input.GetAxis("Balance Right") == 1 || i_balanceRight == 1)     
            {
                fc_rollInput = -0.05f;
            }
            // Right-stick roll replaces the key roll in the air whenever the stick is off centre.
            if (Input.GetAxis("RightStickX") > 0)
            {
                fc_rollInput = -0.08f * Input.GetAxis("RightStickX");
            }
            if (Input.GetAxis("RightStickX") < 0)
            {
                fc_rollInput = -0.08f * Input.GetAxis("RightStickX");
            }
        }

        f_balancePosX = Mathf.Clamp(f_balancePosX, -40, 40);
        // The rider marker moves with the balance offset and is mirrored while the back wheel is
        // airborne.
        if (g_BackWheelGroundCollision.gr == 1)
        {
            BalanceRecordPos.localPosition = 
                new Vector3(
                f_balancePosX * 2f, BalanceRecordPos.localPosition.y, 
                BalanceRecordPos.localPosition.z);
        }
        if (g_BackWheelGroundCollision.gr == 0)
        {
            BalanceRecordPos.localPosition =
                new Vector3(
                -f_balancePosX * 2f, BalanceRecordPos.localPosition.y,
                BalanceRecordPos.localPosition.z);
        }

        // Holding balance back tilts the camera up to 25 degrees at 1 degree per step.
        if(i_balanceBack == 1)
        {
            f_inclineCamera =
                    Mathf.MoveTowards(f_inclineCamera, 25, 1f);
        }else
        {
            f_inclineCamera =
                    Mathf.MoveTowards(f_inclineCamera, 000, 1f);
        }

    }

    /// <summary>
    /// Builds the roll stabilization from the bike's lean relative to the ground plus its roll
    /// rate, and updates the stabilization gain.
    /// </summary>
    void Stabilization()
    {
        if (g_BackWheelGroundCollision.gr == 1)
        {
            BikeBodyPhx.angularDrag = c_stab2 * 0.5f;
        }

        if (b_bikeCrashed)
            c_stab2 = 0;

        var aGroundCol = g_BackWheelGroundCollision.vcollground;
        // Roll rate with wrap handling: old 359 and new 1 give 358, which is over 300, so the rate
        // becomes −2.
        if ((a_oldBikeZ - BikeBodyPhx.rigidbody.transform.localEulerAngles.z)<-300)
        {
            a_bikeZVel = a_oldBikeZ - BikeBodyPhx.rigidbody.transform.localEulerAngles.z + 360;
        }
        else if ((a_oldBikeZ - BikeBodyPhx.rigidbody.transform.localEulerAngles.z) > 300)
        {
            a_bikeZVel = a_oldBikeZ - BikeBodyPhx.rigidbody.transform.localEulerAngles.z - 360;
        }
        else
        {
            a_bikeZVel = a_oldBikeZ - BikeBodyPhx.rigidbody.transform.localEulerAngles.z;
        }
       
        a_oldBikeZ = BikeBodyPhx.rigidbody.transform.localEulerAngles.z;

        GroundAlignBox.position = BikeBodyPhx.rigidbody.transform.position;
        // The box faces along the bike with the back wheel's ground normal as up, so its roll is
        // the ground's roll under the bike.
        GroundAlignBox.rotation = Quaternion.LookRotation(
                        BikeBodyPhx.rigidbody.transform.TransformDirection(Vector3.forward),
                        aGroundCol);
        a_normGroundZ = Mathf.MoveTowards(a_normGroundZ, GroundAlignBox.localEulerAngles.z, 5.05f);

        // Large jumps of more than 50 degrees snap instead of easing; the clamps then keep the
        // ground roll between 340 and 20 degrees.
        if((Mathf.Abs(Mathf.Abs(GroundAlignBox.localEulerAngles.z) - Mathf.Abs(a_normGroundZ))) > 50)
        {
            a_normGroundZ = GroundAlignBox.localEulerAngles.z;
        }

        if (a_normGroundZ < 340 && a_normGroundZ>180)
        {
            a_normGroundZ = 340;
        }
        if (a_normGroundZ > 20 && a_normGroundZ < 180)
        {
            a_normGroundZ = 20;
        }

        float incline = BikeBodyPhx.rigidbody.transform.localEulerAngles.z - a_normGroundZ + g_fAdditionalIncline ;
        float inclineRad = Mathf.Deg2Rad * incline;

        // Sine handles the angle wrap: a bike roll of 350 over level ground gives the same −0.17
        // as −10. With gains 100 and 15, a 10° lean gives −0.174·7.5 ≈ −1.30.
        fc_rollStab -= 
            Mathf.Sin(inclineRad)
            * 5 * c_stab2 * 0.001f * c_stab;

        fc_rollStab += a_bikeZVel * 15 * 0.1f * c_stab2 * 0.01f;

        a_bikeIncline =
            Mathf.Sin(Mathf.Deg2Rad * (BikeBodyPhx.rigidbody.transform.localEulerAngles.z - a_normGroundZ));

        // The steering lean term fades in at 0.01 per step above speed 14: steer 10 at speed 40
        // subtracts 10·40·0.005 = 2 once fully faded in.
        if(f_bikeSpeed > 14)
        {
            f_addInclineSmooth =
                Mathf.MoveTowards(f_addInclineSmooth, 1, 0.01f);
        }else
        {
            f_addInclineSmooth =
                Mathf.MoveTowards(f_addInclineSmooth, 0, 0.02f);
        }
        if(i_tiltFromBike != 0)
        {
            fc_rollStab -= 0.01f * f_bikeSpeed * f_addInclineSmooth * 0.005f;
        }else
        fc_rollStab -= a_steeringAmount * f_bikeSpeed * f_addInclineSmooth * 0.005f;

        if (g_BackWheelGroundCollision.gr == 1f)
        {
            c_stab2 = 100;
        }
        else
        {
            c_stab2 -= 0.02f;
        }
        if (c_stab2 <= 0)
        {
            c_stab2 = 0;
        }
        if (c_stab2 > 100)
            c_stab2 = 100;

    }

    /// <summary>
    /// Applies torques from the step's pitch, roll, yaw and stabilization values, with separate
    /// paths for the air, ground and frame contact.
    /// </summary>
    void SetTorque1()
    {

        fc_rollStab = Mathf.Clamp(fc_rollStab, -3f, 3f);

        if (anyWheelG)
        {
            // Sampled only with wheel contact, so air pitch damping uses the last grounded angular
            // velocity.
            BikeAngVel = BikeBodyPhx.transform.InverseTransformDirection(BikeBodyPhx.angularVelocity);
        }

        if (bothWheelAir)
        {
            BikeBodyPhx.angularDrag = 50;
            // Pitch input alone at 0.075 gives 0.075·0.7·2400 = 126.
            float finalPitch =
             (f_pitchAccF * 0.2f - f_pitchAcc * 0.55f + BikeAngVel.x * 0.1f +
                        f_pitchInput * 14 * 1 * 10 * 0.05f) * 2400;

            // The air lock removes all air yaw; otherwise spin add contributes 1240 per unit and
            // the turn key 300.
            float finalYaw = f_yawInput * 200 + f_stearTS * 300 + f_stearTSAdd * 4000 * 0.31f;
            if (isHAirLock) finalYaw = 0;
            // A roll input of 0.05 gives 13950·0.05 ≈ 698.
            float finalRoll = 45000f *
                (fc_rollInput)* 0.31f;
            BikeBodyPhx.AddRelativeTorque(
                finalPitch,
                finalYaw,
                finalRoll);
        }

        if (backWheelG)
        {
            BikeBodyPhx.AddRelativeTorque(
                0,
                0,
                1116f * fc_rollStab);
            BikeBodyPhx.AddRelativeTorque(
                0,
                0, 
                1116f * fc_rollInput);
            // With both wheels grounded, any roll stabilization or roll input also pitches the
            // bike in the same negative direction whatever the roll sign: 790.5 and 148.8 per
            // unit.
            if (bothWheelG)
                BikeBodyPhx.AddRelativeTorque(
                    -Mathf.Abs(1500 * fc_rollStab) * 0.31f * 0.85f *0.1f * 20,
                    0,
                    0);

            if (bothWheelG)
                BikeBodyPhx.AddRelativeTorque(
                    -Mathf.Abs(1500 * fc_rollInput) * 0.31f * 0.8f * 0.4f,
                    0,
                    0);
        }

        if (anyFrameG && f_pitchInput > 0)
        {
            BikeBodyPhx.AddRelativeTorque(
                    1116f * (f_pitchInput * 0.5f),
                    0,
                    0);
        }

        if (anyFrameG && f_pitchInput < 0)
        {
            float pitchAngle = BikeBodyPhx.rigidbody.transform.localEulerAngles.x;
            // Pitch angles under 180 are moved up by 360 so that forward pitch sits above 360 and
            // clamps to the limit.
            if (pitchAngle < 180) pitchAngle += 360;
            float limitBackflip = (360 - Mathf.Clamp(f_bikeSpeed * 0.25f, 0, 55));
            // Backward pitch torque scales with how close the pitch is to level: at speed 0, 330
            // degrees gives 1.2·35/60 = 0.7, 300 or less gives 0.1. At speed 100 the limit is 335,
            // capping the factor at 0.8.
            float angleControllPitch = 1.2f * ((Mathf.Clamp(pitchAngle, 300, limitBackflip) - 295) / 60);
            BikeBodyPhx.AddRelativeTorque(
                    1953f * (f_pitchInput * 1) * angleControllPitch,
                    0,
                    0);
        }
    }

    /// <summary>
    /// Sets camera pitch, bob, sway, offsets and field of view from speed, steering, balance and
    /// braking; it does nothing once crashed.
    /// </summary>
    void CameraControl()
    {
        if (!b_bikeCrashed)
        {
            if (f_forwardAccel < 0)
            {
                // While driving forward, the bob amplitude eases toward 1 faster at higher speed
                // and the phase advances; after release both ease to 0.
                s_runDir = Mathf.MoveTowards(s_runDir, 1, 0.001f * f_bikeSpeed + 0.015f);
                f_run += 0.05f * s_runDir * Mathf.Clamp(f_bikeSpeed * 0.02f, 0, 1) + 0.01f;
            }
            else
            {
                s_runDir = Mathf.MoveTowards(s_runDir, 0, 0.025f);
                f_run =
                    Mathf.MoveTowards(f_run, 0, 0.025f);
            }
            if (s_runDir == 0)
            {
                f_run = 0;
            }

            if (!backWheelG)
            {
                a_bikeIncline = 0;
            }

            a_inclineSmooth = Mathf.Clamp(
                Mathf.MoveTowards(a_inclineSmooth, a_bikeIncline, 0.01f)
                , -1, 1);

            if (bothWheelAir && s_hBarLock > 5)
            {
                a_downPitch = Mathf.MoveTowards(a_downPitch, 25, 0.5f);
            }
            else
            {
                a_downPitch = Mathf.MoveTowards(a_downPitch, 0, 1f);
            }

            // Pitch eases down by 0.8 per degree of speed up to 35: speed 0 gives 25, speed 50
            // gives −10, plus air, turn and balance tilts.
            float localCamX = a_downPitch + 25 - Mathf.Clamp(f_bikeSpeed * 0.8f, 0, 35) + CamTurn + f_inclineCamera;
            float localCamY = 0;
            float localCamZ = 0;

            g_CameraShakeTransform.localEulerAngles = new Vector3(
                localCamX - Mathf.Sin(f_run) * 4 * s_runDir,
                localCamY + a_steeringAmount * 0.5f,
                localCamZ + Mathf.Sin(f_run) * 4 * s_runDir
            );

            MainCamera.transform.localPosition = new Vector3(
                a_steeringAmount * 0.005f,
                MainCamera.transform.localPosition.y,
                MainCamera.transform.localPosition.z);

            // Rebuilt from the start position each step, so offsets never accumulate; a balance
            // offset of 40 moves the camera 0.32 back.
            MainCamera.transform.localPosition = new Vector3(
                a_steeringAmount * 0.005f,
                CameraStartPos.y,
                CameraStartPos.z - (f_balancePosX * 0.008f));

            MainCamera.transform.localPosition = new Vector3(
                MainCamera.transform.localPosition.x + Mathf.Sin(f_run) * 0.025f * s_runDir + a_inclineSmooth * 0.5f,
                MainCamera.transform.localPosition.y + Mathf.Sin(2 * f_run) * 0.05f * s_runDir,
                MainCamera.transform.localPosition.z + f_brakeCamShift
            );

            // Adds slow sine sway to the stored raw quaternion x and z components.
            MainCamera.transform.localRotation = new Quaternion(
                Mathf.Sin(Time.time * 4) * 0.002f + a_camsx,
                MainCamera.transform.localRotation.y,
                Mathf.Sin(Time.time * 3) * 0.002f + a_camsz,
                MainCamera.transform.localRotation.w);

            // Speed 100 gives 70 + 25 = 95 degrees.
            MainCamera.fieldOfView = f_initialCameraFOV + Mathf.Clamp(f_bikeSpeed * 0.25f, 0f, 45f);
        }
    }

    /// <summary>
    /// Checks the crash conditions each step and, on the first qualifying one, turns the bike and
    /// rider into free physics objects.
    /// </summary>
    void CrashTest()
    {
        // Keeps the speed from two steps back, used as the crash speed.
        f_oldSpeed2 = f_oldSpeed1;
        f_oldSpeed1 = f_bikeSpeed;

        // Fork compression measured from two markers; Prepare also uses it next step for the fork
        // spring.
        s_forkShift =
            Vector3.Magnitude(ForkShiftBottom.position - ForkShiftTop.position);
        if (s_forkShift > 0.7f)
        {
        }

        // Any one condition is enough: fork over 0.5, overload marker behind −0.5, camera box
        // rotation component over 0.3, or head collision count over 4.
        if (s_forkShift > c_crashF || OverloadH.localPosition.z < -c_crashR ||
            g_CameraBoxCollider.transform.localRotation.x > c_crashZ ||
            g_HeadColliderCollision.Collision > 4)
        {
            if (!b_bikeCrashed && f_upTimer <= 0 && !b_immortal)
            {
                ScriptRecord.SetCrashpos();

                // The camera is detached and its joint destroyed so it falls freely, and the
                // camera box takes over as the head collider on layer 10.
                CameraDetachObject.transform.parent = null;
                CameraDetachObject.rigidbody.angularDrag = 5;
                Destroy(DetachCameraJoint);

                BikerHeadBoxCollider.enabled = false;
                g_CameraBoxCollider.enabled = true;
                g_CameraBoxCollider.gameObject.layer = 10;

                b_bikeCrashed = true;
                Hands.SetActive(false);
                FrameCollider.enabled = true;
                f_dropVibrations = f_oldSpeed2;
                BikeBodyPhx.drag = 0.25f;
                BikeBodyPhx.angularDrag = 0.1f;
                g_HeadsetPhx.angularDrag = 0;

                // The wheels switch from capsule to mesh colliders; each wheel must have both
                // kinds in its children.
                CapsuleCollider FrictionObj = g_FrontWheelBodyPhx.gameObject.GetComponentInChildren<CapsuleCollider>();
                CapsuleCollider BackFrictionObj = g_BackWheelBodyPhx.gameObject.GetComponentInChildren<CapsuleCollider>();
                FrictionObj.enabled = false;
                BackFrictionObj.enabled = false;

                MeshCollider FrictionObj1 = g_FrontWheelBodyPhx.gameObject.GetComponentInChildren<MeshCollider>();
                MeshCollider BackFrictionObj1 = g_BackWheelBodyPhx.gameObject.GetComponentInChildren<MeshCollider>();
                FrictionObj1.enabled = true;
                BackFrictionObj1.enabled = true;

                // Spin torque from crash speed: speed 20 with random 0.3 gives 6, over 0.5, so
                // 6·20 = 120; random 0.01 gives 0.2, raised to 0.5·20 = 10; exactly 0 stays 0.
                float rst = UnityEngine.Random.Range(-1f, 1f) * f_oldSpeed2;
                if (rst > 0.5f || rst < -0.5f)
                {
                    rst *= f_oldSpeed2;
                }
                else if (rst > 0)
                {
                    rst = 0.5f * f_oldSpeed2;
                }
                else if (rst < 0)
                {
                    rst = -0.5f * f_oldSpeed2;
                }
                addCrTr = rst;
                Vector3 relV = BikeBodyPhx.transform.position;
                relV.x++;
                relV.x -= 2;
                relV.y++;
                relV.y++;

                // The rider is unparented and its attachment joints disconnected so the ragdoll
                // separates from the bike.
                Bip1.transform.parent = null;

                RagdollConfigurableJointH1.connectedBody = null;
                RagdollConfigurableJointH2.connectedBody = null;
                RagdollConfigurableJointF1.connectedBody = null;
                RagdollConfigurableJointF2.connectedBody = null;
                RagdollSpringJoint.connectedBody = null;

                // The true argument includes inactive children; every CharacterJoint gets softer
                // twist and swing springs.
                Component[] components = Bip1.GetComponentsInChildren<CharacterJoint>(true);
                for (int i = 0; i < components.Length; i++)
                {
                    var cj = components[i].GetComponent<CharacterJoint>();
                    SoftJointLimit highTwist = cj.highTwistLimit;
                    SoftJointLimit lowTwist = cj.lowTwistLimit;
                    SoftJointLimit swing1 = cj.swing1Limit;

                    highTwist.spring = 10;
                    lowTwist.spring = 10;
                    swing1.spring = 15;

                    cj.highTwistLimit = highTwist;
                    cj.lowTwistLimit = lowTwist;
                    cj.swing1Limit = swing1;
                }

                // A fork compression over 1 sets the front hinge's break force to 1, so it breaks
                // under almost any load.
                if (s_forkShift > 1)
                {
                    var gH = g_FrontWheelBodyPhx.GetComponent<HingeJoint>();
                    gH.breakForce = 1f;
                }
                
            }
        }
    }

    /// <summary>
    /// Picks the handlebar animation: idle below speed 10, run above 10, brake once per brake
    /// press; at exactly 10 nothing changes.
    /// </summary>
    void AnimHand1()
    {
        if (f_bikeSpeed < 10 && BrakeSwitch == 0)
        {
            HandleBar.animation.CrossFade("idle", 0.2f);
        }
        if (f_bikeSpeed > 10 && BrakeSwitch == 0)
        {
            HandleBar.animation.CrossFade("run", 0.2f);
        }
        if (f_mainBrakes > 5 && BrakeSwitch == 0)
        {
            HandleBar.animation.CrossFade("brake", 0.2f);
            BrakeSwitch = 1;
        }
        if (f_mainBrakes < 4)
        {
            BrakeSwitch = 0;
        }
    }

    /// <summary>
    /// Derives contact flags from gr, where 1 means contact and 0 airborne; any other gr value sets
    /// neither.
    /// </summary>
    void AirOrGround()
    {
        anyWheelAir = false;
        bothWheelAir = false;
        backWheelGonly = false;
        frontWheelG = false;
        bothWheelG = false;
        anyWheelG = false;
        backWheelG = false;
        anyFrameG = false;
        if (g_BackWheelGroundCollision.gr == 0 || g_FrontWheelGroundCollision.gr == 0)
        {
            anyWheelAir = true;
        }
        if (g_BackWheelGroundCollision.gr == 0 && g_FrontWheelGroundCollision.gr == 0)
        {
            bothWheelAir = true;
        }
        if (g_BackWheelGroundCollision.gr == 1 && g_FrontWheelGroundCollision.gr == 0)
        {
            backWheelGonly = true;
        }
        if (g_BackWheelGroundCollision.gr == 0 && g_FrontWheelGroundCollision.gr == 1)
        {
            frontWheelG = true;
        }
        if (g_BackWheelGroundCollision.gr == 1 && g_FrontWheelGroundCollision.gr == 1)
        {
            bothWheelG = true;
        }
        if (g_BackWheelGroundCollision.gr == 1 || g_FrontWheelGroundCollision.gr == 1)
        {
            anyWheelG = true;
        }
        if (g_BackWheelGroundCollision.gr == 1)
        {
            backWheelG = true;
        }
        // Frame contact counts toward anyFrameG, which forward drive and frame pitch torques
        // require.
        if (g_BackWheelGroundCollision.gr == 1 || g_FrontWheelGroundCollision.gr == 1 || FrameGroundCollision.gr == 1)
        {
            anyFrameG = true;
        }
    }

    /// <summary>
    /// Values stay in effect until the caller sets them again; 0 returns control to keys and
    /// sticks.
    /// </summary>
    public void ForwardForceFromBike(float force)
    {
        i_forwardForceFromBike = force;
    }

    public void SteerFromBike(float angle)
    {
        i_steerFromBike = angle;
    }

    public void TiltFromBike(float angle)
    {
        i_tiltFromBike = angle * 0;
    }

    public void BrakeRearFromBike(float brake)
    {
        i_brakeRearFromBike = brake;
    }

    public void BrakeFrontFromBike(float brake)
    {
        i_brakeFrontFromBike = brake;
    }

    /// <summary>
    /// Up stores the pull distance and down clears it; with both false, nothing changes.
    /// </summary>
    public void PullBike(bool bikeUp, bool bikeDown, float distance)
    {
        if (bikeUp)
        {
            i_bikeUp = true;
            i_bikeDown = false;
            i_pull_distance = distance;
        }
        else if (bikeDown)
        {
            i_bikeUp = false;
            i_bikeDown = true;
            i_pull_distance = 0;
        }
    }

    /// <summary>
    /// While crashed with a headset, each GUI pass covers the whole screen with the fade texture.
    /// </summary>
    void OnGUI()
    {
        if (b_bikeCrashed && OVR)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
            f_deathTimerLimit = 1;
        }
    }

    /// <summary>
    /// Maps the amount to a scalar between 0.1 and 1: 0.3 gives 0.7, and anything from 0.9 up gives
    /// 0.1.
    /// </summary>
    void OverrideFrontBrakesDelay(float amount)
    {
        g_fFrontBrakeDelayScalar = 1.0f - Mathf.Clamp(amount, 0.0f, 0.9f);
    }

    void OverrideCombinedBrakesDelayScalar(float amount)
    {
        g_fCombinedBrakesDelayScalar = 1.0f - Mathf.Clamp(amount, 0.0f, 0.9f);
    }

    void Brake(float amount)
    {
        Debug.Log("Debug: Braking: " + amount);
    }

    /// <summary>
    /// From 0.6 up, the overshoot past the threshold sets the delay: 0.8 gives (1 − 0.8)/0.4 = 0.5,
    /// so a scalar of 0.5; 0.6 gives a scalar of 1; at 1.0 the modifier is 0 and nothing is
    /// changed.
    /// </summary>
    void OverrideCombinedBrakes(float amount)
    {
        g_fCombinedBrakesOn = Mathf.Clamp(amount, 0.0f, 1.0f);

        if (g_fCombinedBrakesOn >= g_fBrakingThreshold)
        {
            float brakeRange = 1.0f - g_fBrakingThreshold;
            float overshoot = 1.0f - g_fCombinedBrakesOn;

            float delayScalarModifier = overshoot / brakeRange;

            if (delayScalarModifier > 0.0f)
            {
                OverrideCombinedBrakesDelayScalar(1.0f - delayScalarModifier);
            }
        }
    }
}
