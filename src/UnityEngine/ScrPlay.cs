/*
 * Stores recorded ride samples and replays them. Each sample holds a position, a rotation, two
 * wheel positions, a control rotation and a balance value, kept in TrData1 as parallel lists of
 * plain float holders. Serialize1 writes a TrData1 to disk with BinaryFormatter and reads it back
 * through TrDataBinder, which only resolves a fixed set of types. ScrPlay picks a save path from
 * PlayerNum1 and loads it. On each physics step it interpolates its transforms between consecutive
 * samples and pushes a spine rigidbody by the recorded balance until the crash index is passed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

/// <summary>
/// Plain holder of three floats; TrData1 stores every Vector3 it records through it.
/// </summary>
[Serializable]
public class Vector1
{
    public float x;
    public float y;
    public float z;
}
[Serializable]
public class Vector1q
{
    public float x;
    public float y;
    public float z;
    public float w;
}
/// <summary>
/// Index i in each of the six lists describes the same sample. AddPoint1 appends to all six at
/// once, which keeps their counts equal.
/// </summary>
[Serializable]
public class TrData1
{
    public int spownpos;
    public int finishtime;
    public int crashpos;
    public List<Vector1> RayPos1 = new List<Vector1>();
    public List<Vector1q> RayRot1 = new List<Vector1q>();
    public List<Vector1> RayWPos1 = new List<Vector1>();
    public List<Vector1> RayWFPos1 = new List<Vector1>();
    public List<Vector1q> RayControl1 = new List<Vector1q>();
    public List<float> xbalance = new List<float>();
    public TrData1()
    {
        spownpos = 2;
        finishtime = 0;
        // With this default, playback only sets crashed1 after sample index 100000 unless
        // ScrRecord.SetCrashpos overwrites it.
        crashpos = 100000;
    }
    /// <summary>
    /// Copies each Unity value component by component into a new holder and appends one entry to
    /// every list.
    /// </summary>
    public void AddPoint1(Vector3 position, Quaternion rotation, Vector3 wheelPos, Vector3 wheelFPos, Quaternion control, float blnc1)
    {
        Vector1 pos1 = new Vector1();
        Vector1q rot1 = new Vector1q();
        Vector1 wPos1 = new Vector1();
        Vector1 wfPos1 = new Vector1();
        Vector1q control1 = new Vector1q();
        pos1.x = position.x;
        pos1.y = position.y;
        pos1.z = position.z;
        rot1.x = rotation.x;
        rot1.y = rotation.y;
        rot1.z = rotation.z;
        rot1.w = rotation.w;
        wPos1.x = wheelPos.x;
        wPos1.y = wheelPos.y;
        wPos1.z = wheelPos.z;
        wfPos1.x = wheelFPos.x;
        wfPos1.y = wheelFPos.y;
        wfPos1.z = wheelFPos.z;
        control1.x = control.x;
        control1.y = control.y;
        control1.z = control.z;
        control1.w = control.w;
        xbalance.Add(blnc1);
        RayPos1.Add(pos1);
        RayRot1.Add(rot1);
        RayWPos1.Add(wPos1);
        RayWFPos1.Add(wfPos1);
        RayControl1.Add(control1);
    }
    /// <summary>
    /// These getters rebuild Unity values from sample i. An index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public Vector3 GetPos1(int i)
    {
        Vector3 pos = new Vector3();
        pos.x = RayPos1[i].x;
        pos.y = RayPos1[i].y;
        pos.z = RayPos1[i].z;
        return pos;
    }
    public Quaternion GetRot1(int i)
    {
        Quaternion rot = new Quaternion();
        rot.x = RayRot1[i].x;
        rot.y = RayRot1[i].y;
        rot.z = RayRot1[i].z;
        rot.w = RayRot1[i].w;
        return rot;
    }
    public Vector3 GetWPos1(int i)
    {
        Vector3 wPos = new Vector3();
        wPos.x = RayWPos1[i].x;
        wPos.y = RayWPos1[i].y;
        wPos.z = RayWPos1[i].z;
        return wPos;
    }
    public Vector3 GetWFPos1(int i)
    {
        Vector3 wfPos = new Vector3();
        wfPos.x = RayWFPos1[i].x;
        wfPos.y = RayWFPos1[i].y;
        wfPos.z = RayWFPos1[i].z;
        return wfPos;
    }
    public Quaternion GetControl1(int i)
    {
        Quaternion control = new Quaternion();
        control.x = RayControl1[i].x;
        control.y = RayControl1[i].y;
        control.z = RayControl1[i].z;
        control.w = RayControl1[i].w;
        return control;
    }
    public float GetBalance(int i)
    {
        return xbalance[i];
    }
}

public class TrDataBinder : SerializationBinder
{
    /// <summary>
    /// Every type in the saved graph, including the generic lists, must appear here or loading
    /// fails.
    /// </summary>
    private static readonly Type[] allowedTypes =
    {
        typeof(TrData1),
        typeof(Vector1),
        typeof(Vector1q),
        typeof(List<Vector1>),
        typeof(List<Vector1q>),
        typeof(List<float>)
    };

    /// <summary>
    /// Resolves the assembly-qualified name without throwing. Any type that is unresolvable or not
    /// in allowedTypes raises SerializationException, which DeXml does not catch.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        Type resolved = Type.GetType(typeName + ", " + assemblyName, false);
        if (resolved != null && Array.IndexOf(allowedTypes, resolved) >= 0)
        {
            return resolved;
        }
        throw new SerializationException("Unexpected type in saved data: " + typeName);
    }
}

public class Serialize1
{
    /// <summary>
    /// FileMode.Create overwrites an existing file. IO errors such as a missing Saves folder are
    /// not caught here.
    /// </summary>
    public static void SaveXml(TrData1 state, string datapath)
    {
        FileStream fs = new FileStream(datapath, FileMode.Create);
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(fs, state);
        fs.Close();
    }
    public static TrData1 DeXml(string datapath)
    {
        IFormatter formatter = new BinaryFormatter();
        // The binder must be set before Deserialize so every type in the stream passes through
        // BindToType.
        formatter.Binder = new TrDataBinder();
        try
        {
            // A missing or unreadable file returns null. Bad content or a rejected type is not an
            // IOException and reaches the caller; the file is closed either way.
            using FileStream fs = new FileStream(datapath, FileMode.Open, FileAccess.Read);
            // A stream whose root object is not a TrData1 throws InvalidCastException here, and
            // that reaches the caller.
            TrData1 state = (TrData1)formatter.Deserialize(fs);
            fs.Close();
            return state;
        }
        catch (IOException)
        {
            Debug.LogWarning("NO SAVED FILE");
            return null;
        }
    }
}
namespace UnityEngine
{
    public class ScrPlay : MonoBehaviour {
        /// <summary>
        /// a and b scale the x and y parts of the spine force; at 0 that part of the force is zero.
        /// </summary>
        public float a = 0f;
        public float b = 0f;
        public int PlayerNum1;
        public TrData1 state2;
        private string datapath;
        public Transform Table2;
        public Transform Wheel2;
        public Transform WheelF2;
        public Transform Control2;
        public Rigidbody bodySpine1;
        public GameObject Bip1;
        public ConfigurableJoint RagdollConfigurableJointH1;
        public ConfigurableJoint RagdollConfigurableJointH2;
        public ConfigurableJoint RagdollConfigurableJointF1;
        public ConfigurableJoint RagdollConfigurableJointF2;
        public SpringJoint RagdollSpringJoint;
        public int numpoints;
        public int numplay1;
        private bool record1;
        private float timer1f;
        private float timer2f;
        private bool play1;
        public bool loaded1;
        public bool loaded11;
        public float oldfinishtime;
        public bool crashed1;
        public bool bipDropped;
        /// <summary>
        /// Seconds between samples. Playback divides by it, so it must not be zero.
        /// </summary>
        public float Sampling1 = 0.1f;
        private bool loadPref = false;

        void Start()
        {
            // PlayerNum1 1 gives Player_01.dat and 12 gives Player_012.dat; numbers 10 and 11 are
            // replaced below.
            datapath = Application.dataPath + "/Saves/Player_0" + PlayerNum1 + ".dat";
            if (PlayerNum1 == 10) 
            {
                datapath = Application.dataPath + "/Saves/SavedData.dat";
            }
            if (PlayerNum1 == 11)
            {
                datapath = Application.dataPath + "/Saves/SavedDataBack.dat";
            }
            // setDefault leaves state2 as whatever DeXml returns, so it is null when the file is
            // missing.
            setDefault();
            timer2f = 0f;
            // loadPref is true whichever way the PlayerPrefs check goes, so FixedUpdate reloads on
            // its first step; a stored 1 is only reset to 0.
            loadPref = true;
            if (PlayerPrefs.GetInt("load" + PlayerNum1) == 1)
            {
                loadPref = true;
                PlayerPrefs.SetInt("load" + PlayerNum1, 0);
            }


        }
        /// <summary>
        /// Reinitialises playback. Only PlayerNum1 10 resets the path; any other player keeps the
        /// path chosen in Start.
        /// </summary>
        public void Start2() 
        {
            if (PlayerNum1 == 10)
            {
                datapath = Application.dataPath + "/Saves/SavedData.dat";
            }
            setDefault();
            timer2f = 0f;
            loadPref = true;
            if (PlayerPrefs.GetInt("load" + PlayerNum1) == 1)
            {
                loadPref = true;
                PlayerPrefs.SetInt("load" + PlayerNum1, 0);
            }
        }
        private void setDefault()
        {
            state2 = new TrData1();
            Generate();
        }

        private void Generate()
        {
            state2 = Serialize1.DeXml(datapath);
        }
        
        void FixedUpdate()
        {
            // numpoints mirrors the loaded sample count and is 0 when nothing is loaded.
            numpoints = state2 != null ? state2.RayPos1.Count : 0;

            // The first step after Start or Start2 reloads the file and starts at segment 1, from
            // sample 0 to sample 1. Bip1 is placed at sample 1 only when at least two samples
            // exist.
            if (loadPref)
            {
                Generate();
                loaded1 = true;
                loaded11 = true;
                play1 = true;
                numplay1 = 1;
                loadPref = false;
                if (state2 != null && state2.RayPos1.Count > 1)
                {
                    Bip1.transform.position = state2.GetPos1(1);
                }

            }
            // Playback needs more samples than numplay1, so a file with one sample never plays.
            if (state2 != null && state2.RayPos1.Count != 0 && (state2.RayPos1.Count > numplay1) && loadPref == false)
            {

                if (play1 == true)
                {
                    // Example with Sampling1 0.1 and fixedDeltaTime 0.02: after five steps the
                    // timer reaches about 0.1, numplay1 goes from 1 to 2 and the leftover carries
                    // over. On the last segment numplay1 no longer advances and the timer keeps
                    // growing.
                    timer2f += Time.fixedDeltaTime;
                    if (timer2f > Sampling1 || timer2f == Sampling1)
                    {
                        if (state2.RayPos1.Count > (numplay1 + 1))
                        {
                            numplay1++;
                            timer2f = timer2f - Sampling1;
                        }
                    }
                    // t is timer2f / Sampling1, the fraction across segment numplay1-1 to
                    // numplay1. Unity's Slerp clamps t to 0..1, so once the timer overruns on the
                    // last segment every object holds the final sample.
                    Table2.transform.position = Vector3.Slerp(state2.GetPos1(numplay1 - 1), state2.GetPos1(numplay1), timer2f * (1 / Sampling1)); // Новая позиция 
                    Table2.transform.rotation = Quaternion.Slerp(state2.GetRot1(numplay1 - 1), state2.GetRot1(numplay1), timer2f * (1 / Sampling1)); // Новый поворот параллельный поверхности сплайна
                    Wheel2.transform.position = Vector3.Slerp(state2.GetWPos1(numplay1 - 1), state2.GetWPos1(numplay1), timer2f * (1 / Sampling1)); // Новая позиция  колеса
                    WheelF2.transform.position = Vector3.Slerp(state2.GetWFPos1(numplay1 - 1), state2.GetWFPos1(numplay1), timer2f * (1 / Sampling1)); // Новая позиция  колеса 
                    Control2.transform.rotation = Quaternion.Slerp(state2.GetControl1(numplay1 - 1), state2.GetControl1(numplay1), timer2f * (1 / Sampling1)); // Новый поворот руля, независимый от поворота поверхности сплайна

                    if (bodySpine1 && !crashed1)
                    {
                        // The balance is taken at sample numplay1 without interpolation. Example:
                        // balance -4 gives dev1 4, so the force is a*(-2940) on x and b*(-1652) on
                        // y. Balance -10 gives dev1 0, so the last branch applies a*2100 and
                        // b*-1500.
                        float dev1 = (state2.GetBalance(numplay1) + 10) / 1.5f;
                        if (dev1 > 0)
                            bodySpine1.AddRelativeForce(a * ((-210) * dev1 - 2100), b * ((-38) * dev1 - 1500), 0);
                        else
                        if (dev1 < 0)
                            bodySpine1.AddRelativeForce(a * ((-140) * dev1 - 2100), b * ((-40) * dev1 - 1500), 0);
                        else
                            bodySpine1.AddRelativeForce(a * 2100, b * -1500, 0);
                    }
                    // Once set, crashed1 stops the spine force and lets DropBiped run.
                    if (numplay1 > state2.crashpos)
                    {
                        crashed1 = true;
                    }
                }

            }
        }
        /// <summary>
        /// Runs its body once, guarded by bipDropped. It unparents Bip1, clears connectedBody on
        /// the five ragdoll joints and sets spring values on the limits of every CharacterJoint
        /// under Bip1, inactive ones included.
        /// </summary>
        void DropBiped()
        {
            if (crashed1 && !bipDropped)
            {
                Bip1.transform.parent = null;
                bipDropped = true;
                RagdollConfigurableJointH1.connectedBody = null;
                RagdollConfigurableJointH2.connectedBody = null;
                RagdollConfigurableJointF1.connectedBody = null;
                RagdollConfigurableJointF2.connectedBody = null;
                RagdollSpringJoint.connectedBody = null;
                CharacterJoint[] Joints1 = Bip1.GetComponentsInChildren<CharacterJoint>(true);
                for (int i = 0; i < Joints1.Length; i++)
                {
                    CharacterJoint Joint1 = Joints1[i].GetComponent<CharacterJoint>();
                    // SoftJointLimit is a struct, so each limit is copied, changed and assigned
                    // back; changing only the copy would leave the joint unchanged.
                    SoftJointLimit sj1 = Joint1.highTwistLimit;
                    SoftJointLimit sj2 = Joint1.lowTwistLimit;
                    SoftJointLimit sj3 = Joint1.swing1Limit;
                    sj1.spring = 10;
                    sj2.spring = 10;
                    sj3.spring = 15;
                    Joint1.highTwistLimit = sj1;
                    Joint1.lowTwistLimit = sj2;
                    Joint1.swing1Limit = sj3;
                }
            }
        }

    }
}
