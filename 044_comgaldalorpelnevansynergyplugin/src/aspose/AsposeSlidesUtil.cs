/*
 * Fills a slide-deck template from code: it replaces variable keys in text, expands bullet and
 * table placeholders, and swaps picture frames for rendered charts or bitmaps. The variable
 * methods form a chain: presentation, then master and slides, shapes, text frames, paragraphs and
 * portions, each checking for null before handing down to the next level, so only portion text is
 * changed. Bullet and table filling stop at the first placeholder found and report success as a
 * bool. Picture filling always targets a slide's first PictureFrame: it sizes a chart to that
 * frame in pixels, renders it through DundasChartUtil and adds the image to the presentation's
 * picture collection. The single shared instance holds no state.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Aspose.Slides;
using com.galdalor.pelnevan.synergy.plugin.util.dundas;
using Dundas.Charting.WinControl;
using Point=System.Drawing.Point;
using Shape=Aspose.Slides.Shape;

#endregion

namespace com.galdalor.pelnevan.synergy.plugin.util.aspose
{
    public class AsposeSlidesUtil
    {
        /// <summary>
        /// Text that lacks this prefix is skipped at both the text-frame and the portion level,
        /// even if it holds a dictionary key.
        /// </summary>
        public const string VarPrefix = "<_";

        private static AsposeSlidesUtil asuInstance = null;
        private static readonly object objLock = new object();

        /// <summary>
        /// Creates the single instance lazily; the lock is taken on every access so two threads
        /// cannot both create one.
        /// </summary>
        public static AsposeSlidesUtil Instance
        {
            get
            {
                lock (objLock)
                {
                    if (asuInstance == null)
                    {
                        asuInstance = new AsposeSlidesUtil();
                    }
                    return asuInstance;
                }
            }
        }

        #region Constructors (1) 

        private AsposeSlidesUtil()
        {
        }

        #endregion Constructors 

        #region Methods (19) 

        // Public Methods (19) 

        public void SetPresentationVariables(Presentation ppt, Dictionary<string, string> dictVariables)
        {
            // The main master is filled before the slides, so text placed on the master gets its
            // values as well.
            if ((ppt != null) && (dictVariables != null))
            {
                SetSlideVariables(ppt.MainMaster, dictVariables);
                if (ppt.Slides != null)
                {
                    foreach (Slide slide in ppt.Slides)
                    {
                        SetSlideVariables(slide, dictVariables);
                    }
                }
            }
        }

        public void SetSlideVariables(Slide slide, Dictionary<string, string> dictVariables)
        {
            if ((slide != null) && (dictVariables != null) && (slide.Shapes != null))
            {
                foreach (Shape shape in slide.Shapes)
                {
                    SetShapeVariables(shape, dictVariables);
                }
            }
        }

        public void SetShapeVariables(Shape shape, Dictionary<string, string> dictVariables)
        {
            if ((shape != null) && (dictVariables != null))
            {
                SetTextFrameVariables(shape.TextFrame, dictVariables);
            }
        }

        public void SetTextFrameVariables(TextFrame frame, Dictionary<string, string> dictVariables)
        {
            // Checks the frame's whole text for the prefix first, so frames with no variables are
            // never walked paragraph by paragraph.
            if ((frame != null) && (dictVariables != null) && (frame.Text != null) && (frame.Text.IndexOf(VarPrefix) >= 0) && (frame.Paragraphs != null))
            {
                foreach (Paragraph paragraph in frame.Paragraphs)
                {
                    SetParagraphVariables(paragraph, dictVariables);
                }
            }
        }

        public void SetParagraphVariables(Paragraph para, Dictionary<string, string> dictVariables)
        {
            if ((para != null) && (dictVariables != null) && (para.Portions != null))
            {
                foreach (Portion portion in para.Portions)
                {
                    SetPortionVariables(portion, dictVariables);
                }
            }
        }

        public void SetPortionVariables(Portion portion, Dictionary<string, string> dictVariables)
        {
            // Replacement works on one portion at a time, so a key whose characters are split
            // across two portions with different formatting is not matched.
            if ((portion != null) && (dictVariables != null) && (portion.Text != null) && (portion.Text.Length > 0) && (portion.Text.IndexOf(VarPrefix) >= 0))
            {
                string strText = portion.Text;
                int intPos;
                string strText1, strText2;
                // Keys are applied in dictionary order, and each one replaces every occurrence
                // before the next key runs; a value inserted by an earlier key can therefore be
                // matched by a later key.
                foreach (KeyValuePair<string, string> pair in dictVariables)
                {
                    // After each replacement the search starts again from the beginning of the new
                    // text: for example "<_A> and <_A>" with key "<_A>" and value "x" becomes "x
                    // and <_A>" and then "x and x".
                    for (intPos = strText.IndexOf(pair.Key); intPos >= 0; intPos = strText.IndexOf(pair.Key))
                    {
                        strText1 = strText.Substring(0, intPos);
                        strText2 = strText.Substring(intPos + pair.Key.Length);
                        strText = $"{strText1}{pair.Value}{strText2}";
                    }
                }
                // The portion is written back once, after all keys have been applied, so its
                // formatting is kept.
                portion.Text = strText;
            }
        }

        /// <summary>
        /// Returns the first slide where some shape's text contains the search text; the main
        /// master is not searched, and null means no match.
        /// </summary>
        public Slide FindSlide(Presentation ppt, string strSearchText)
        {
            if ((ppt != null) && (ppt.Slides != null))
            {
                foreach (Slide slide in ppt.Slides)
                {
                    if (slide.Shapes != null)
                    {
                        foreach (Shape shape in slide.Shapes)
                        {
                            if ((shape.TextFrame != null) && (shape.TextFrame.Text != null) && (shape.TextFrame.Text.IndexOf(strSearchText) >= 0))
                            {
                                return slide;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first PictureFrame in shape order, or null; SetSlideChart and SetSlideBitmap
        /// both rely on this same choice.
        /// </summary>
        public PictureFrame FindSlidePictureFrame(Slide slide)
        {
            PictureFrame frame = null;

            if ((slide != null) && (slide.Shapes != null))
            {
                foreach (Shape shape in slide.Shapes)
                {
                    if (shape is PictureFrame)
                    {
                        frame = (PictureFrame) shape;
                        break;
                    }
                }
            }

            return frame;
        }


        /// <summary>
        /// Serialize the specified shape into a MemoryStream
        /// </summary>
        public MemoryStream SerializeShape(Shape toAdd)
        {
            MemoryStream memstream = new MemoryStream();
            // The stream is rewound after writing so the caller can read it from the start; the
            // caller owns the stream.
            toAdd.Serialize(memstream);
            memstream.Position = 0;
            return memstream;
        }

        /// <summary>
        /// Find a shape in a slide based on the alteranate text field
        /// </summary>
        public Shape FindShape(Slide slide, string alttext)
        {
            // Compares the alternative text exactly and case-sensitively, and returns the first
            // match or null.
            int count = slide.Shapes.Count;

            for (int i = 0; i < count; i++)
            {
                if (slide.Shapes[i].AlternativeText.CompareTo(alttext) == 0)
                {
                    return slide.Shapes[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Calculates a shapes width/height.
        /// </summary>
        /// <param name="obj">the existing shape/chart</param>
        /// <param name="value">the resizing factor</param>
        public Shape Resize(Shape obj, double value)
        {
            // The int casts truncate: a height of 101 scaled by 0.5 becomes 50, not 51.
            obj.Height = (int) (obj.Height*value);
            obj.Width = (int) (obj.Width*value);
            return obj;
        }

        public Size GetShapeSizeInPixels(Shape shape)
        {
            Size sizeRet = new Size(0, 0);
            if (shape != null)
            {
                // A throwaway bitmap is created only to read the screen resolution, and it is
                // disposed straight away.
                Bitmap bmp = new Bitmap(10, 10);
                // Divides the shape size by 572 and scales it by the resolution: a width of 5720
                // at 96 dpi gives 5720/572*96 = 960 pixels.
                sizeRet.Width = (int) Math.Round(shape.Width/572d*bmp.HorizontalResolution);
                sizeRet.Height = (int) Math.Round(shape.Height/572d*bmp.VerticalResolution);
                bmp.Dispose();
            }
            return sizeRet;
        }

        public void SetSlideChart(Presentation ppt, Slide slide, Chart chart)
        {
            PictureFrame frame = FindSlidePictureFrame(slide);

            if (frame != null)
            {
                // Renders the chart at the frame's pixel size so the image fills the frame without
                // rescaling.
                Size sizeFrame = GetShapeSizeInPixels(frame);

                Bitmap bmpChart = DundasChartUtil.Instance.RenderChartBitmap(chart, sizeFrame.Width, sizeFrame.Height);

                SetSlideBitmap(ppt, slide, bmpChart);
            }
        }

        public void SetSlideBitmap(Presentation ppt, Slide slide, Bitmap bmp)
        {
            PictureFrame frame = FindSlidePictureFrame(slide);

            if (frame != null)
            {
                // Adds the bitmap as a new picture in the presentation and points the frame at its
                // id; the frame's earlier picture stays in the collection.
                int picId = ppt.Pictures.Add(new Picture(ppt, bmp));
                frame.PictureId = picId;
            }
        }

        public bool SetSlideBullets(Slide slide, string strPlaceholder, List<string> lstBullets)
        {
            if ((slide != null) && (slide.Shapes != null))
            {
                foreach (Shape shape in slide.Shapes)
                {
                    if (SetTextFrameBullets(shape.TextFrame, strPlaceholder, lstBullets))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The placeholder must be the whole text of one portion; the first match is replaced by
        /// one paragraph per bullet, and true is returned.
        /// </summary>
        public bool SetTextFrameBullets(TextFrame frame, string strPlaceholder, List<string> lstBullets)
        {
            if ((frame != null) && (frame.Paragraphs != null))
            {
                for (int intIndex = 0; intIndex < frame.Paragraphs.Count; intIndex++)
                {
                    Paragraph paragraph = frame.Paragraphs[intIndex];
                    if (paragraph.Portions != null)
                    {
                        foreach (Portion portion in paragraph.Portions)
                        {
                            if (portion.Text.CompareTo(strPlaceholder) == 0)
                            {
                                foreach (string strBullet in lstBullets)
                                {
                                    short intDepth = 0;
                                    // Leading tabs set the bullet's indent level: "\t\tItem" gives
                                    // depth 2 and the text "Item".
                                    while ((intDepth < strBullet.Length) && (strBullet[intDepth] == '\t'))
                                    {
                                        intDepth++;
                                    }

                                    string strText = intDepth > 0 ? strBullet.Substring(intDepth) : strBullet;

                                    // Each new paragraph is copied from the placeholder paragraph,
                                    // so it keeps that paragraph's formatting, then gets a single
                                    // plain portion.
                                    Paragraph paragraphNew = new Paragraph(paragraph);
                                    paragraphNew.Depth = intDepth;                                  
                                    paragraphNew.Portions.Clear();
                                    // New paragraphs are appended at the end of the frame, not at
                                    // the placeholder's position, so bullets end up after any
                                    // paragraphs that follow the placeholder.
                                    frame.Paragraphs.Add(paragraphNew);

                                    Portion portionNew = new Portion(strText);
                                    paragraphNew.Portions.Add(portionNew);
                                }

                                // The placeholder paragraph is removed after the bullets are
                                // added; with an empty list it is simply removed and true is still
                                // returned.
                                frame.Paragraphs.RemoveAt(intIndex);

                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool SetSlideTableContents(Slide slide, string strPlaceholder, List<string[]> lstRows)
        {
            if ((slide != null) && (slide.Shapes != null))
            {
                foreach (Shape shape in slide.Shapes)
                {
                    if ((shape is Table) && SetTableContents((Table)shape, strPlaceholder, lstRows))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Looks for the placeholder as a substring in the first column only, and fills the data
        /// from that row downwards. For example, with a header row, the placeholder at row 1, a
        /// totals row at row 2 and three data rows, the result is the header, three data rows and
        /// then the totals. Returns false when no row holds the placeholder; an empty list returns
        /// true and leaves the table unchanged.
        /// </summary>
        public bool SetTableContents(Table table, string strPlaceholder, List<string[]> lstRows)
        {
            if (table != null)
            {
                int intRowStart = -1;

                for (int i = 0; i < table.RowsNumber; i++)
                {
                    Cell cell = table.GetCell(0, i);
                    if ((cell != null) && (cell.TextFrame != null) && (cell.TextFrame.Text.IndexOf(strPlaceholder) >= 0))
                    {
                        intRowStart = i;
                        break;
                    }
                }

                if (intRowStart >= 0)
                {
                    for (int intRow = 0; intRow < lstRows.Count; intRow++)
                    {
                        string[] arQueryRow = lstRows[intRow];
                        // Surplus values in a row are dropped, and columns beyond the data keep
                        // their existing text.
                        int intColMax = Math.Min(table.ColumnsNumber, arQueryRow.Length);

                        // The placeholder row receives the first data row; each further row adds a
                        // table row and fills it, so data starts at intRowStart. The row is added at the
                        // end, so the rows below the one to fill (such as a totals row) move down one
                        // and the row to fill is emptied.
                        if (intRow > 0)
                        {
                            table.AddRow();

                            // Only the cell text is moved down, not the formatting, and the target
                            // row itself is emptied because nothing is copied into it.
                            for (int intMove = table.RowsNumber - 1; intMove >= intRow + intRowStart; intMove--)
                            {
                                for (int intCol = 0; intCol < table.ColumnsNumber; intCol++)
                                {
                                    Cell cellTo = table.GetCell(intCol, intMove);
                                    Cell cellFrom = (intMove > intRow + intRowStart) ? table.GetCell(intCol, intMove - 1) : null;
                                    if ((cellTo != null) && (cellTo.TextFrame != null))
                                    {
                                        cellTo.TextFrame.Text = ((cellFrom != null) && (cellFrom.TextFrame != null)) ? cellFrom.TextFrame.Text : string.Empty;
                                    }
                                }
                            }
                        }

                        for (int intCol = 0; intCol < intColMax; intCol++)
                        {
                            Cell cell = table.GetCell(intCol, intRow + intRowStart);
                            if (cell != null)
                            {
                                SetTableCellText(cell, arQueryRow[intCol]);
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        public void SetTableCellText(Cell cell, string strValue)
        {
            // Only the first portion of the first paragraph is written, so that portion's
            // formatting is kept; cells without one are left unchanged.
            if ((cell != null) && (cell.TextFrame != null) && (cell.TextFrame.Paragraphs != null) && (cell.TextFrame.Paragraphs.Count  > 0) && (cell.TextFrame.Paragraphs[0].Portions != null) && (cell.TextFrame.Paragraphs[ 0].Portions.Count > 0))
            {
                cell.TextFrame.Paragraphs[0].Portions[0].Text = strValue;
            }
        }

        #endregion Methods 
    }
}
