/*
 * Holds the user's settings (five folder paths with labels, the selected folder number, own
 * addresses, an Active Directory name and user, a save prompt flag and a change time) and keeps
 * them in one binary file. SaveConfig writes the whole object through BinaryFormatter, which calls
 * GetObjectData. LoadConfig reads it back through the matching serialization constructor, so both
 * must use the same sixteen keys. Failures either way are shown in a message box and come back as
 * false or null instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
//Serialisierung
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;

namespace BusinessLogic
{
    /// <summary>
    /// Serializable together with ISerializable makes BinaryFormatter use GetObjectData and the
    /// (SerializationInfo, StreamingContext) constructor instead of copying fields, so a new
    /// property is only saved and loaded once it is added to both.
    /// </summary>
    [Serializable]
    public class Configuration : System.Runtime.Serialization.ISerializable
    {
        #region Properties

        /// <summary>
        /// Starts as an empty list from the public constructor; on load it is replaced by the list
        /// stored in the file.
        /// </summary>
        public List<string> OwnAddresses
        {
            get;
            set;
        }

        public string ActiveDirectory
        {
            get;
            set;
        }

        public string ActiveDirectoryUser
        {
            get;
            set;
        }

        public bool AskWhenSaving
        {
            get;
            set;
        }

        /// <summary>
        /// Each FolderN holds a path and FolderNName its label; slot N is the one picked when
        /// ActiveFolder equals N.
        /// </summary>
        public string Folder1
        {
            get;
            set;
        }

        public string Folder1Name
        {
            get;
            set;
        }

        public string Folder2
        {
            get;
            set;
        }

        public string Folder2Name
        {
            get;
            set;
        }

        public string Folder3
        {
            get;
            set;
        }

        public string Folder3Name
        {
            get;
            set;
        }

        public string Folder4
        {
            get;
            set;
        }

        public string Folder4Name
        {
            get;
            set;
        }

        public string Folder5
        {
            get;
            set;
        }

        public string Folder5Name
        {
            get;
            set;
        }

        /// <summary>
        /// Welcher Ordner wurde zuletzt gewählt?
        /// </summary>
        public int ActiveFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Maps ActiveFolder to its path, so 3 returns Folder3. Zero, the value of a new instance,
        /// or anything outside 1 to 5 returns null, so callers must handle null even when
        /// IsWorkable is true.
        /// </summary>
        public string GetCurrentFolder()
        {
            switch (ActiveFolder)
            {
                case 1:
                    return Folder1;
                case 2:
                    return Folder2;
                case 3:
                    return Folder3;
                case 4:
                    return Folder4;
                case 5:
                    return Folder5;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Letzte änderung
        /// </summary>
        public DateTime LastChange
        {
            get;
            set;
        }
        #endregion
        #region Constructor
        public Configuration()
        {
            this.OwnAddresses = new List<string>();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Creates the file or truncates an existing one (FileMode.Create) and returns true on
        /// success. Any exception, such as a bad path, is shown in a message box and turns into
        /// false. LastChange is written as it stands and is not updated here.
        /// </summary>
        public bool SaveConfig(string path)
        {
            try
            {
                using (Stream targetStream = File.Open(path, FileMode.Create))
                {
                    BinaryFormatter Binaryformatter = new BinaryFormatter();
                    Binaryformatter.Serialize(targetStream, this);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns null when the file does not exist (silently) or when reading fails (after a
        /// message box). A key missing from the file makes the serialization constructor throw,
        /// which also lands in the catch.
        /// </summary>
        public static Configuration LoadConfig(string path)
        {
            Configuration config;
            if (File.Exists(path))
            {
                try
                {

                    using (Stream targetStream = File.Open(path, FileMode.Open))
                    {
                        BinaryFormatter Binaryformatter = new BinaryFormatter();
                        config = (Configuration)Binaryformatter.Deserialize(targetStream);
                    }
                    return config;

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region Interface Serializable
        /// <summary>
        /// Stores every property under a key equal to its name. Key names and value types must
        /// match what the constructor below reads; for example, ActiveFolder goes in as int and is
        /// read with GetInt32.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Folder1", Folder1);
            info.AddValue("Folder2", Folder2);
            info.AddValue("Folder3", Folder3);
            info.AddValue("Folder4", Folder4);
            info.AddValue("Folder5", Folder5);
            info.AddValue("Folder1Name", Folder1Name);
            info.AddValue("Folder2Name", Folder2Name);
            info.AddValue("Folder3Name", Folder3Name);
            info.AddValue("Folder4Name", Folder4Name);
            info.AddValue("Folder5Name", Folder5Name);
            info.AddValue("AskWhenSaving", AskWhenSaving);
            info.AddValue("OwnAddresses", OwnAddresses);
            info.AddValue("ActiveFolder", ActiveFolder);
            info.AddValue("LastChange", LastChange);
            info.AddValue("ActiveDirectory", ActiveDirectory);
            info.AddValue("ActiveDirectoryUser", ActiveDirectoryUser);
        }
        /// <summary>
        /// Runs only during deserialization, so the public constructor does not run and
        /// OwnAddresses is whatever was stored. Each Get call throws if its key is absent from the
        /// stream.
        /// </summary>
        public Configuration(SerializationInfo info, StreamingContext context)
        {
            this.Folder1 = info.GetString("Folder1");
            this.Folder2 = info.GetString("Folder2");
            this.Folder3 = info.GetString("Folder3");
            this.Folder4 = info.GetString("Folder4");
            this.Folder5 = info.GetString("Folder5");
            this.Folder1Name = info.GetString("Folder1Name");
            this.Folder2Name = info.GetString("Folder2Name");
            this.Folder3Name = info.GetString("Folder3Name");
            this.Folder4Name = info.GetString("Folder4Name");
            this.Folder5Name = info.GetString("Folder5Name");
            this.AskWhenSaving = info.GetBoolean("AskWhenSaving");
            this.OwnAddresses = (List<string>)info.GetValue("OwnAddresses", typeof(List<string>));
            this.ActiveFolder = info.GetInt32("ActiveFolder");
            this.LastChange = info.GetDateTime("LastChange");
            this.ActiveDirectory = info.GetString("ActiveDirectory");
            this.ActiveDirectoryUser = info.GetString("ActiveDirectoryUser");
        }
        #endregion
        #region get

        /// <summary>
        /// True when at least one of the five folder paths is non-empty, whichever slot
        /// ActiveFolder points at.
        /// </summary>
        public bool IsWorkable
        {
            get
            {
                return (!string.IsNullOrEmpty(Folder1) || !string.IsNullOrEmpty(Folder2) || !string.IsNullOrEmpty(Folder3) || !string.IsNullOrEmpty(Folder4) || !string.IsNullOrEmpty(Folder5));
            }
        }
        #endregion
    }


}
