// Stand-in for the text model of Aspose.Slides (Aspose.Slides for .NET, old PPT API): text
// frames and text-holder placeholders, their paragraphs and the formatted portions of text.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Slides
{
    public enum TextAlignment { Left, Center }

    public enum AnchorText { Top, Middle, Center }

    public class Placeholder
    {
    }

    /// <summary>A title or body placeholder of a slide layout, holding its own paragraphs.</summary>
    public class TextHolder : Placeholder
    {
        internal TextHolder()
        {
            Paragraphs = new Paragraphs();
        }

        public Paragraphs Paragraphs { get; private set; }
    }

    /// <summary>The text frame in the newer API names.</summary>
    public interface ITextFrame
    {
        Paragraphs Paragraphs { get; }
    }

    public class TextFrame : ITextFrame
    {
        private readonly Shape shape;

        internal TextFrame(Shape shape)
        {
            this.shape = shape;
            Paragraphs = new Paragraphs();
            WrapText = true;
        }

        public Paragraphs Paragraphs { get; private set; }
        public AnchorText AnchorText { get; set; }
        public bool WrapText { get; set; }

        /// <summary>When set, the shape's height (and its width when the text does not wrap) follows the text.</summary>
        public bool FitShapeToText { get; set; }

        /// <summary>The paragraphs' text, one line each; setting it keeps the first paragraph and portion formatting.</summary>
        public string Text
        {
            get { return string.Join("\r", Paragraphs.Select(p => p.Text)); }
            set
            {
                Paragraph first = Paragraphs.Count > 0 ? Paragraphs[0] : new Paragraph();
                while (Paragraphs.Count > 0) Paragraphs.RemoveAt(0);
                Portion portion = first.Portions.Count > 0 ? first.Portions[0] : new Portion(string.Empty);
                first.Portions.Clear();
                portion.Text = value ?? string.Empty;
                first.Portions.Add(portion);
                Paragraphs.Add(first);
            }
        }

        private static int LineHeight(Paragraph p)
        {
            // 1.2 lines of the largest font; a point is 8 slide units.
            return (int)(p.Portions.Select(x => (int)x.FontHeight).DefaultIfEmpty(18).Max() * 1.2 * 8);
        }

        internal int FittedHeight()
        {
            return Paragraphs.Sum(p => LineHeight(p)) + 2 * 58;
        }

        internal int FittedWidth()
        {
            return Paragraphs.Select(p => p.Portions.Sum(x => x.Text.Length * x.FontHeight * 4)).DefaultIfEmpty(0).Max() + 2 * 58;
        }
    }

    public class Paragraphs : IEnumerable<Paragraph>
    {
        private readonly List<Paragraph> list = new List<Paragraph>();

        public int Count { get { return list.Count; } }
        public Paragraph this[int index] { get { return list[index]; } }

        public void Add(Paragraph paragraph) { list.Add(paragraph); }
        public void RemoveAt(int index) { list.RemoveAt(index); }

        // Enumerated as objects, as the library's collections are; LINQ sees the typed items.
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator<Paragraph> IEnumerable<Paragraph>.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Paragraph
    {
        internal Paragraph()
        {
            Portions = new Portions();
        }

        /// <summary>Copies the paragraph with its formatting and portions.</summary>
        public Paragraph(Paragraph source) : this()
        {
            Depth = source.Depth;
            Alignment = source.Alignment;
            foreach (Portion portion in source.Portions) Portions.Add(new Portion(portion));
        }

        public short Depth { get; set; }
        public TextAlignment Alignment { get; set; }
        public Portions Portions { get; private set; }
        public string Text { get { return string.Concat(Portions.Select(p => p.Text)); } }
    }

    public class Portions : IEnumerable<Portion>
    {
        private readonly List<Portion> list = new List<Portion>();

        public int Count { get { return list.Count; } }
        public Portion this[int index] { get { return list[index]; } }

        public void Add(Portion portion) { list.Add(portion); }
        public void Clear() { list.Clear(); }

        // Enumerated as objects, as the library's collections are; LINQ sees the typed items.
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator<Portion> IEnumerable<Portion>.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Portion
    {
        public Portion(string text)
        {
            Text = text;
            FontHeight = 18;
            FontColor = Color.Black;
        }

        /// <summary>Copies the portion with its text and formatting.</summary>
        public Portion(Portion source) : this(source.Text)
        {
            FontBold = source.FontBold;
            FontColor = source.FontColor;
            FontHeight = source.FontHeight;
        }

        public string Text { get; set; }
        public bool FontBold { get; set; }
        public Color FontColor { get; set; }
        public short FontHeight { get; set; }
    }
}
