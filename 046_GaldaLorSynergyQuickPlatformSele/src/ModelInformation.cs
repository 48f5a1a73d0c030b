namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;

    /// <summary>
    ///     This is useful for saving powerpoint state for file saving.Hence the NonSerialized qualification is used on the
    ///     embedded Image.
    ///     Note:  ToString only contains information needed for report.  Adjust as needed to get all the information desired.
    /// </summary>
    [Serializable]
    public class ModelInformation
    {
        /// <summary>
        /// The image is excluded from serialization, so after a serializer clone or load Image is
        /// null and must be set again.
        /// </summary>
        [NonSerialized]
        private object image;

        // do not remove we're using serializer for clone
        public ModelInformation()
        {
        }

        /// <summary>
        /// Sets every field; the image argument is kept only in memory.
        /// </summary>
        public ModelInformation(string modelNumber, string ontapVersion, int maxDisks, int maxRaw_TB, object image)
            : this()
        {
            this.ModelNumber = modelNumber;
            this.OntapVersion = ontapVersion;
            this.MaximumDisks = maxDisks;
            this.MaximumRaw_TB = maxRaw_TB;
            this.Image = image;
        }

        public string ModelNumber { get; set; }

        public string OntapVersion { get; set; }

        public int MaximumDisks { get; set; }

        public int MaximumRaw_TB { get; set; }

        public object Image
        {
            get
            {
                return this.image;
            }

            set
            {
                this.image = value;
            }
        }
    }
}
