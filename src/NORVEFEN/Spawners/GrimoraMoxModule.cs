/*
 * Keeps three Mox gem models, green, blue and orange, in step with the gems the player currently
 * holds. On the first FixedUpdate it looks up the child objects under MoxModule, caches their
 * materials and particle systems, and turns emission off on all six materials. Every later
 * FixedUpdate polls ResourcesManager for each gem and, only on a change, turns that gem's emission
 * and its spark and arm particles on or off. The three Enabled flags record the last applied
 * state, so effects are not restarted on every physics step.
 */
using UnityEngine;
using DiskCardGame;

namespace NorveFen
{
    public class GrimoraMoxModule : MonoBehaviour
    {
        /// <summary>
        /// Last state applied per gem; starting false matches the emission cleared during setup.
        /// </summary>
        public bool GreenEnabled = false;
        public bool BlueEnabled = false;
        public bool OrangeEnabled = false;

        /// <summary>
        /// Assigned during the FixedUpdate setup, which overwrites any value set beforehand.
        /// </summary>
        public GameObject MoxModule;
        public GameObject GreenMox;
        public GameObject BlueMox;
        public GameObject OrangeMox;
        public ParticleSystem GreenSpark;
        public ParticleSystem GreenArm;
        public ParticleSystem BlueSpark;
        public ParticleSystem BlueArm;
        public ParticleSystem OrangeSpark;
        public ParticleSystem OrangeArm;
        /// <summary>
        /// Reading MeshRenderer.material gives each renderer its own material instance, so keyword
        /// changes here affect only this model.
        /// </summary>
        public Material GreenMat;
        public Material GreenRockMat;
        public Material BlueMat;
        public Material BlueRockMat;
        public Material OrangeMat;
        public Material OrangeRockMat;
        /// <summary>
        /// Guards the one-time setup; it is set only after every lookup has run, so if a lookup
        /// fails partway the setup is tried again on the next step.
        /// </summary>
        public bool addedMats = false;

        public void Start()
        {

        }

        public void FixedUpdate()
        {
            if (this.addedMats == false)
            {
                // Child names are fixed: MoxModule holds one module per colour, each with its gem
                // object and its Spark and Arm particle systems, and each gem object holds the gem
                // and rock meshes.
                this.MoxModule = base.gameObject.transform.Find("MoxModule").gameObject;
                this.GreenMox = this.MoxModule.transform.Find("GreenMoxModule").Find("GreenMox").gameObject;
                this.BlueMox = this.MoxModule.transform.Find("BlueMoxModule").Find("BlueMox").gameObject;
                this.OrangeMox = this.MoxModule.transform.Find("OrangeMoxModule").Find("OrangeMox").gameObject;
                this.GreenMat = this.GreenMox.transform.Find("GemGreen").gameObject.GetComponent<MeshRenderer>().material;
                this.GreenRockMat = this.GreenMox.transform.Find("GemGreenRock").gameObject.GetComponent<MeshRenderer>().material;
                this.BlueMat = this.BlueMox.transform.Find("GemBlue").gameObject.GetComponent<MeshRenderer>().material;
                this.BlueRockMat = this.BlueMox.transform.Find("GemBlueRock").gameObject.GetComponent<MeshRenderer>().material;
                this.OrangeMat = this.OrangeMox.transform.Find("GemOrange").gameObject.GetComponent<MeshRenderer>().material;
                this.OrangeRockMat = this.OrangeMox.transform.Find("GemOrangeRock").gameObject.GetComponent<MeshRenderer>().material;
                this.GreenSpark = this.MoxModule.transform.Find("GreenMoxModule").Find("SparkGreen").gameObject.GetComponent<ParticleSystem>();
                this.GreenArm = this.MoxModule.transform.Find("GreenMoxModule").Find("ArmGreen").gameObject.GetComponent<ParticleSystem>();
                this.BlueSpark = this.MoxModule.transform.Find("BlueMoxModule").Find("SparkBlue").gameObject.GetComponent<ParticleSystem>();
                this.BlueArm = this.MoxModule.transform.Find("BlueMoxModule").Find("ArmBlue").gameObject.GetComponent<ParticleSystem>();
                this.OrangeSpark = this.MoxModule.transform.Find("OrangeMoxModule").Find("SparkOrange").gameObject.GetComponent<ParticleSystem>();
                this.OrangeArm = this.MoxModule.transform.Find("OrangeMoxModule").Find("ArmOrange").gameObject.GetComponent<ParticleSystem>();
                // All gems start dark; the flags are still false, so the checks below light any
                // gem already held on this same step.
                GreenMat.DisableKeyword("_EMISSION");
                GreenRockMat.DisableKeyword("_EMISSION");
                BlueMat.DisableKeyword("_EMISSION");
                BlueRockMat.DisableKeyword("_EMISSION");
                OrangeMat.DisableKeyword("_EMISSION");
                OrangeRockMat.DisableKeyword("_EMISSION");
                addedMats = true;
            }


            // HasGem is polled every physics step and the flag turns it into change detection,
            // e.g. gaining Green runs the enable block once, and losing it later runs the disable
            // block once.
            if (ResourcesManager.Instance.HasGem(GemType.Green))
            {
                if (this.GreenEnabled == false)
                {
                    GreenMat.EnableKeyword("_EMISSION");
                    GreenRockMat.EnableKeyword("_EMISSION");
                    GreenSpark.Play();
                    GreenArm.Play();
                    this.GreenEnabled = true;
                }
            }
            else
            {
                if (this.GreenEnabled == true)
                {
                    GreenMat.DisableKeyword("_EMISSION");
                    GreenRockMat.DisableKeyword("_EMISSION");
                    GreenSpark.Stop();
                    GreenArm.Stop();
                    this.GreenEnabled = false;
                }
            }

            // Same transition logic as green, using the blue materials and particles.
            if (ResourcesManager.Instance.HasGem(GemType.Blue))
            {
                if (this.BlueEnabled == false)
                {
                    BlueMat.EnableKeyword("_EMISSION");
                    BlueRockMat.EnableKeyword("_EMISSION");
                    BlueSpark.Play();
                    BlueArm.Play();
                    this.BlueEnabled = true;
                }
            }
            else
            {
                if (this.BlueEnabled == true)
                {
                    BlueMat.DisableKeyword("_EMISSION");
                    BlueRockMat.DisableKeyword("_EMISSION");
                    BlueSpark.Stop();
                    BlueArm.Stop();
                    this.BlueEnabled = false;
                }
            }

            // Same transition logic for orange.
            if (ResourcesManager.Instance.HasGem(GemType.Orange))
            {
                if (this.OrangeEnabled == false)
                {
                    OrangeMat.EnableKeyword("_EMISSION");
                    OrangeRockMat.EnableKeyword("_EMISSION");
                    OrangeSpark.Play();
                    OrangeArm.Play();
                    this.OrangeEnabled = true;
                }
            }
            else
            {
                if (this.OrangeEnabled == true)
                {
                    OrangeMat.DisableKeyword("_EMISSION");
                    OrangeRockMat.DisableKeyword("_EMISSION");
                    OrangeSpark.Stop();
                    OrangeArm.Stop();
                    this.OrangeEnabled = false;
                }
            }
        }
    }
}
