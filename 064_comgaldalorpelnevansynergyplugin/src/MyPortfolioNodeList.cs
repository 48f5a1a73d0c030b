/*
 * List of portfolio nodes used as a node's child collection, with no behaviour beyond List.
 */
using System.Collections.Generic;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
	public class MyPortfolioNodeList : List<MyPortfolioNode>
	{
		#region "Constructor"

		public MyPortfolioNodeList()
			: base()
		{ }

		#endregion

	}
}
