/*
 * Checks the Word document helpers and the print preview setup. Each test writes HTML text to a
 * fresh temporary .doc path and opens it as a Document, so the template's custom property,
 * DOCPROPERTY field and MERGEFIELD all come from markup. Property changes only show in field text
 * after UpdateFields, and they are proved by saving and reopening.
 */
using System.IO;
using Aspose.Words;
using Aspose.Words.Rendering;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using com.galdalor.pelnevan.synergy.plugin.util.print;
using Xunit;

namespace GaldaLor.Synergy.Tests.Util
{
    public class AsposeWordsUtilTests
    {
        // A template as the reports open them: a custom property shown by a DOCPROPERTY field and a merge field.
        private const string Template =
            "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta name=\"custom:_ProjectName\" content=\"old\"/></head><body>" +
            "<div class=\"section\"><p><span>Project: </span><span class=\"field\" data-code=\"DOCPROPERTY _ProjectName\">old</span></p>" +
            "<p><span class=\"fieldstart\"></span><span class=\"fieldcode\"> MERGEFIELD </span><span>Customer</span>" +
            "<span class=\"fieldsep\"></span><span>«Customer»</span><span class=\"fieldend\"></span></p></div></body></html>";

        /// <summary>
        /// The optional body lets a test open its own markup instead of the template, as the print
        /// test does.
        /// </summary>
        private static Document OpenTemplate(string body = Template)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            File.WriteAllText(path, body);
            return new Document(path);
        }

        [Fact]
        public void SetDocumentProperty_UpdatesExistingOrAdds_AndTheSavedDocumentShowsTheValue()
        {
            Document doc = OpenTemplate();

            // True means the property already existed and was updated. False means it was added,
            // or, with a null value, not stored at all, as the reopened checks below show.
            Assert.True(AsposeWordsUtil.Instance.SetDocumentProperty(doc, "_ProjectName", "Apollo"));
            Assert.False(AsposeWordsUtil.Instance.SetDocumentProperty(doc, "_ScenarioName", "Base"));
            Assert.False(AsposeWordsUtil.Instance.SetDocumentProperty(doc, "_Other", null));
            // Without this step the DOCPROPERTY field would keep its cached text "old".
            doc.UpdateFields();

            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".doc");
            doc.Save(saved);
            Document reopened = new Document(saved);
            Assert.Equal("Base", reopened.CustomDocumentProperties["_ScenarioName"].Value);
            Assert.Null(reopened.CustomDocumentProperties["_Other"]);
            Assert.Contains("Project: \u0013 DOCPROPERTY _ProjectName \u0014Apollo\u0015", reopened.FirstSection.Body.GetText());
        }

        [Fact]
        public void FindFieldRun_FindsTheRunNamedAfterAFieldStart()
        {
            Document doc = OpenTemplate();

            // The lookup uses the run text that follows the field code, not the MERGEFIELD code
            // itself.
            Run run = AsposeWordsUtil.Instance.FindFieldRun(doc, "Customer");

            Assert.NotNull(run);
            // Runs[1] of the last paragraph is the "Customer" run after the " MERGEFIELD " code
            // run.
            Assert.Same(doc.FirstSection.Body.LastParagraph.Runs[1], run);
            // Names must match whole: the prefix "Custom" finds nothing.
            Assert.Null(AsposeWordsUtil.Instance.FindFieldRun(doc, "Custom"));
        }

        [Fact]
        public void PrintPreview_PageRangeCoversEveryPageOfTheDocument()
        {
            var body = new System.Text.StringBuilder("<html><body>");
            // One hundred twenty short paragraphs run onto 3 pages, and the page-count assert
            // below depends on that.
            for (int i = 0; i < 120; i++) body.Append("<p>line ").Append(i).Append("</p>");
            Document doc = OpenTemplate(body.Append("</body></html>").ToString());

            using (var dialog = new PrintPreviewDialogEx())
            {
                dialog.Document = new AsposeWordsPrintDocument(doc);
                // Passing the page count makes the printer settings span page 1 through
                // doc.PageCount.
                dialog.SetDefaultPrinterSettings(doc.PageCount);

                Assert.Equal(3, doc.PageCount);
                Assert.Equal(1, dialog.Document.PrinterSettings.FromPage);
                Assert.Equal(3, dialog.Document.PrinterSettings.ToPage);
                Assert.Equal(3, dialog.Document.PrinterSettings.MaximumPage);
            }
        }
    }
}
