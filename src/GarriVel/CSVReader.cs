/*
 * Reads a comma-separated file whose first line is the header into one dictionary per later line.
 */
using System.Collections.Generic;
using System.IO;

namespace GarriVel
{
    public static class CSVReader
    {
        /// <summary>
        /// Keys are the header's cells in order and values the cell texts. Empty lines are skipped,
        /// and a row shorter than the header leaves the missing keys out.
        /// </summary>
        public static List<Dictionary<string, object>> Read(string path)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0)
            {
                return list;
            }
            string[] header = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "")
                {
                    continue;
                }
                string[] cells = lines[i].Split(',');
                Dictionary<string, object> row = new Dictionary<string, object>();
                for (int j = 0; j < header.Length && j < cells.Length; j++)
                {
                    row[header[j]] = cells[j];
                }
                list.Add(row);
            }
            return list;
        }
    }
}
