/*
 * Holds the folder that every CSV table lives under and writes tables out as plain
 * comma-separated text, one line a row.
 */
using System.IO;
using UnityEngine;

namespace GarriVel
{
    public static class CSV_DataManager
    {
        /// <summary>
        /// CSV 파일들의 기본 폴더
        /// </summary>
        public static string CSV_DefaultDirectory
        {
            get
            {
                return Application.dataPath + "/CSV";
            }
        }

        /// <summary>
        /// Writes each row as one line with its cells joined by commas, replacing any file at the
        /// path.
        /// </summary>
        public static void CSVDataSave(string[][] rows, string path)
        {
            string[] lines = new string[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                lines[i] = string.Join(",", rows[i]);
            }
            File.WriteAllLines(path, lines);
        }
    }
}
