/*
 * Builds the file location of one CSV table from CSV_DataManager.CSV_DefaultDirectory, a
 * subdirectory chosen by the subclass and the subclass file name plus ".csv". It then loads the
 * file through CSVReader and hands the rows to the subclass's SetData. Subclasses also supply the
 * column keys and the code that writes a new file.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
namespace GarriVel
{
    /// <summary>
    /// Sample row type with an integer ID and a name.
    /// </summary>
    [System.Serializable]
    public class TestData
    {
        public int ID;
        public string Name;
    }
    public abstract class CSV_DataBasic
    {
        #region CSV 자동화
        private string CSV_Save_DefaultDirectory_Path
        {
            get
            {
                return CSV_DataManager.CSV_DefaultDirectory;
            }
        }
        protected abstract string _CSV_Save_Directory_Path { get; }
        private string CSV_Save_Directory_Path
        {
            get
            {
                string path = CSV_Save_DefaultDirectory_Path + "/" + _CSV_Save_Directory_Path;
                // Reading this path creates the subdirectory if it is missing, so even looking up
                // CSV_DefaultPath touches the disk.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        protected abstract string _CSV_File_Name { get; }
        protected string CSV_File_Name
        {
            get
            {
                return CSV_Save_Directory_Path + "/" + _CSV_File_Name + ".csv";
            }
        }
        public string CSV_DefaultPath
        {
            get
            {
                return CSV_File_Name;
            }
        }
        public void CSV_Data_Make()
        {
            CSV_Data_Make(CSV_File_Name);
        }
        public bool CSV_Data_Call(string path)
        {
            // A missing file returns false and leaves the current data untouched, because SetData
            // is not called.
            if (File.Exists(path))
            {
                SetData(CSVReader.Read(path));
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool CSV_Data_Call()
        {
            return CSV_Data_Call(CSV_File_Name);
        }
        public abstract string[] CSV_Keys { get; }
        public abstract void CSV_Data_Make(string path);
        public abstract void SetData(List<Dictionary<string, object>> da);
        #endregion
    }
}
