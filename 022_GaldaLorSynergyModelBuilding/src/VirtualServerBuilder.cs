/*
 * Creates VServer objects for a cluster, copying the given root volume and the naming options onto
 * each new VServer. The storage system given to the constructor is only exposed through a
 * property.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public class VirtualServerBuilder
    {
        public VirtualServerBuilder(StorageSystem system)
        {
            this.system = system;
        }

        public StorageSystem StorageSystem { get { return system; } }

        public VServer Build(Cluster cluster,
            Aggregate aggregate,
            Volume rootVolume,
            string nsswitch       = null,
            string language       = null,
            string securityStyle  = null)
        {
            
            // A non-null security style is written onto the root volume as well, so Build changes
            // its argument; with null, the volume keeps its style.
            if (securityStyle != null)
            {
                rootVolume.SecurityStyle = securityStyle;
            }

            return new VServer
            {
                Cluster       = cluster,
                RootVolume    = rootVolume,
                NsSwitch      = nsswitch,
                Language      = language,
                SecurityStyle = securityStyle
            };
        }

        #region Private Field
        readonly StorageSystem system;
        #endregion
    }
}
