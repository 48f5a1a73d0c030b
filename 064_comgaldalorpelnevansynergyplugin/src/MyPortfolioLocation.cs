/*
 * Holds a single reference to a portfolio node, readable and replaceable through PorfolioNode.
 */
namespace com.galdalor.pelnevan.synergy.pluginAPI
{

	public class MyPortfolioLocation
	{
		MyPortfolioNode mpPortfolioNode;

		public MyPortfolioLocation(MyPortfolioNode mpLocation)
		{
			mpPortfolioNode = null;
			PorfolioNode = mpLocation;
		}

		public MyPortfolioNode PorfolioNode
		{
			get => mpPortfolioNode;
			set => mpPortfolioNode = value;
		}
	}

}
