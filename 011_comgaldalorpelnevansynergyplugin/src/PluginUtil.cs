/*
 * Writes a MyPortfolioNode's XML to disk, either at a path the user picks in a save dialog
 * (exportToXML) or at a path the caller gives (exportToXmlFile). Both methods take the same steps:
 * create the file, write strXmlHeader, write the node's toXML("") text and close the writer.
 */
using System.Windows.Forms;
using System.IO;

using com.galdalor.pelnevan.synergy.pluginAPI;

namespace com.galdalor.pelnevan.synergy.plugins.common
{
    public class PluginUtil
    {
        /// <summary>
        /// The header already ends in a line break, so callers write it with Write and the node's
        /// XML starts on the next line.
        /// </summary>
        public const string strXmlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";

        /// <summary>
        /// Exports the MyPortfolioNode to an XML file
        /// </summary>
        /// <param name="mpNode">MyPortfolioNode to be exported</param>
        /// <param name="strTitle">title for the file chooser dialog</param>
        public static void exportToXML(MyPortfolioNode mpNode, string strTitle)
        {
            // If either argument is null the method returns without showing a dialog or writing
            // anything.
            if (!(mpNode == null) & !(strTitle == null))
            {
                SaveFileDialog fileChooser = new SaveFileDialog();
                fileChooser.Title = strTitle;
                fileChooser.Filter = "XML files (*.xml)|*.xml|All Files (*.*)|*.*";
                fileChooser.AddExtension = true;
                // The dialog asks before replacing a file, and FileMode.Create below then
                // truncates the chosen file.
                fileChooser.OverwritePrompt = true;
                fileChooser.FileName = "";
                DialogResult result = fileChooser.ShowDialog();

                // Cancel or an empty file name leaves the method with no file created.
                if (result == DialogResult.OK)
                {
                    if (!(fileChooser.FileName == ""))
                    {
                        FileStream fileStream;
                        StreamWriter sw;
                        string strXMLTag;

                        fileStream = new FileStream(fileChooser.FileName, FileMode.Create, FileAccess.Write, FileShare.None);

                        sw = new StreamWriter(fileStream);
                        try
                        {
                            strXMLTag = mpNode.toXML("");
                            sw.Write(PluginUtil.strXmlHeader);
                            sw.WriteLine(strXMLTag);
                        }
                        finally
                        {
                            // Closing the StreamWriter flushes it and also closes fileStream, even
                            // when toXML throws.
                            sw.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exports the MyPortfolioNode to an XML file
        /// </summary>
        /// <param name="mpNode">MyPortfolioNode to be exported</param>
        /// <param name="strFileName">filename to save xml file</param>
        public static void exportToXmlFile(MyPortfolioNode mpNode, string strFileName)
        {
            // No prompt here, so an existing file at strFileName is replaced without asking.
            if (!(mpNode == null) & !(strFileName == null))
            {
                FileStream fileStream;
                StreamWriter sw;
                string strXMLTag;

                fileStream = new FileStream(strFileName, FileMode.Create, FileAccess.Write, FileShare.None);

                sw = new StreamWriter(fileStream);
                try
                {
                    strXMLTag = mpNode.toXML("");
                    sw.Write(PluginUtil.strXmlHeader);
                    sw.WriteLine(strXMLTag);
                }
                finally
                {
                    sw.Close();
                }
            }
        }
    }
}
