/*
 * Software leaf node with tag "Software" and image index 21, valid only beneath a
 * MyPortfolioSolution.
 */
namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class MyPortfolioSoftware : MyPortfolioAnnotation
	{
		// Constants
		internal const string XML_TAG_NAME = "Software";

		public MyPortfolioSoftware(MyPortfolioNode nodeParent) : base(nodeParent, MyPortfolioSoftware.XML_TAG_NAME, 21)
		{
		}

		/// <summary>
		/// Called as isValidParent; returns false for any parent that is not a solution.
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
