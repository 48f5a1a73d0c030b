// Stand-in for Aspose.Slides.Presentation (Aspose.Slides for .NET, old PPT API): holds the master,
// the slides, the pictures and the document properties; reads and writes them as an XHTML page
// (one box per slide, shapes placed absolutely; see PresentationXml) and saves text PDFs.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Aspose.Slides.Export;

namespace Aspose.Slides
{
    public class Presentation
    {
        internal const int SlideWidth = 5760, SlideHeight = 4320;

        public Presentation()
        {
            Slides = new Slides(this);
            MainMaster = new Slide(this);
            Pictures = new Pictures();
            DocumentProperties = new DocumentProperties();
        }

        /// <summary>Opens a presentation written by Write (or a template in the same form).</summary>
        public Presentation(string fileName) : this()
        {
            PresentationXml.Read(this, fileName);
        }

        public Slides Slides { get; private set; }
        public Slide MainMaster { get; internal set; }
        public Pictures Pictures { get; private set; }
        public DocumentProperties DocumentProperties { get; private set; }

        /// <summary>Returns the slide at a 1-based position, or null.</summary>
        public Slide GetSlideByPosition(int position)
        {
            return position >= 1 && position <= Slides.Count ? Slides[position - 1] : null;
        }

        /// <summary>Inserts a copy of the slide at a 1-based position, moving later slides down.</summary>
        public Slide CloneSlide(Slide source, int position)
        {
            Slide clone = PresentationXml.CloneSlide(source, this);
            Slides.Insert(position - 1, clone);
            return clone;
        }

        public void Write(string fileName)
        {
            PresentationXml.Write(this, fileName);
        }

        public void Save(string fileName, SaveFormat format)
        {
            Save(fileName, format, new PdfOptions());
        }

        public void Save(string fileName, SaveFormat format, PdfOptions options)
        {
            PresentationXml.WritePdf(this, fileName);
        }
    }

    public class DocumentProperties
    {
        public string Author { get; set; }
        public string Category { get; set; }
        public string Comments { get; set; }
        public string Company { get; set; }
        public System.DateTime CreatedTime { get; set; }
        public System.DateTime LastSavedTime { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
    }

    public class Slides : IEnumerable<Slide>
    {
        private readonly List<Slide> list = new List<Slide>();
        private readonly Presentation presentation;

        internal Slides(Presentation presentation)
        {
            this.presentation = presentation;
        }

        public int Count { get { return list.Count; } }

        public Slide this[int index] { get { return list[index]; } }

        public void Remove(Slide slide)
        {
            list.Remove(slide);
        }

        internal void Insert(int index, Slide slide)
        {
            list.Insert(System.Math.Min(System.Math.Max(index, 0), list.Count), slide);
        }

        internal int IndexOf(Slide slide) { return list.IndexOf(slide); }

        // Enumerated as objects, as the library's collections are; LINQ sees the typed items.
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator<Slide> IEnumerable<Slide>.GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Marks a slide in the newer API names.</summary>
    public interface ISlide
    {
    }

    public class Slide : ISlide
    {
        internal Slide(Presentation presentation)
        {
            Presentation = presentation;
            Shapes = new Shapes(this);
            Background = new Background();
        }

        internal Presentation Presentation { get; private set; }

        public Shapes Shapes { get; private set; }
        public Background Background { get; private set; }

        /// <summary>1-based position in the presentation; 0 for the master.</summary>
        public int SlidePosition { get { return Presentation.Slides.IndexOf(this) + 1; } }
    }

    public class Background
    {
        public int Width { get { return Presentation.SlideWidth; } }
    }

    public class Picture
    {
        public Picture(Presentation presentation, Bitmap bitmap)
        {
            var stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            Data = stream.ToArray();
        }

        internal Picture(byte[] data)
        {
            Data = data;
        }

        internal byte[] Data { get; private set; }
    }

    public class Pictures
    {
        private readonly List<Picture> list = new List<Picture>();

        /// <summary>Adds the picture and returns its id.</summary>
        public int Add(Picture picture)
        {
            list.Add(picture);
            return list.Count;
        }

        internal Picture this[int id] { get { return id >= 1 && id <= list.Count ? list[id - 1] : null; } }
    }
}
