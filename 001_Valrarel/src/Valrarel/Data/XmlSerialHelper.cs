/*
 * Writes objects as XML and reads them back through XmlSerializer, either to a plain stream or
 * file or through a Rijndael CryptoStream keyed by the caller. The file methods open a FileStream
 * and hand it to the stream methods. The encrypted methods wrap the stream in a CryptoStream and
 * then call the plain stream methods, so every path uses the same serializer setup. Types in
 * KnownTypes are passed to each serializer as extra types, which lets polymorphic members be
 * written and read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Valrarel.Data
{
    public class XmlSerialHelper
    {
        /// <summary>
        /// Extra types given to each XmlSerializer; when the list is empty, serializers are built
        /// from the root type alone. The list must not be null, because each call reads its Count.
        /// </summary>
        private List<Type> knownTypes;

        public XmlSerialHelper()
        {
            knownTypes = new List<Type>();
        }

        public List<Type> KnownTypes
        {
            get { return knownTypes; }
            set { knownTypes = value; }
        }

        public void SerializeToFile(String file_name, Object value, Encoding encoding)
        {
            // FileMode.Create replaces any existing file with that name.
            using (FileStream EXPORT_FILE = new FileStream(file_name, FileMode.Create))
            {
                SerializeToStream(EXPORT_FILE, value, encoding);
                EXPORT_FILE.Close();
            }
        }

        /// <summary>
        /// The serializer is built from the runtime type of value, so a derived object is written
        /// as its own type; a null value throws NullReferenceException at GetType.
        /// </summary>
        public void SerializeToStream(Stream stream, object value, Encoding encoding)
        {
            XmlTextWriter EXPORT_WRITER = new XmlTextWriter(stream, encoding);
            XmlSerializer EXPORT_SERIALIZER;
            if (knownTypes.Count > 0)
            {
                EXPORT_SERIALIZER = new XmlSerializer(value.GetType(), KnownTypes.ToArray());
            }
            else
            {
                EXPORT_SERIALIZER = new XmlSerializer(value.GetType());
            }

            EXPORT_SERIALIZER.Serialize(EXPORT_WRITER, value);
        }

        public T DeserializeFromFile<T>(String FILE_NAME)
        {
            // FileMode.Open requires the file to exist and throws if it does not.
            using (FileStream IMPORT_FILE = new FileStream(FILE_NAME, FileMode.Open))
            {
                T output = DeserializeFromStream<T>(IMPORT_FILE);
                IMPORT_FILE.Close();
                return output;
            }
        }

        /// <summary>
        /// The root type comes from T rather than from the data, so T sets the type the XML is read
        /// as.
        /// </summary>
        public T DeserializeFromStream<T>(Stream STREAM)
        {
            Type type = typeof(T);
            XmlSerializer IMPORT_SERIALIZER;
            if (knownTypes.Count > 0)
            {
                IMPORT_SERIALIZER = new XmlSerializer(type, KnownTypes.ToArray());
            }
            else
            {
                IMPORT_SERIALIZER = new XmlSerializer(type);
            }
            XmlReaderSettings IMPORT_SETTINGS = new XmlReaderSettings();
            // A null XmlResolver stops the reader from fetching external resources, such as DTDs
            // or entities that the input refers to.
            IMPORT_SETTINGS.XmlResolver = null;
            XmlReader IMPORT_READER = XmlReader.Create(STREAM, IMPORT_SETTINGS);
            T output = (T)IMPORT_SERIALIZER.Deserialize(IMPORT_READER);
            return output;
        }

        public void SerializeEncryptedToFile(String file_name, Object obj, Byte[] key, Encoding encoding)
        {
            using (FileStream file_stream = new FileStream(file_name, FileMode.Create))
            {
                SerializeEncryptedToStream(file_stream, obj, key, encoding);
                file_stream.Close();
            }
        }
        /// <summary>
        /// Serialize object and encrypt the serialized data with RijndaelManaged algorithm.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="obj"></param>
        /// <param name="key"></param>
        /// <param name="encoding"></param>
        public void SerializeEncryptedToStream(Stream stream, Object obj, Byte[] key, Encoding encoding)
        {
            // The key must be a length Rijndael accepts; otherwise setting Key throws
            // CryptographicException.
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                rm.Key = key;

                // The IV is built the same way here and in DeserializeFromEncryptedStream, so data
                // written by one can be read by the other with the same key.
                Byte[] nullIV = new Byte[16];
                for (int i = 0; i < 16; i++)
                {
                    nullIV[i] = 0;
                }
                rm.IV = nullIV;

                ICryptoTransform encryptTransform = rm.CreateEncryptor(rm.Key, rm.IV);

                CryptoStream encryptedStream = new CryptoStream(stream, encryptTransform, CryptoStreamMode.Write);

                SerializeToStream(encryptedStream, obj, encoding);

                // Closing the CryptoStream writes the final padded block; without it the output
                // would be cut short and could not be decrypted.
                encryptedStream.Close();
            }
        }

        public T DeserializeFromEncryptedStream<T>(Stream stream, Byte[] key)
        {
            T output;
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                rm.Key = key;

                Byte[] nullIV = new Byte[16];
                for (int i = 0; i < 16; i++)
                {
                    nullIV[i] = 0;
                }
                rm.IV = nullIV;

                ICryptoTransform decryptTransform = rm.CreateDecryptor(rm.Key, rm.IV);

                CryptoStream decryptedStream = new CryptoStream(stream, decryptTransform, CryptoStreamMode.Read);

                // Bytes are decrypted as the XML reader pulls them, so a wrong key shows up as a
                // cryptographic or XML error during deserialization.
                output = DeserializeFromStream<T>(decryptedStream);

                decryptedStream.Close();
            }

            return output;
        }

        public T DeserializeFromEncryptedFile<T>(String file_name, Byte[] key)
        {
            using (FileStream file_stream = new FileStream(file_name, FileMode.Open))
            {
                T output = DeserializeFromEncryptedStream<T>(file_stream, key);
                file_stream.Close();
                return output;
            }
        }
    }
}
