using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
	/// <summary>
	/// One slice of an aggregate's volumes with its laid-out height. DrawVolumes draws each volume
	/// 2 units below the given top y, using offsets set during layout.
	/// </summary>
	public class AggregateSubContainer
	{
		double height;
		List<VolumeContainer> volumeList;

		public AggregateSubContainer()
		{
			height = 0;
			this.volumeList = new List<VolumeContainer>();
		}
		public void DrawVolumes(double y)
		{
			this.VolumeList.ToList().ForEach(v => {
				v.Draw((y - 2));
			});
		}
		public void AddVolumeContainer(VolumeContainer c)
		{
			this.VolumeList.Add(c);
		}
		public double Height
		{
			get { return height; }
			set { height = value; }
		}
		public List<VolumeContainer> VolumeList
		{
			get { return volumeList; }
			set { volumeList = value; }
		}
	}
}
