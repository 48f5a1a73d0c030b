/*
 * Checks the slide helpers that fill exported decks. Each test writes the XHTML deck text to a
 * fresh temporary .ppt path and opens it as a Presentation. It then calls one AsposeSlidesUtil
 * operation and asserts on the resulting shapes, paragraphs, table cells or picture frame. The
 * variable and bitmap tests also write the deck to a second temporary file and reopen it, so the
 * asserted state must survive a save and not only live on the open object. Slide positions are
 * one-based: the title, bullet, table and chart slides are positions 1 to 4, and the master is
 * reached through MainMaster.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Slides;
using com.galdalor.pelnevan.synergy.plugin.util.aspose;
using com.galdalor.pelnevan.synergy.plugin.util.dundas;
using Dundas.Charting.WinControl;
using Xunit;

namespace GaldaLor.Synergy.Tests.Util
{
    public class AsposeSlidesUtilTests
    {
        // A deck as the exporters open it: a master with a footer variable, a title slide, a bullet
        // slide, a table slide and a chart slide with a picture frame.
        private const string Deck =
            "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body>" +
            "<div class=\"slide master\"><div class=\"shape\" data-alt=\"Footer\"><p><span>Prepared for &lt;_Customer&gt;</span></p></div></div>" +
            "<div class=\"slide\"><div class=\"shape\" data-alt=\"Title\"><p><span>&lt;_Project&gt; for &lt;_Customer&gt;</span></p></div></div>" +
            "<div class=\"slide\"><div class=\"shape\" data-alt=\"Body\"><p><span>Intro</span></p><p><span data-bold=\"true\">&lt;_Software&gt;</span></p></div></div>" +
            "<div class=\"slide\"><div class=\"shape\" data-kind=\"Table\" data-alt=\"Grid\"><table>" +
            "<tr><td><p><span>Name</span></p></td><td><p><span>Watts</span></p></td></tr>" +
            "<tr><td><p><span>&lt;_Rows&gt;</span></p></td><td><p><span>-</span></p></td></tr></table></div></div>" +
            "<div class=\"slide\"><div class=\"shape\" data-kind=\"PictureFrame\" data-alt=\"Chart\" data-width=\"2860\" data-height=\"1716\"></div></div>" +
            "</body></html>";

        /// <summary>
        /// Each call gets its own random temporary file, so no two tests open or overwrite the same
        /// deck.
        /// </summary>
        private static Presentation OpenDeck()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ppt");
            File.WriteAllText(path, Deck);
            return new Presentation(path);
        }

        [Fact]
        public void SetPresentationVariables_ReplacesKeysOnTheMasterAndEverySlide_AndTheWrittenDeckKeepsThem()
        {
            Presentation ppt = OpenDeck();
            AsposeSlidesUtil util = AsposeSlidesUtil.Instance;

            // Keys include their angle brackets and are matched against the literal text
            // "<_Project>", which the markup writes as &lt;_Project&gt;. One title holding two
            // keys gets both replaced.
            util.SetPresentationVariables(ppt, new Dictionary<string, string> { { "<_Project>", "Apollo" }, { "<_Customer>", "ACME" } });
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ppt");
            // Writing and reopening shows the replacement is stored in the saved deck, not only
            // held on the open Presentation.
            ppt.Write(path);
            Presentation reopened = new Presentation(path);

            // The footer lives only on the master, so this shows the master is covered as well as
            // the slides.
            Assert.Equal("Prepared for ACME", reopened.MainMaster.Shapes[0].TextFrame.Text);
            // FindSlide matches the replaced title text, so it succeeds only after the variables
            // took effect. Assert.Same checks that it returns the reopened deck's own slide
            // object.
            Assert.Same(reopened.GetSlideByPosition(1), util.FindSlide(reopened, "Apollo for ACME"));
            // A shape name that matches nothing yields null rather than an exception, so callers
            // must check the result.
            Assert.Null(util.FindShape(reopened.GetSlideByPosition(1), "Missing"));
        }

        [Fact]
        public void SetSlideBullets_OneParagraphPerBulletWithTabDepth_PlaceholderRemoved()
        {
            Presentation ppt = OpenDeck();
            Slide slide = ppt.GetSlideByPosition(2);

            // The second bullet's two leading tabs set its depth, and its stored text has no tabs.
            bool done = AsposeSlidesUtil.Instance.SetSlideBullets(slide, "<_Software>", new List<string> { "ONTAP", "\t\tSnapMirror" });

            Paragraphs paragraphs = slide.Shapes[0].TextFrame.Paragraphs;
            Assert.True(done);
            // The bullets take the placeholder paragraph's place: "Intro" stays first and the
            // placeholder text is gone.
            Assert.Equal(new[] { "Intro", "ONTAP", "SnapMirror" }, paragraphs.Cast<Paragraph>().Select(p => p.Text).ToArray());
            // paragraphs[2] is the SnapMirror bullet (0 is Intro, 1 is ONTAP), and its depth of 2
            // comes from its two tabs.
            Assert.Equal(2, paragraphs[2].Depth);
            // Once the placeholder is consumed, a second call finds no key and returns false, so
            // the bool tells callers whether the key was present.
            Assert.False(AsposeSlidesUtil.Instance.SetSlideBullets(slide, "<_Software>", new List<string> { "x" }));
        }

        [Fact]
        public void SetSlideTableContents_FillsFromThePlaceholderRowAndAddsRows()
        {
            Presentation ppt = OpenDeck();
            Slide slide = ppt.GetSlideByPosition(3);

            // The placeholder sits in row 1 of a two-row table, so data starts there. The first
            // array fills row 1 and the second array gets a new row 2.
            bool done = AsposeSlidesUtil.Instance.SetSlideTableContents(slide, "<_Rows>",
                new List<string[]> { new[] { "FAS8200", "700", "ignored" }, new[] { "DS224C" } });

            var table = (Table)AsposeSlidesUtil.Instance.FindShape(slide, "Grid");
            Assert.True(done);
            // A header row plus two data rows gives 3. The third value "ignored" adds no column,
            // because the table has only two.
            Assert.Equal(3, table.RowsNumber);
            Assert.Equal("FAS8200", table.GetCell(0, 1).TextFrame.Text);
            // GetCell takes the column first, then the row, so (1, 1) is the Watts cell of the
            // first data row.
            Assert.Equal("700", table.GetCell(1, 1).TextFrame.Text);
            Assert.Equal("DS224C", table.GetCell(0, 2).TextFrame.Text);
            // The row created for the one-value array has an empty second cell.
            Assert.Equal(string.Empty, table.GetCell(1, 2).TextFrame.Text);
        }

        [Fact]
        public void SetSlideTableContents_RowsAfterThePlaceholderMoveBelowTheData()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ppt");
            // Here the placeholder is in row 0 and a "Total" row follows it. The shape has no
            // data-alt, so it is reached by index below.
            File.WriteAllText(path, "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body><div class=\"slide\"><div class=\"shape\" data-kind=\"Table\"><table>" +
                "<tr><td><p><span>&lt;_Rows&gt;</span></p></td></tr><tr><td><p><span>Total</span></p></td></tr></table></div></div></body></html>");
            Slide slide = new Presentation(path).GetSlideByPosition(1);

            AsposeSlidesUtil.Instance.SetSlideTableContents(slide, "<_Rows>", new List<string[]> { new[] { "A" }, new[] { "B" } });

            var table = (Table)slide.Shapes[0];
            // The two data rows fill the placeholder row and one inserted row, which pushes
            // "Total" from row 1 down to row 2 instead of overwriting it.
            Assert.Equal(new[] { "A", "B", "Total" }, Enumerable.Range(0, table.RowsNumber).Select(r => table.GetCell(0, r).TextFrame.Text).ToArray());
        }

        [Fact]
        public void SetSlideBitmap_PutsThePictureIntoTheSlidesFrame_AndTheWrittenDeckCarriesIt()
        {
            // (SetSlideChart sizes the picture by the screen resolution, which Mono's GDI+ reports as 0.)
            Presentation ppt = OpenDeck();
            // Slide 4 holds the deck's only picture frame.
            Slide slide = ppt.GetSlideByPosition(4);
            var chart = new Chart();
            var series = new Series("Watts") { Type = SeriesChartType.Pie };
            series.Points.AddXY("Controllers", 700);
            series.Points.AddXY("Shelves", 300);
            chart.Series.Add(series);

            // The bitmap is rendered at a fixed 120 by 80 pixels, so no screen-resolution scaling
            // is involved.
            AsposeSlidesUtil.Instance.SetSlideBitmap(ppt, slide, DundasChartUtil.Instance.RenderChartBitmap(chart, 120, 80));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ppt");
            ppt.Write(path);

            // The frame's PictureId is 1 both on the open deck and after writing and reopening, so
            // the image link survives Write.
            Assert.Equal(1, AsposeSlidesUtil.Instance.FindSlidePictureFrame(slide).PictureId);
            Assert.Equal(1, AsposeSlidesUtil.Instance.FindSlidePictureFrame(new Presentation(path).GetSlideByPosition(4)).PictureId);
        }
    }
}
