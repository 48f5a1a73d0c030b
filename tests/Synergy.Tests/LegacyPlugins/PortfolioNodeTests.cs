/*
 * Tests the legacy portfolio tree. It builds a portfolio holding a data node for a hand-made
 * plug-in, writes it to XML and reads it back, and maps old-style XML roots to plug-in ids and
 * labels. It also reads a specification date in the locale stored with it, clones a node, opens a
 * plug-in form on data and exports a node to a file. NewDataRoot and Load are the shared helpers;
 * both go through the factory singleton. Several tests construct CapacityWizardPlugin before
 * loading, so that legacy names resolve to its id and name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using com.galdalor.pelnevan.synergy.pluginAPI;
using com.galdalor.pelnevan.synergy.plugins.common;
using Xunit;

namespace GaldaLor.Synergy.Tests.LegacyPlugins
{
    public class PortfolioNodeTests
    {
        // An old-style plug-in; creating it registers it with SynergyPluginManager.
        private class CapacityWizardPlugin : SynergyPlugin
        {
            /// <summary>
            /// The unregistered Green root below loads as the prefix plus the tag's middle plus
            /// "Plugin". That is why this id has the same form as nodeCapacityWizardRoot: the
            /// loader can then find this plug-in.
            /// </summary>
            public override string getPluginId() { return "com.galdalor.pelnevan.synergy.CapacityWizardPlugin"; }
            public override string getPluginName() { return "Capacity Wizard"; }
            public override Version getPluginVersion() { return new Version(2, 1, 0, 0); }
            /// <summary>
            /// openNewForm creates a form of this type; a plain SynergyForm is enough to check its
            /// title and the single-instance slot.
            /// </summary>
            public override Type getFormType() { return typeof(SynergyForm); }
            public override Bitmap getCommandLinkBitmap() { return null; }
            public override SynergyPluginCategory getCommandLinkCategory() { return SynergyPluginCategory.BeforeUsingPelnevan; }
            public override Bitmap getMenuItemBitmap() { return null; }
            public override string getPluginWebsite() { return string.Empty; }
        }

        /// <summary>
        /// Parses the text with XmlDocument.LoadXml, which throws XmlException on malformed input,
        /// then builds the tree through the factory singleton.
        /// </summary>
        private static MyPortfolioRoot Load(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return MyPortfolioNodeFactory.Instance.createFromXmlDocument(doc);
        }

        /// <summary>
        /// Creates a data root for a new CapacityWizardPlugin under folder. It adds one disk-size
        /// selection, shown as "300 GB" with data "300", and a Usable result nested under Totals.
        /// Because of that nesting, the round-trip test reads nodeUsable with the second argument
        /// true.
        /// </summary>
        private static MyPortfolioDataRootNode NewDataRoot(MyPortfolioNode folder)
        {
            MyPortfolioNodeFactory factory = MyPortfolioNodeFactory.Instance;
            MyPortfolioDataRootNode data = factory.createDataRootNode(new CapacityWizardPlugin());
            // Setting Parent is what places the node among the folder's Children; the round-trip
            // test finds it there after loading.
            data.Parent = folder;
            factory.createDataNode(data.UserSelections, "nodeDiskSize", 0, "Disk Size", "300 GB", "300");
            MyPortfolioNode parent = factory.createDataNode(data.Results, "nodeTotals", 4, "Totals", "", "");
            factory.createDataNode(parent, "nodeUsable", 4, "Usable", "1.5 TB", "1.5");
            return data;
        }

        [Fact]
        public void Portfolio_SavedToXml_LoadsBackToTheSameTree()
        {
            // A new portfolio already holds the three folders checked below, and the data goes
            // into the first of them.
            MyPortfolioRoot root = MyPortfolioNodeFactory.Instance.createNewPortfolio();
            MyPortfolioDataRootNode data = NewDataRoot(root.Children[0]);

            string xml = root.toXML("");
            MyPortfolioRoot loaded = Load(xml);

            Assert.Equal(new[] { "My Projects", "Templates", "Modeling" }, loaded.Children.Select(n => n.Label));
            var loadedData = (MyPortfolioDataRootNode)loaded.Children[0].Children.Single();
            Assert.Equal("com.galdalor.pelnevan.synergy.CapacityWizardPlugin", loadedData.NodeType);
            Assert.Equal("Capacity Wizard", loadedData.Label);
            Assert.Equal("300", loadedData.UserSelections.GetChildNodeData("nodeDiskSize"));
            Assert.Equal("1.5", loadedData.Results.GetChildNodeData("nodeUsable", true));
            Assert.Equal("2.1.0.0", loadedData.Specifications.GetChildNodeData("specs.pluginVersion"));
            // Writing the loaded tree again gives identical XML, so a load neither drops nor
            // reorders anything.
            Assert.Equal(xml, loaded.toXML(""));
        }

        [Fact]
        public void LegacyPortfolio_MapsOldPluginRootsToTheRegisteredPlugin_AndFoldsItsSectionsIntoTheDataNode()
        {
            // Constructed only so that it is registered; the instance itself is not kept.
            new CapacityWizardPlugin();
            const string legacy =
                "<nodeAllProjects text=\"All Projects\">" +
                "<nodeMyProjects text=\"My Projects\"><nodeProject text=\"Data centre\">" +
                "<nodeCapacityWizardRoot text=\"old label\">" +
                "<nodeSelectionsRoot text=\"Selections\"><nodeDiskSize text=\"300\"/></nodeSelectionsRoot>" +
                "<nodeResultsRoot text=\"Results\"><nodeUsable text=\"1.5\"/></nodeResultsRoot>" +
                "</nodeCapacityWizardRoot>" +
                "<nodeGreenVisualizerRoot text=\"Green\"/>" +
                "</nodeProject></nodeMyProjects></nodeAllProjects>";

            // The legacy All Projects wrapper is not kept as a node. My Projects becomes the only
            // child and is marked as a system folder.
            MyPortfolioRoot root = Load(legacy);

            var myProjects = (MyPortfolioFolder)root.Children.Single();
            Assert.True(myProjects.SystemFolder);
            MyPortfolioNode project = myProjects.Children.Single();
            Assert.Equal("Data centre", project.Label);
            var wizard = (MyPortfolioDataRootNode)project.Children[0];
            Assert.Equal("com.galdalor.pelnevan.synergy.CapacityWizardPlugin", wizard.NodeType);
            // The stored "old label" is replaced by the registered plug-in's name.
            Assert.Equal("Capacity Wizard", wizard.Label);
            // The legacy node held two sections, yet the loaded node has three children, so the
            // loader adds one.
            Assert.Equal(3, wizard.Children.Count);
            Assert.Equal("300", wizard.UserSelections.GetChildNodeData("nodeDiskSize"));
            Assert.Equal("1.5", wizard.Results.GetChildNodeData("nodeUsable"));
            // No Green Visualizer plug-in of the old kind is registered: the id names the data.
            var green = (MyPortfolioDataRootNode)project.Children[1];
            Assert.Equal("com.galdalor.pelnevan.synergy.GreenVisualizerPlugin", green.NodeType);
            // With no registered plug-in, the id is also used as the label.
            Assert.Equal("com.galdalor.pelnevan.synergy.GreenVisualizerPlugin", green.Label);
        }

        [Fact]
        public void LegacyPortfolio_ReadsTheSpecificationDateInTheLegacyLocale()
        {
            new CapacityWizardPlugin();
            const string legacy =
                "<nodeAllProjects text=\"All Projects\">" +
                "<nodeMyProjects text=\"My Projects\"><nodeProject text=\"Data centre\">" +
                "<nodeCapacityWizardRoot text=\"old label\">" +
                "<nodeSpecificationsRoot text=\"Specs\"><nodeLocale text=\"de-DE\"/><nodeDate text=\"13.03.2010\"/></nodeSpecificationsRoot>" +
                "</nodeCapacityWizardRoot>" +
                "</nodeProject></nodeMyProjects></nodeAllProjects>";

            // "13.03.2010" only parses as day.month.year under de-DE; read as month/day, month 13
            // would fail. So the stored locale has to be used for the parse.
            MyPortfolioRoot root = Load(legacy);

            var wizard = (MyPortfolioDataRootNode)root.Children.Single().Children.Single().Children.Single();
            var specs = (MyPortfolioDataSpecifications)wizard.Specifications;
            Assert.Equal("de-DE", specs.Locale);
            // Only the date part is compared, so a time on Created does not matter.
            Assert.Equal(new DateTime(2010, 3, 13), specs.Created.Date);
        }

        [Fact]
        public void CloneNode_IsADetachedCopyWithTheSameXml()
        {
            MyPortfolioRoot root = MyPortfolioNodeFactory.Instance.createNewPortfolio();
            MyPortfolioDataRootNode data = NewDataRoot(root.Children[0]);

            // cloneNode returns the base node type, hence the cast.
            var clone = (MyPortfolioDataRootNode)MyPortfolioNodeFactory.Instance.cloneNode(data);

            // The clone starts with no parent. Changing its selection below leaves the original at
            // "300", so the two share no child nodes.
            Assert.Null(clone.Parent);
            Assert.Equal(data.toXML(""), clone.toXML(""));
            clone.UserSelections.SetChildNodeData("nodeDiskSize", "600");
            Assert.Equal("300", data.UserSelections.GetChildNodeData("nodeDiskSize"));
        }

        [Fact]
        public void OpenNewForm_OpensThePluginsFormOnTheData_AndClosingItFreesThePlugin()
        {
            var plugin = new CapacityWizardPlugin();
            // Here the data root's parent is the portfolio root itself, not one of its folders.
            MyPortfolioDataRootNode data = NewDataRoot(MyPortfolioNodeFactory.Instance.createNewPortfolio());

            // The suffix is appended to the plug-in name to form the window title.
            SynergyForm form = plugin.openNewForm(data, " - cloned");

            Assert.Equal("Capacity Wizard - cloned", form.Text);
            // The plug-in keeps the open form in singleFormInstance, and closing the form clears
            // that slot.
            Assert.Same(form, plugin.singleFormInstance);
            form.Close();
            Assert.Null(plugin.singleFormInstance);
        }

        [Fact]
        public void ExportToXmlFile_WritesAnXmlDocumentTheFactoryReadsBack()
        {
            MyPortfolioDataRootNode data = NewDataRoot(MyPortfolioNodeFactory.Instance.createNewPortfolio());
            // A random file name in the temp folder keeps separate runs apart.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");

            PluginUtil.exportToXmlFile(data, path);

            // The file starts with a UTF-8 XML declaration, and createNodeFromXmlDocument reads
            // that file back.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", File.ReadAllText(path));
            MyPortfolioNode read = MyPortfolioNodeFactory.Instance.createNodeFromXmlDocument(path);
            // Comparing toXML output checks the whole subtree, not just the root node.
            Assert.Equal(data.toXML(""), read.toXML(""));
            File.Delete(path);
        }
    }
}
