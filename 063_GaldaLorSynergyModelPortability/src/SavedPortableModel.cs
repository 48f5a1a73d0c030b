using System.Data;
using System.IO;
using System.Xml;

namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// A portable model together with the bytes it is saved as (its DataSet XML), as a portfolio
    /// node keeps it. Made from a model, the bytes are taken at once, so later changes to the model
    /// are not in them; made from bytes, the model is read when first asked for.
    /// </summary>
    public class SavedPortableModel
    {
        private PortableModel portableModel;
        private readonly byte[] savedBytes;

        public SavedPortableModel(PortableModel portableModel)
        {
            this.portableModel = portableModel;
            using (MemoryStream stream = new MemoryStream())
            {
                portableModel.WriteXml(stream, XmlWriteMode.IgnoreSchema);
                this.savedBytes = stream.ToArray();
            }
        }

        public SavedPortableModel(byte[] savedBytes)
        {
            this.savedBytes = savedBytes;
        }

        public byte[] SavedBytes
        {
            get { return this.savedBytes; }
        }

        /// <summary>
        /// Bytes that are not a model's XML throw PortableModelSanityCheckFailure; rows that break
        /// the model's keys throw ConstraintException.
        /// </summary>
        public PortableModel PortableModel
        {
            get
            {
                if (this.portableModel == null)
                {
                    PortableModel model = new PortableModel();
                    try
                    {
                        model.ReadXml(new MemoryStream(this.savedBytes), XmlReadMode.IgnoreSchema);
                    }
                    catch (XmlException e)
                    {
                        throw new PortableModelSanityCheckFailure("The saved portable model could not be read.", e);
                    }
                    this.portableModel = model;
                }
                return this.portableModel;
            }
        }
    }
}
