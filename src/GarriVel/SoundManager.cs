/*
 * Volume settings kept in the game manager's OptionData and exposed through a static Get. Each
 * setter writes straight into OptionData. The BGM setter also ensures a looping AudioSource exists
 * and applies the volume to it. Initialize re-applies the stored values through the setters, which
 * creates that source if needed.
 */
using UnityEngine;
namespace GarriVel
{
    public class SoundManager : Statemachine
    {
        public static SoundManager Get;
        public AudioSource BGM_Object;
        /// <summary>
        /// All volumes live in the shared OptionData, so changes are visible to anything else
        /// reading it.
        /// </summary>
        public virtual OptionData OptionData => GameManagerBasic.Get.DataManager.OptionData;
        public virtual float MasterVolume 
        { 
            get => OptionData.MasterVolume;
            set {
                OptionData.MasterVolume = value;
            } 
        }
        public virtual float BGM { 
            get => OptionData.BGM;
            set {
                OptionData.BGM = value;
                if (BGM_Object == null)
                {
                    // The source is created on the first BGM write. GetComponent returns the first
                    // AudioSource on the object, which may be one that already existed.
                    gameObject.AddComponent<AudioSource>();
                    BGM_Object = GetComponent<AudioSource>();
                    BGM_Object.loop = true;
                }
                BGM_Object.volume = OptionData.BGM;
            } 
        }

        public virtual float OptionVolume 
        { 
            get => OptionData.OptionVolume;
            set {
                OptionData.OptionVolume = value;
            } 
        }

        public virtual void Initialize()
        {
            Get = this;
            MasterVolume = OptionData.MasterVolume;
            BGM = OptionData.BGM;
            OptionVolume = OptionData.OptionVolume;
        }
        void Awake()
        {
           Get = this;
        }

    }
}
