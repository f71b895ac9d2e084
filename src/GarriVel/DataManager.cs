/*
 * Keeps the player save and the option settings in memory and moves them to and from files in a
 * Save folder under Application.persistentDataPath. Both properties create a default object on
 * first read, so they return null only if null is assigned. The Call methods load from disk and
 * the Save methods write through Binary_DataManager, so the .bin files hold JSON text.
 */
using UnityEngine;
using System.IO;

namespace GarriVel
{
    [System.Serializable]
    public class BasicStatus
    {
        public string ID="";
    }
    [System.Serializable]
    public class PlayerData
    {
        public BasicStatus BasicStatus;
    }
    [System.Serializable]
    public class OptionData
    {
        /// <summary>
        /// All three volumes start at 0.5 when no option file exists.
        /// </summary>
        public float MasterVolume = 0.5f;
        public float BGM = 0.5f;
        public float OptionVolume = 0.5f;
    }
    [System.Serializable]
    public class DataManager
    {
        protected PlayerData _PlayerData;
        protected OptionData _OptionData;
        protected string SaveDirectoryPath
        {
            get
            {

                // The Save folder is created on demand, so every path built from this property
                // points into an existing directory.
                if (!Directory.Exists(Application.persistentDataPath + "/Save"))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/Save");
                }
                return Application.persistentDataPath + "/Save";
            }
        }
        public string SaveFileName = "Save.bin";
        public string OptionFileName = "Option.bin";
        public virtual PlayerData PlayerData
        {
            get
            {
                // Assigns through the virtual setter, so an override of that setter also receives
                // the default object.
                if (_PlayerData == null)
                    PlayerData = new PlayerData();
                return _PlayerData;
            }
            set
            {
                _PlayerData = value;
            }
        }
        public virtual void PlayerDataCall()
        {
            string path = SaveDirectoryPath + "/" + SaveFileName;
            // Without a save file, the current PlayerData is kept unchanged.
            if (!File.Exists(path))
            {
                Debug.Log("You don't have save");
                return;
            }
            PlayerData = Binary_DataManager.BinaryDataRead<PlayerData>(path);
        }
        public virtual void PlayerDataSave()
        {
            string path = SaveDirectoryPath + "/" + SaveFileName;
            Binary_DataManager.BinaryDataSave<PlayerData>(PlayerData, path);
        }
        public virtual OptionData OptionData
        {
            get
            {
                if (_OptionData == null)
                    _OptionData = new OptionData();
                return _OptionData;
            }
            set
            {
                _OptionData = value;
            }
        }
        public virtual void OptionDataCall()
        {
            string path = SaveDirectoryPath + "/" + OptionFileName;
            if (!File.Exists(path))
            {
                Debug.Log("You don't have save");
                // Unlike player data, a missing option file is replaced at once with defaults and
                // written out, so the file exists from the first run on.
                OptionData = new OptionData();
                OptionDataSave();
                return;
            }
            OptionData = Binary_DataManager.BinaryDataRead<OptionData>(path);
        }
        public virtual void OptionDataSave()
        {
            string path = SaveDirectoryPath + "/" + OptionFileName;
            Binary_DataManager.BinaryDataSave<OptionData>(OptionData, path);
        }
    }

}
