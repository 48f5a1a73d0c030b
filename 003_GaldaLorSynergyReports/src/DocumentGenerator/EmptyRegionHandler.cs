using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Reporting;

namespace GaldaLor.Synergy.Reports.DocumentGenerator
{
    /// <summary>
    /// Class to handle Merging regions.
    /// </summary>
    public class EmptyRegionHandler : IFieldMergingCallback
    {
        /// <summary>
        /// Handles the FieldMerging event of the Document control.
        /// </summary>
        /// <param name="args">The args.</param>        
        public void FieldMerging(FieldMergingArgs args)
        {
            // Assumes the merge field lies inside a table; if it does not, GetAncestor returns
            // null and table.ParentNode throws.
            Table table = (Table)args.Field.Start.GetAncestor(NodeType.Table);
            // A table that is already detached is left alone, so a second field in a table that
            // has been removed does nothing.
            if (table.ParentNode != null)
            {
                // The heading directly before the table is removed together with it, so no heading
                // is left orphaned.
                if (table.PreviousSibling != null && table.PreviousSibling.NodeType == NodeType.Paragraph)
                {
                    Paragraph para = (Paragraph)table.PreviousSibling;
                    if (IsHeadingParagraph(para))
                    {
                        para.Remove();
                    }
                }

                // The heading is handled first, because once the table is removed its
                // PreviousSibling can no longer be read.
                table.Remove();
            }
        }

        /// <summary>
        /// Counts Heading1 to Heading9, plus any paragraph with a user-defined style, as a heading.
        /// </summary>
        private bool IsHeadingParagraph(Paragraph para)
        {
            return (para.ParagraphFormat.StyleIdentifier >= StyleIdentifier.Heading1 &&
            para.ParagraphFormat.StyleIdentifier <= StyleIdentifier.Heading9) ||
            para.ParagraphFormat.StyleIdentifier == StyleIdentifier.User;
        }

        /// <summary>
        /// Handles the ImageFieldMerging event of the Document control.
        /// </summary>
        /// <param name="args">The args.</param>
        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
        }
    }
}
