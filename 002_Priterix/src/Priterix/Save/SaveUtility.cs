using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.Save {
    public static class SaveUtility {
        private const string kTag = "SaveUtility";
        private const FileMode kFileAppendMode = FileMode.Append;
        private const FileMode kFileCreateMode = FileMode.Create;

        public static string GetFullPath(string file_name) {
            return (Application.persistentDataPath + "/" + file_name);
        }

        public static bool SaveData(string file_name, bool append, object data) {
            string full_path = GetFullPath(file_name);
            try {
                using(FileStream file_stream = new FileStream(full_path, append ? kFileAppendMode : kFileCreateMode)) {
                    BinaryFormatter binary_formatter = new BinaryFormatter() { SurrogateSelector = SerializationUtility.CreateUnitySurrogateSelector() };
                    binary_formatter.Serialize(file_stream, data);
                }
                StringBuilder string_builder = new StringBuilder();
                string_builder.Append("data saved to '");
                string_builder.Append(full_path);
                string_builder.Append("'");
                LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Log);
                return true;
            }
            catch(System.Exception error_message) {
                System.Text.StringBuilder string_builder = new System.Text.StringBuilder();
                string_builder.Append("Saving data to ");
                string_builder.Append(full_path);
                string_builder.Append(" faild. Error message : '");
                string_builder.Append(error_message.Message);
                string_builder.Append("'");
                LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Error);
                return false;
            }
        }

        public static bool LoadData<T>(FileStream file, out T data) where T : class {
            BinaryFormatter binary_formatter = new BinaryFormatter() { SurrogateSelector = SerializationUtility.CreateUnitySurrogateSelector() };
            data = (T) binary_formatter.Deserialize(file);
            StringBuilder string_builder = new StringBuilder();
            string_builder.Append("Data loaded from '");
            string_builder.Append(file.Name);
            string_builder.Append("'");
            LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Log);
            return true;
        }

        public static void RemoveFile(string file_name) {
            string full_path = GetFullPath(file_name);
            File.Delete(full_path);
            StringBuilder string_builder = new StringBuilder();
            string_builder.Append("Data file '");
            string_builder.Append(full_path);
            string_builder.Append("' removed.");
            LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Log);
        }

        public static void ReplaceFile(string source_full_file_name, string save_file_name) {
            RemoveFile(save_file_name);
            string full_path = GetFullPath(save_file_name);
            File.Copy(source_full_file_name, full_path);
            StringBuilder string_builder = new StringBuilder();
            string_builder.Append("A save file copied to '");
            string_builder.Append(full_path);
            string_builder.Append("'");
            LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Log);
        }
    }
}
