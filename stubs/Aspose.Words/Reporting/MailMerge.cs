// Stand-in for Aspose.Words.Reporting (Aspose.Words for .NET): mail merge with regions. A region
// runs from the merge field TableStart:Name to TableEnd:Name; its rows of a table (or its
// paragraphs) are repeated for each row of the data table of that name, and the merge fields in
// them take the row's values. Image:Name fields take a picture from the merging callback.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words.Fields;

namespace Aspose.Words.Reporting
{
    [Flags]
    public enum MailMergeCleanupOptions { None = 0, RemoveUnusedRegions = 2 }

    public interface IFieldMergingCallback
    {
        void FieldMerging(FieldMergingArgs args);
        void ImageFieldMerging(ImageFieldMergingArgs args);
    }

    public abstract class FieldMergingArgsBase
    {
        internal FieldMergingArgsBase(Field field, string fieldName)
        {
            Field = field;
            FieldName = fieldName;
        }

        public Field Field { get; private set; }
        public string FieldName { get; private set; }
    }

    public class FieldMergingArgs : FieldMergingArgsBase
    {
        internal FieldMergingArgs(Field field, string fieldName) : base(field, fieldName) { }
    }

    public class ImageFieldMergingArgs : FieldMergingArgsBase
    {
        internal ImageFieldMergingArgs(Field field, string fieldName) : base(field, fieldName) { }

        public Image Image { get; set; }
    }

    public class MailMerge
    {
        private const string TableStart = "TableStart:", TableEnd = "TableEnd:", ImagePrefix = "Image:";
        private readonly Document document;

        internal MailMerge(Document document)
        {
            this.document = document;
        }

        public MailMergeCleanupOptions CleanupOptions { get; set; }
        public IFieldMergingCallback FieldMergingCallback { get; set; }

        /// <summary>The names of the merge fields in document order, regions' TableStart:/TableEnd: included.</summary>
        public string[] GetFieldNames()
        {
            return Field.MergeFields(document).Select(f => f.Name).ToArray();
        }

        public void ExecuteWithRegions(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables) Merge(table);
            RemoveUnusedRegions();
        }

        public void ExecuteWithRegions(DataTable dataTable)
        {
            Merge(dataTable);
            RemoveUnusedRegions();
        }

        private void RemoveUnusedRegions()
        {
            if ((CleanupOptions & MailMergeCleanupOptions.RemoveUnusedRegions) == 0) return;
            Field start;
            while ((start = Field.MergeFields(document).FirstOrDefault(f => f.Name.StartsWith(TableStart, StringComparison.OrdinalIgnoreCase))) != null)
            {
                List<Node> region = Region(start, start.Name.Substring(TableStart.Length));
                if (region == null) { start.ReplaceWith(new Run(document, string.Empty)); continue; }
                RemoveRegion(region);
            }
        }

        private void Merge(DataTable table)
        {
            var done = new HashSet<Node>();
            Field start;
            while ((start = Field.MergeFields(document).FirstOrDefault(f => !done.Contains(f.Start)
                && string.Equals(f.Name, TableStart + table.TableName, StringComparison.OrdinalIgnoreCase))) != null)
            {
                done.Add(start.Start);
                List<Node> region = Region(start, table.TableName);
                if (region == null) continue;
                if (table.Rows.Count == 0 && (CleanupOptions & MailMergeCleanupOptions.RemoveUnusedRegions) == 0) continue;
                Node first = region[0];
                foreach (DataRow row in table.Rows)
                {
                    var copies = region.Select(n => n.CloneNode(true, document)).ToList();
                    foreach (Node copy in copies) first.ParentNode.InsertBefore(copy, first);
                    foreach (Node copy in copies) MergeRow(copy, row);
                }
                RemoveRegion(region);
            }
        }

        /// <summary>Removes the region's nodes, and its table when no row is left in it.</summary>
        private static void RemoveRegion(List<Node> region)
        {
            CompositeNode parent = region[0].ParentNode;
            foreach (Node node in region) node.Remove();
            if (parent != null && parent.NodeType == NodeType.Table && !parent.HasChildNodes) parent.Remove();
        }

        /// <summary>
        /// The nodes a region repeats: the rows from its start to its end when both lie in one table,
        /// else the siblings from the start's paragraph to the end's; null when it has no end.
        /// </summary>
        private List<Node> Region(Field start, string name)
        {
            Field end = Field.MergeFields(document).FirstOrDefault(f => string.Equals(f.Name, TableEnd + name, StringComparison.OrdinalIgnoreCase));
            if (end == null) return null;
            foreach (NodeType type in new[] { NodeType.Row, NodeType.Paragraph })
            {
                Node a = start.Start.GetAncestor(type), b = end.Start.GetAncestor(type);
                while (a != null && b != null && a.ParentNode != b.ParentNode)
                {
                    if (Depth(a) > Depth(b)) a = a.ParentNode; else b = b.ParentNode;
                }
                if (a == null || b == null) continue;
                var nodes = new List<Node>();
                for (Node n = a; n != null; n = n.NextSibling)
                {
                    nodes.Add(n);
                    if (n == b) return nodes;
                }
            }
            return null;
        }

        private static int Depth(Node node)
        {
            int depth = 0;
            for (; node.ParentNode != null; node = node.ParentNode) depth++;
            return depth;
        }

        private void MergeRow(Node node, DataRow row)
        {
            var composite = node as CompositeNode;
            if (composite == null) return;
            foreach (Field field in Field.MergeFields(composite))
            {
                if (!field.Start.IsInDocument) continue;
                string name = field.Name;
                if (name.StartsWith(TableStart, StringComparison.OrdinalIgnoreCase) || name.StartsWith(TableEnd, StringComparison.OrdinalIgnoreCase))
                {
                    field.ReplaceWith(new Run(document, string.Empty));
                    continue;
                }
                bool image = name.StartsWith(ImagePrefix, StringComparison.OrdinalIgnoreCase);
                string column = image ? name.Substring(ImagePrefix.Length) : name;
                if (!image && !row.Table.Columns.Contains(column)) continue;

                if (image)
                {
                    // Aspose.Words' ImageFieldMergingArgs also carries the row's FieldValue and
                    // lets the callback return ImageFileName or ImageStream. This stub hands over
                    // only the field and its name, so the callback has to find the picture by that
                    // name, and it reads back only Image.
                    var args = new ImageFieldMergingArgs(field, column);
                    if (FieldMergingCallback != null) FieldMergingCallback.ImageFieldMerging(args);
                    if (!field.Start.IsInDocument || args.Image == null) continue;
                    var png = new MemoryStream();
                    args.Image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    field.ReplaceWith(new ImageNode(document, png.ToArray()));
                }
                else
                {
                    // The stub's FieldMergingArgs has neither FieldValue nor Text, so the callback
                    // cannot see or change the merged value as it can in Aspose.Words. The row's
                    // value is written below unless the callback has taken the field out of the
                    // document.
                    if (FieldMergingCallback != null) FieldMergingCallback.FieldMerging(new FieldMergingArgs(field, column));
                    if (!field.Start.IsInDocument) continue;
                    Run format = field.Start.NextSibling as Run;
                    var run = format == null ? new Run(document, string.Empty) : (Run)format.CloneNode(false, document);
                    run.Text = Convert.ToString(row[column]);
                    field.ReplaceWith(run);
                }
            }
        }
    }
}
