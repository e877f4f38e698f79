/*
 * Plays back a level trace log one record at a time. The file is 40 header characters and a
 * newline, then length-prefixed records: an Int32 byte count followed by that many BinaryFormatter
 * bytes. The first record is the MatrixStructure, and later ones are LevelTraceState snapshots.
 * Start opens the file and reads the headers, and Update reads one record per delay_ seconds of
 * game time, stores it, and notifies listeners registered through the ILevelTraceStateContainer
 * callbacks. At end of file the component disables itself, and OnDisable/OnEnable close and reopen
 * the stream at the saved position.
 */
using Valrarel;
using Valrarel.Utilities;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    public class LevelTraceLogReader : MonoBehaviour, ILevelTraceStateContainer
	{
        #region Unity  -  
        /// <summary>
        /// A missing file disables the component, so Update never reads from a null stream.
        /// </summary>
        private void Start()
        {
            if (File.Exists(log_file_name_))
            {
                file_stream_ = new FileStream(log_file_name_, FileMode.Open, FileAccess.Read);
                binary_formater_ = new BinaryFormatter();
                // The surrogate selector is set before ReadHeaders, because the header record is
                // already deserialized with this formatter.
                binary_formater_.SurrogateSelector = SerializationUtility.CreateUnitySurrogateSelector();
                ReadHeaders();
            }
            else
            {
                Debug.LogError("Log file doesn't exist!");
                enabled = false;
            }
        }
        /// <summary>
        /// Accumulates game time and reads one record per elapsed delay_; with delay_ 0.5 and a 1.2
        /// step it reads two records and keeps 0.2. A delay_ of zero or less reads every remaining
        /// record in one frame, and the loop stops only when Read reports the end.
        /// </summary>
        private void Update()
        {
            timer_ += Time.pGame.pDeltaTime;
            while (timer_ >= delay_)
            {
                if(!Read())
                {
                    break;
                }

                timer_ -= delay_;
            }
        }

        /// <summary>
        /// Unity calls OnEnable before Start, when the stream is null and the position is 0, so
        /// this reopens only after an OnDisable has saved a position.
        /// </summary>
        private void OnEnable()
        {
            if (file_stream_ == null && stream_position_ > 0)
            {
                file_stream_ = new FileStream(log_file_name_, FileMode.Open, FileAccess.Read);
                file_stream_.Position = stream_position_;
            }
        }

        /// <summary>
        /// Saves the read position and releases the file while disabled, so reading resumes from
        /// the same record when re-enabled.
        /// </summary>
        private void OnDisable()
        {
            if(file_stream_ != null)
            {
                stream_position_ = file_stream_.Position;
                file_stream_.Close();
                file_stream_ = null;
            }
        }

        private void OnDestroy()
        {
            if (file_stream_ != null)
            {
                file_stream_.Close();
            }
        }
        #endregion


        #region Public  -  
        /// <summary>
        /// Creates or truncates the file and writes the hash characters without a length prefix,
        /// then appends the structure as the first record. ReadFileHeaders reads exactly 40
        /// characters, so the hash must be 40 characters long. State records must be appended after
        /// this call.
        /// </summary>
        public static void WriteFileHeaders(BinaryFormatter binary_formatter, string file_name, string commit_hash, MatrixStructure matrix_structure)
        {
            using (FileStream file_stream = new FileStream(file_name, FileMode.Create))
            {
                using (BinaryWriter writer = new BinaryWriter(file_stream))
                {
                    writer.Write(commit_hash.ToCharArray());
                    writer.Write('\n');
                }
            }

            // save matrix structure
            WriteObjectToFile(binary_formatter, file_name, matrix_structure);
        }

        public static void ReadFileHeaders(FileStream file_stream, BinaryFormatter binary_formatter, out string commit_hash, out MatrixStructure matrix_structure)
        {
            // Seeks to the start, so the headers can be read whatever the stream's current
            // position is.
            file_stream.Seek(0, SeekOrigin.Begin);
            // The reader is not disposed, because disposing a BinaryReader would close the shared
            // file stream.
            BinaryReader reader = new BinaryReader(file_stream);

            // Read commit key
            int commit_hash_length = 40;
            char[] chars = reader.ReadChars(commit_hash_length);
            commit_hash = new string(chars);
            reader.ReadChar();  // new line

            // Read matrix structure
            object readed_value;
            ReadObjectFromFile(file_stream, binary_formatter, out readed_value);
            // A first record of another type leaves matrix_structure null instead of throwing.
            matrix_structure = readed_value as MatrixStructure;
        }

        /// <summary>
        /// Serializes into memory first to learn the byte count, then appends that count and the
        /// bytes. Each call reopens the file in append mode and closes it again.
        /// </summary>
        public static void WriteObjectToFile(BinaryFormatter binary_formatter, string file_name, object value)
        {
            using (FileStream file_stream = new FileStream(file_name, FileMode.Append))
            {
                using (MemoryStream memory_stream = new MemoryStream())
                {
                    binary_formatter.Serialize(memory_stream, value);
                    memory_stream.Seek(0, SeekOrigin.Begin);
                    int size = (int)memory_stream.Length;
                    using (BinaryWriter writer = new BinaryWriter(file_stream))
                    {
                        writer.Write(size);
                        byte[] save_data = new byte[size];
                        memory_stream.Read(save_data, 0, size);
                        writer.Write(save_data);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when the stream sits exactly at its end. Otherwise it reads one
        /// size-prefixed record and deserializes it, leaving the stream positioned at the next
        /// record.
        /// </summary>
        public static bool ReadObjectFromFile(FileStream file_stream, BinaryFormatter binary_formatter, out object value)
        {
            if(file_stream.Position == file_stream.Length)
            {
                value = null;
                return false;
            }

            BinaryReader reader = new BinaryReader(file_stream);
            int size = reader.ReadInt32();
            byte[] binary_form = reader.ReadBytes(size);
            using (MemoryStream memory_stream = new MemoryStream(binary_form))
            {
                value = binary_formatter.Deserialize(memory_stream);
            }

            return true;
        }
        #endregion


        #region Private  -  
        /// <summary>
        /// Path of the log to play back, picked in the inspector.
        /// </summary>
        [SerializeField]
        [OpenFilePathField("log", "Open File")]
        private string log_file_name_;

        /// <summary>
        /// Seconds of game time between records.
        /// </summary>
        [SerializeField]
        private float delay_;
        private float timer_;

        private BinaryFormatter binary_formater_;
        private FileStream file_stream_;
        private long stream_position_;

        private MatrixStructure loaded_matrix_structure_;
        private string loaded_commit_hash_;
        private LevelTraceState loaded_state_;


        /// <summary>
        /// Listeners get no arguments and pull the new data through GetTraceState or
        /// GetMatrixStructure.
        /// </summary>
        private event Action OnStateInvalidate;
        private event Action OnMatrixStructureCreated;

        #region ILevelTraceStateContainer  -  
        public LevelTraceState GetTraceState()
        {
            return loaded_state_;
        }

        public MatrixStructure GetMatrixStructure()
        {
            return loaded_matrix_structure_;
        }

        public string GetCommitHash()
        {
            return loaded_commit_hash_;
        }

        public void RegisterStateInvalidateCallback(Action callback)
        {
            OnStateInvalidate += callback;
        }

        public void UnregisterStateInvalidateCallback(Action callback)
        {
            OnStateInvalidate -= callback;
        }

        public void RegisterMatrixStructureCreated(Action callback)
        {
            OnMatrixStructureCreated += callback;
        }

        public void UnregisterMatrixStructureCreated(Action callback)
        {
            OnMatrixStructureCreated -= callback;
        }
        #endregion


        private void ReadHeaders()
        {
            ReadFileHeaders(file_stream_, binary_formater_, out loaded_commit_hash_, out loaded_matrix_structure_);
            RaiseOnMatrixStructureCreated();
        }

        /// <summary>
        /// Returns enabled rather than the read result, so reaching the end both disables the
        /// component and stops the Update loop.
        /// </summary>
        private bool Read()
        {
            object readed_value;
            if (ReadObjectFromFile(file_stream_, binary_formater_, out readed_value))
            {
                // A record of another type becomes a null state, which is still stored and
                // announced.
                LevelTraceState readed_state = readed_value as LevelTraceState;
                SetState(readed_state);
            }
            else
            {
                enabled = false;
            }
            return enabled;
        }

        private void SetState(LevelTraceState state)
        {
            loaded_state_ = state;
            RaiseOnStateInvalidate();
        }

        private void RaiseOnStateInvalidate()
        {
            if(OnStateInvalidate != null)
            {
                OnStateInvalidate.Invoke();
            }
        }

        private void RaiseOnMatrixStructureCreated()
        {
            if(OnMatrixStructureCreated != null)
            {
                OnMatrixStructureCreated.Invoke();
            }
        }
        #endregion
    }
}
