/*
 * Turns a chosen ASUP search result into a MyPortfolio data root node, and reads stored search
 * results back out of such a node. BuildMyPortfolioDataRootNode records the query, system and ASUP
 * identifier as user selections. It stores the row's DataSet in a compressed "results" node and
 * then parses the ASUP to attach a portable model. ParseMyPortfolioDataRootNode finds that
 * "results" node and rebuilds an AsupSearchResults from its bytes.
 */
using System;
using com.galdalor.pelnevan.synergy.pluginAPI;
using System.IO;
using System.Data;
using System.Windows.Forms;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Asup.Parsing;
using System.IO.Compression;
using GaldaLor.Synergy.Asup.Parsing.SanityChecks;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    public class SavingAndLoading
    {
        public static MyPortfolioDataRootNode BuildMyPortfolioDataRootNode(SynergyPlugin pluginDetails, AsupSearchResults.FoundAsupRow asupRow, AsupSectionFilterOptions filterOptions)
        {
            MyPortfolioNodeFactory factory = MyPortfolioNodeFactory.Instance;
            MyPortfolioDataRootNode dataRootNode = factory.createDataRootNode(pluginDetails);
            dataRootNode.Specifications.updateSpecs(pluginDetails,"AutoSupport", string.Empty);
            dataRootNode.ImageIndex = Convert.ToInt32(SynergyImages.MyPortfolioImage.Dataset);
            dataRootNode.SelectedImageIndex = dataRootNode.ImageIndex;

            AsupSearchResults.FoundSystemRow foundSystemRow = asupRow.FoundSystemRow;
            AsupSearchResults.SearchQueryRow searchRow = foundSystemRow.QueryRow;
            // For a host name "filer1" and system id "42", this produces "filer1 (42)".
            string systemDescription = string.Format("{0} ({1})", foundSystemRow.HostName, foundSystemRow.SYSTEM_ID);

            MyPortfolioDataContainer userSelections = dataRootNode.UserSelections;
            int imageIndex = Convert.ToInt32(SynergyImages.MyPortfolioImage.Appliance);
            // The query and ASUP nodes pass the same string for both of their last two arguments.
            // The system node instead pairs the readable description with the bare SYSTEM_ID.
            factory.createDataNode(userSelections, "query", imageIndex, @"Query", searchRow.QueryString, searchRow.QueryString);
            factory.createDataNode(userSelections, "system", imageIndex, @"Selected System", systemDescription, foundSystemRow.SYSTEM_ID);
            factory.createDataNode(userSelections, "asup", imageIndex, @"Selected Asup", asupRow.AsupIdentifier, asupRow.AsupIdentifier);

            // The results node is added before parsing, so it exists even when parsing fails
            // below.
            AddAsupDetailToRootNode(asupRow, dataRootNode, factory);
            

            AsupParser postLoadFetchParser = new AsupParser();
            try
            {
                // The main ASUP and then its partner are parsed into one parser instance, and the
                // sanity check runs on the combined result. Model is set only if neither parsing
                // nor checking throws.
                postLoadFetchParser.Parse(asupRow.Contents);
                if (asupRow.PartnerAsup != null)
                    postLoadFetchParser.Parse(asupRow.PartnerAsup.Contents);//Needed to borrow disks and for the 'Test Block Space' calculations
                new SanityChecksAsupParsingResults(postLoadFetchParser).Check();
                dataRootNode.Model = postLoadFetchParser.PortableModel;
                
            }
            catch (ParsingFailureException pfe1)
            {
                MessageBox.Show(pfe1.Message, "Parsing failed");
            }
            catch (ParsingRefusalException pfe2)
            {
                MessageBox.Show(pfe2.Message, "Parsing refused");
            }
            catch (Exception ex)
            {
                // Every failure, including an unexpected exception, is shown in a message box and
                // swallowed. The node is still returned, and this method does not assign Model.
                MessageBox.Show(ex.Message, "Parsing crashed");
            }

            return dataRootNode;
        }

        public static MyPortfolioLoadResults ParseMyPortfolioDataRootNode(MyPortfolioDataRootNode dataRootNode)
        {
            MyPortfolioLoadResults results = new MyPortfolioLoadResults();
            results.SearchResults = new AsupSearchResults();

            MyPortfolioNode rootNode = dataRootNode.Results.FindChildNodeByType("results", false);
            using (MemoryStream ms = new MemoryStream(rootNode.ByteData))
            using (GZipStream sr = new GZipStream(ms, CompressionMode.Decompress))
            {
                // Decompresses the stored bytes as gzip and reads them as DataSet XML. This
                // depends on AddAsupDetailToRootNode having written the bytes in that form.
                results.SearchResults.ReadXml(sr);
            }

            return results;
        }

        private static void AddAsupDetailToRootNode(AsupSearchResults.FoundAsupRow asupRow, MyPortfolioDataRootNode rootNode, MyPortfolioNodeFactory nodeFactory)
        {
            // The display text counts the row's ASUP sections, so 7 section rows give "7
            // section(s)". The stored bytes hold the whole DataSet that owns the row's table, not
            // only this row.
            MyPortfolioNode newNode =  nodeFactory.createDataNode(rootNode.Results, "results", Convert.ToInt32(SynergyImages.MyPortfolioImage.Appliance), "Results", string.Format("{0} section(s)", asupRow.GetAsupSectionRows().Length), string.Empty);
            newNode.ByteData = DataSetCompressor.SerializeAndCompress(asupRow.Table.DataSet);
        }
    }
}
