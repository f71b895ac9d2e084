/*
 * Writes an object to a file as JSON text through JsonUtility and reads it back; only fields that
 * JsonUtility serializes survive the round trip.
 */
using UnityEngine;
using System.IO;
namespace GarriVel
{
    public class Binary_DataManager : MonoBehaviour
    {
        public static void BinaryDataSave<T>(T Data, string path)
        {
            // FileMode.Create overwrites any existing file at this path.
            FileStream Stream = new FileStream(path, FileMode.Create);
            StreamWriter writer = new StreamWriter(Stream);
            writer.Write(JsonUtility.ToJson(Data));
            writer.Close();
        }
        public static T BinaryDataRead<T>(string path)
        {
            if (File.Exists(path))
            {
                FileStream Stream = new FileStream(path, FileMode.Open);
                StreamReader reader = new StreamReader(Stream);
                // Closed before parsing, so text that is not valid JSON does not leave the file open.
                string text = reader.ReadToEnd();
                reader.Close();
                return JsonUtility.FromJson<T>(text);
            }
            // A missing file yields default, which is null for class types.
            return default;
        }
    }
}
