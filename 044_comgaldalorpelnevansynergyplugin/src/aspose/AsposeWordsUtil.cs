/*
 * Helpers for word-processing documents: they set custom document properties, find the text run
 * inside a field, and show a print preview of a document through PrintPreviewDialogEx. The single
 * shared instance holds no state, and the preview reports printing errors through the dialog's
 * shared error handler.
 */
#region

using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Properties;
using Aspose.Words.Rendering;
using com.galdalor.pelnevan.synergy.plugin.util.print;

#endregion

namespace com.galdalor.pelnevan.synergy.plugin.util.aspose
{
    public class AsposeWordsUtil
    {
        private static AsposeWordsUtil awuInstance = null;
        private static readonly object objLock = new object();

        /// <summary>
        /// Creates the single instance lazily under the lock.
        /// </summary>
        public static AsposeWordsUtil Instance
        {
            get
            {
                lock (objLock)
                {
                    if (awuInstance == null)
                    {
                        awuInstance = new AsposeWordsUtil();
                    }
                    return awuInstance;
                }
            }
        }

        #region Constructors (1) 

        private AsposeWordsUtil()
        {
        }

        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        public bool SetDocumentProperty(Document doc, string propertyName, string propertyValue)
        {
            // Returns true only when an existing property was updated; adding a new property still
            // returns false.
            bool boolRet = false;
            if ((doc != null) && (propertyName != null) && (propertyValue != null))
            {
                DocumentProperty prop = doc.CustomDocumentProperties[propertyName];
                if (prop != null)
                {   
                    prop.Value = propertyValue;
                    boolRet = true;
                }
                else
                {
                    doc.CustomDocumentProperties.Add(propertyName, propertyValue);
                }
            }
            return boolRet;
        }

        public Run FindFieldRun(Document doc, string fieldName)
        {

            // Selects every field start in the whole document.
            NodeList nodeList = doc.SelectNodes("//FieldStart");
            if (nodeList != null)
            {
                foreach (Node node in nodeList)
                {
                    FieldStart fStart = node as FieldStart;
                    if (fStart != null)
                    {
                        Node nodeSibling = fStart.NextSibling;
                        // Scans the following siblings in the same parent up to the field end.
                        while (nodeSibling != null && nodeSibling.NodeType != NodeType.FieldEnd)
                        {
                            if (nodeSibling is Run)
                            {
                                Run runResult = (Run)nodeSibling;
                                // The match is exact and case-sensitive; the first such run in
                                // document order is returned, or null if there is none.
                                if (runResult.Text.CompareTo(fieldName) == 0)
                                {
                                    return runResult;
                                }
                            }
                            nodeSibling = nodeSibling.NextSibling;
                        }
                    }
                }
            }

            return null;
        }

        public DialogResult ShowPrintPreview(Document doc, string strDocumentName)
        {
            return ShowPrintPreview(null, doc, strDocumentName);
        }

        public DialogResult ShowPrintPreview(IWin32Window owner, Document doc, string documentName)
        {
            // Abort is returned when the document is null or an exception was reported, so callers
            // can tell these cases from a closed dialog.
            DialogResult drRet = DialogResult.Abort;

            if (doc != null)
            {
                try
                {                
                    // Both the print document and the dialog are disposed when the preview closes.
                    using (PrintDocument printDocument = new AsposeWordsPrintDocument(doc))
                    using (PrintPreviewDialogEx dialog = new PrintPreviewDialogEx())
                    {
                        dialog.Document = printDocument;

                        if (documentName != null)
                        {
                          dialog.Document.DocumentName = documentName;      
                        }

                        // Called after the document is assigned, because it writes the page range
                        // into that document's printer settings.
                        dialog.SetDefaultPrinterSettings(doc.PageCount);
                        drRet = dialog.ShowDialog(owner);
                    }
                }
                catch (Exception e)
                {
                    PrintPreviewDialogEx.HandlePrintingError(e);
                }
            }

            return drRet;
        }
        #endregion Methods 
    }
}
