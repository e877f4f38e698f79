/*
 * Reads and writes save files under Application.persistentDataPath with BinaryFormatter, using a
 * surrogate selector from SerializationUtility. SaveData opens, serializes and closes a file
 * itself, and turns any failure into a logged false. LoadData works on a stream the caller opened
 * and lets exceptions propagate. A binder limits which types LoadData will construct. RemoveFile
 * and ReplaceFile manage whole files by name, and each of these operations is logged under one tag
 * once it succeeds.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.Save {
    public static class SaveUtility {
        private const string kTag = "SaveUtility";
        /// <summary>
        /// Append writes a new object after existing ones, while Create truncates any existing file
        /// first.
        /// </summary>
        private const FileMode kFileAppendMode = FileMode.Append;
        private const FileMode kFileCreateMode = FileMode.Create;

        public static string GetFullPath(string file_name) {
            // The path is always joined with a forward slash.
            return (Application.persistentDataPath + "/" + file_name);
        }

        public static bool SaveData(string file_name, bool append, object data) {
            string full_path = GetFullPath(file_name);
            try {
                using(FileStream file_stream = new FileStream(full_path, append ? kFileAppendMode : kFileCreateMode)) {
                    // Each call serializes one object graph, so an appended file needs one
                    // Deserialize per object to be read back.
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
            // Loading adds SaveDataBinder, which saving doesn't use, so types are only checked on
            // the way in.
            BinaryFormatter binary_formatter = new BinaryFormatter() { SurrogateSelector = SerializationUtility.CreateUnitySurrogateSelector(), Binder = new SaveDataBinder() };
            // Reads one object from the stream's current position. A type mismatch throws
            // InvalidCastException, and the method returns true whenever it returns at all.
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
            // File.Delete does not throw when the file is absent, so the removal is logged either
            // way.
            File.Delete(full_path);
            StringBuilder string_builder = new StringBuilder();
            string_builder.Append("Data file '");
            string_builder.Append(full_path);
            string_builder.Append("' removed.");
            LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Log);
        }

        public static void ReplaceFile(string source_full_file_name, string save_file_name) {
            // The old file is removed first because File.Copy without overwrite throws when the
            // destination exists.
            RemoveFile(save_file_name);
            string full_path = GetFullPath(save_file_name);
            File.Copy(source_full_file_name, full_path);
            StringBuilder string_builder = new StringBuilder();
            string_builder.Append("A save file copied to '");
            string_builder.Append(full_path);
            string_builder.Append("'");
            LogUtility.Log(kTag, string_builder.ToString(), LogTypeEnum.Log);
        }

        // A save holds the game's, the framework's and the engine's types, their lists and plain values; a file naming any other type is refused before it is built.
        private class SaveDataBinder : SerializationBinder {
            public override System.Type BindToType(string assembly_name, string type_name) {
                // throwOnError is true, so an unresolvable name throws instead of returning null.
                System.Type type = System.Type.GetType(type_name + ", " + assembly_name, true);
                if (!IsSaveType(type)) {
                    throw new SerializationException("Type '" + type.FullName + "' can't be read from a save.");
                }
                return type;
            }

            private static bool IsSaveType(System.Type type) {
                // Arrays are judged by their element type, so int[][] ends at int.
                if (type.IsArray) {
                    return IsSaveType(type.GetElementType());
                }
                if (type.IsGenericType) {
                    foreach (System.Type argument in type.GetGenericArguments()) {
                        if (!IsSaveType(argument)) {
                            return false;
                        }
                    }
                    // All type arguments have passed at this point. List<T> is then accepted, and
                    // any other generic definition is judged by the checks below: List<int[]>
                    // passes, while Dictionary<string, int> fails there because its definition is
                    // in none of the listed assemblies.
                    type = type.GetGenericTypeDefinition();
                    if (type == typeof(List<>)) {
                        return true;
                    }
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type.Assembly == typeof(SaveUtility).Assembly
                    || type.Assembly == typeof(SerializationUtility).Assembly || type.Assembly == typeof(Vector2).Assembly;
            }
        }
    }
}
