/*
 * Services leaf node with tag "Services" and image index 22; it may sit only under a
 * MyPortfolioSolution.
 */
namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class MyPortfolioServices : MyPortfolioAnnotation
	{
		// Constants
		internal const string XML_TAG_NAME = "Services";

		public MyPortfolioServices(MyPortfolioNode nodeParent) : base(nodeParent, MyPortfolioServices.XML_TAG_NAME, 22)
		{
		}

		/// <summary>
		/// Named isValidParent for callers; a folder or any other node type gives false.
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
