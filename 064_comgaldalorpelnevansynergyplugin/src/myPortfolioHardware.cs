/*
 * Hardware leaf node, tagged "Hardware" with image index 1, that accepts only a
 * MyPortfolioSolution as its parent.
 */
namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class MyPortfolioHardware : MyPortfolioAnnotation
	{
		// Constants
		internal const string XML_TAG_NAME = "Hardware";

		public MyPortfolioHardware(MyPortfolioNode nodeParent) : base(nodeParent, MyPortfolioHardware.XML_TAG_NAME, 1)
		{
		}

		/// <summary>
		/// Exposed as isValidParent; any other parent type, including a folder, yields false.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("isValidParent")]
		public override bool this[MyPortfolioNode destParentNode]
		{
			get
			{
				if ((destParentNode is MyPortfolioSolution))
				{
					return true;
				}
				return false;
			}
		}

	}

}
