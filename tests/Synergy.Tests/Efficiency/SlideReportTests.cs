/*
 * Exercises the slide report in three ways: exporting an engine's results through a slide template
 * to a presentation and a PDF, replacing a table's placeholder row with data rows, and
 * substituting tags in text. A tag is a name starting with an underscore, inside angle brackets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific;
using Aspose.Slides;
using GaldaLor.Synergy.EfficiencyPlugin.Reporting;
using Xunit;

namespace GaldaLor.Synergy.Tests.Efficiency
{
    public class SlideReportTests
    {
        [Fact]
        public void ReportFillsTheTemplatesTagsFromTheEngine()
        {
            var engine = EfficiencyEngineTests.EngineWithTwoWorkloads();
            var exporter = new EngineSlideExporter(engine, "StorEffTemplate.ppt", null);
            string path = Path.Combine(Path.GetTempPath(), "storeff-report-test.ppt");

            exporter.ExportToPowerPoint(path);
            exporter.ExportToPDF(path + ".pdf");

            // The saved file is read back as text to look for the expected headings and names.
            string text = File.ReadAllText(path);
            Assert.Contains("Storage Efficiency Proposer Report", text);
            Assert.Contains("GaldaLor Hardware (EOY3)", text);
            Assert.Contains("database", text);
            Assert.Contains("file sharing", text);
            Assert.Contains("Storage systems", text);
            // No escaped tag opening may remain, which means every tag in the template was
            // replaced.
            Assert.DoesNotContain("&lt;_", text);
            Assert.True(new FileInfo(path + ".pdf").Length > 0);
        }

        [Fact]
        public void TableRowsAfterThePlaceholderMoveBelowTheData()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ppt");
            // A one-slide file whose table has a placeholder row followed by a Total row.
            File.WriteAllText(path, "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body><div class=\"slide\"><div class=\"shape\" data-kind=\"Table\"><table>" +
                "<tr><td><p><span>&lt;_Rows&gt;</span></p></td></tr><tr><td><p><span>Total</span></p></td></tr></table></div></div></body></html>");
            Slide slide = new Presentation(path).GetSlideByPosition(1);

            // The placeholder row gives way to one row per array, and the rows that followed it
            // move down below them.
            slide.SetTableContents("<_Rows>", new List<string[]> { new[] { "A" }, new[] { "B" } });

            var table = (Table)slide.Shapes[0];
            Assert.Equal(new[] { "A", "B", "Total" }, Enumerable.Range(0, table.RowsNumber).Select(r => table.GetCell(0, r).TextFrame.Text).ToArray());
        }

        [Fact]
        public void AValueHoldingItsOwnTagIsPutInOnce()
        {
            var substitutions = new SlideSubstitutions("<_PoolName>", "Pool <_PoolName> copy");
            string result = null;

            // Runs on a task with a ten-second limit, so that a substitution which kept expanding
            // the tag inside its own value fails the test instead of hanging it.
            var substituting = Task.Run(() => result = substitutions.PerformSubstitutions("Used by <_PoolName> and <_PoolName>"));

            Assert.True(substituting.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("Used by Pool <_PoolName> copy and Pool <_PoolName> copy", result);
        }
    }
}
