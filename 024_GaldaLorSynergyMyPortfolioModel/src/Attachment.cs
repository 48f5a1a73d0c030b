/*
 * Describes a file held by path, with a fresh GUID per instance; its name and size are read from
 * the path each time they are requested rather than stored.
 */
using System.IO;
using System.Xml.Serialization;

namespace GaldaLor.Synergy.MyPortfolio.Model {
    [System.Serializable]
    public class Attachment {
        public Attachment() {
            IsSelected = false;
            GUID = System.Guid.NewGuid().ToString();
        }

        public string GUID {
            get;
            set;
        }

        public string FileName {
            get {
                return Path.GetFileName(FilePath);
            }
        }

        public string FilePath {
            get;
            set;
        }

        /// <summary>
        /// Selection state is left out of XML output, so a deserialized attachment starts
        /// unselected through the constructor.
        /// </summary>
        [XmlIgnore]
        public bool IsSelected {
            get;
            set;
        }
        
        /// <summary>
        /// Size of the file if it exists. Will return 0 if file doesn't exit.
        /// </summary>
        public long SizeInByte {
            get {
                if (!File.Exists(FilePath)) {
                    return 0;
                }
                return new FileInfo(FilePath).Length;
                
            }
        }
    }
}
