/*
 * Records a ride into a TrData1. Setting the PlayerPrefs key "recording" to 1 starts recording and
 * the key is reset to 0. Each time the timer reaches Sampling1, one sample is appended and counted
 * in numpoints. Dump writes to SavedData.dat, the file ScrPlay reads for PlayerNum1 10.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace UnityEngine {
    public class ScrRecord : MonoBehaviour {
        public TrData1 state1;
        private string datapath;
        public Transform Table1;
        public Transform Wheel1;
        public Transform WheelF1;
        public Transform Control1;
        public Transform xbalanceVar;
        public int numpoints;
        private int numplay1;
        private bool record1;
        private float timer1f;
        private float timer2f;
        private bool play1;
        public bool loaded1;
        public bool loaded11;
        public float oldfinishtime;
        public bool crashed1;
        public float CamTurn;
        public float vibro1;
        public float vibro2;
        public float haldle_sens1;

        public float Sampling1 = 0.1f;
        public float fork_spring1 = 20;
        public float fork_damping1 = 0.5f;

        void Start() {
            datapath = Application.dataPath + "/Saves/SavedData.dat";
            setDefault();
        }

        public void setDefault() {
            state1 = new TrData1();
            numpoints = 0;
            timer2f = 0;
        }

        public void Dump() {
            Serialize1.SaveXml(state1, datapath);
        }

        public void SetCrashpos() {
            // Stores the current sample count as the crash index; ScrPlay sets crashed1 once its
            // playback index passes it.
            state1.crashpos = numpoints;
        }

        void Update() {

        }

        void FixedUpdate() {
            if (record1) {
                // The timer advances by a fixed 0.01 per physics step, so with Sampling1 0.1 one
                // sample is taken about every ten steps.
                timer1f += 0.01f;
                if (timer1f > Sampling1 || timer1f == Sampling1) {
                    state1.AddPoint1(Table1.transform.position, Table1.transform.rotation, Wheel1.transform.position, WheelF1.transform.position, Control1.transform.rotation, xbalanceVar.localPosition.x);
                    numpoints++;
                    timer1f = timer1f - Sampling1;
                }
            }
            // This check runs after the recording block, so the first sample comes on a later
            // step. Nothing here sets record1 back to false.
            if (PlayerPrefs.GetInt("recording") == 1) {
                record1 = true;
                PlayerPrefs.SetInt("recording", 0);
            }
        }

    }
}
