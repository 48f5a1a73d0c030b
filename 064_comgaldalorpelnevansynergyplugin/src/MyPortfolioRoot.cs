/*
 * Defines the parentless top node of the portfolio tree: a data container written under the
 * MyPortfolio tag, with a label taken from resources. Its XML properties are the base container's
 * properties followed by a DataVersion entry with the fixed value 1.2.
 */
using System;
using Syncfusion.Windows.Forms.Tools;
using com.galdalor.pelnevan;
using com.galdalor.pelnevan.synergy;
using com.galdalor.pelnevan.synergy.pluginAPI;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    //============================================
    // MyPortfolioRoot
    //============================================
    public class MyPortfolioRoot : MyPortfolioDataContainer
    {
        // ***** fields and properties *****

        private const string DATA_VERSION = "1.2";

        internal const String XML_TAG_NAME = "MyPortfolio";             // do not change (used in existing data)
        internal const String OLD_XML_TAG_NAME = "nodeAllProjects";    // do not change (used in older data)

        internal override String XmlTagName
        {
            get { return XML_TAG_NAME; }
        }

        internal Object DataVersion
        {
            get { return DATA_VERSION; }
        }

        // ***** constructor *****

        internal MyPortfolioRoot()
            : base(null, XML_TAG_NAME, 16)
        {
            SelectedImageIndex = 17;
            Label = My.Resources.Resources.LBL_MY_PORTFOLIO_ROOT;
        }

        // ***** methods *****

        internal override String getXmlProperties(String strIndent = "")
        {
            String strXml = base.getXmlProperties(strIndent);

            // The version entry comes after the base properties, so saved data records the format
            // version it was written with; the DataVersion property returns the same constant.
            strXml += getXmlProperty("DataVersion", DATA_VERSION, strIndent);

            return strXml;
        }
    }
}
