/*
 * Base for leaf portfolio nodes: each subclass supplies its XML tag and one image index, used for
 * both normal and selected states.
 */
namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class MyPortfolioAnnotation : MyPortfolioNode
    {
        private string strXmlTag = string.Empty;
    
		public MyPortfolioAnnotation(MyPortfolioNode nodeParent, string strTag, int nImageIndex) : base(nodeParent)
		{
			strXmlTag = strTag;
			this.ImageIndex = nImageIndex;
			this.SelectedImageIndex = nImageIndex;
		}

		/// <summary>
		/// Always false, so no node of this type can hold children.
		/// </summary>
		public override bool AllowChildren
		{
			get
			{
				return false;
			}
		}

		internal override string XmlTagName
		{
			get
			{
				return strXmlTag;
			}
		}
	}                                                            // End MyPortfolioAnnotation


}
