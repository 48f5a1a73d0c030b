// Stand-in for Aspose.Words.Tables (Aspose.Words for .NET): tables, rows and cells, with
// horizontal merging marked on the cells as Word does.
using System.Linq;

namespace Aspose.Words.Tables
{
    public enum CellMerge { None, First, Previous }

    public class CellFormat
    {
        public CellMerge HorizontalMerge { get; set; }
    }

    public class Table : CompositeNode
    {
        /// <summary>
        /// This constructor is internal, so only the stub's own code can create tables.
        /// Aspose.Words has public Table(DocumentBase) constructors, and public ones for Row and
        /// Cell too.
        /// </summary>
        internal Table(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Table; } }
        public RowCollection Rows { get { return new RowCollection(this); } }
        public Row FirstRow { get { return (Row)Children.FirstOrDefault(n => n is Row); } }
    }

    public class Row : CompositeNode
    {
        internal Row(DocumentBase doc) : base(doc) { }

        public override NodeType NodeType { get { return NodeType.Row; } }
        public CellCollection Cells { get { return new CellCollection(this); } }
        public Cell FirstCell { get { return (Cell)Children.FirstOrDefault(n => n is Cell); } }
        public Cell LastCell { get { return (Cell)Children.LastOrDefault(n => n is Cell); } }
    }

    public class Cell : CompositeNode
    {
        internal Cell(DocumentBase doc) : base(doc)
        {
            CellFormat = new CellFormat();
        }

        public override NodeType NodeType { get { return NodeType.Cell; } }
        public CellFormat CellFormat { get; private set; }
        public ParagraphCollection Paragraphs { get { return new ParagraphCollection(this); } }

        internal override Node CloneNode(bool deep, DocumentBase doc)
        {
            var clone = (Cell)base.CloneNode(deep, doc);
            clone.CellFormat = new CellFormat { HorizontalMerge = CellFormat.HorizontalMerge };
            return clone;
        }
    }

    public class RowCollection : NodeCollection
    {
        internal RowCollection(Table table) : base(table, NodeType.Row, false) { }

        public new Row this[int index] { get { return (Row)base[index]; } }
        public new Row[] ToArray() { return this.Cast<Row>().ToArray(); }
    }

    public class CellCollection : NodeCollection
    {
        internal CellCollection(Row row) : base(row, NodeType.Cell, false) { }

        public new Cell this[int index] { get { return (Cell)base[index]; } }
    }
}
