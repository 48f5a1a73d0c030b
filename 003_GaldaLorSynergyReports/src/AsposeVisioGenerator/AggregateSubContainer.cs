namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Viso generator container for AggregateSubContainer class
    /// </summary>
    public class AggregateSubContainer
    {
        /// <summary>
        /// Set by AggregateContainer layout; includes row spacing and padding, and is used by the
        /// caller to advance the page cursor.
        /// </summary>
        private double height;
        private List<VolumeContainer> volumeList;

        /// <summary>
        /// Initializes a new instance of the <see cref="AggregateSubContainer" /> class.
        /// </summary>
        public AggregateSubContainer()
        {
            this.height = 0;
            this.volumeList = new List<VolumeContainer>();
        }

        /// <summary>
        /// Function to Draw Volumes
        /// </summary>
        /// <param name="y">y coordinate </param>
        public void DrawVolumes(double y)
        {
            // Volumes are drawn 2 units below the given top edge, leaving room under the aggregate
            // border.
            this.volumeList.ToList().ForEach(v => v.Draw(y - 2));
        }

        /// <summary>
        /// Function to add container
        /// </summary>
        /// <param name="c">Volume container </param>
        public void AddVolumeContainer(VolumeContainer c)
        {
            this.VolumeList.Add(c);
        }

        /// <summary>
        /// Gets or sets Height
        /// </summary>
        public double Height
        {
            get
            {
                return this.height;
            }

            set
            {
                this.height = value;
            }
        }

        /// <summary>
        /// Gets or sets VolumeList
        /// </summary>
        public List<VolumeContainer> VolumeList
        {
            get
            {
                return this.volumeList;
            }

            set
            {
                this.volumeList = value;
            }
        }
    }
}
