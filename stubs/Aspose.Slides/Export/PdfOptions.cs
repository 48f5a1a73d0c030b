// Stand-in for Aspose.Slides.Export (Aspose.Slides for .NET): the save format and PDF options.
// The stand-in's PDF holds the slides' text, so these options change nothing in it.
namespace Aspose.Slides.Export
{
    public enum SaveFormat { Pdf }

    public enum PdfCompliance { Pdf15 }

    public enum PdfTextCompression { Flate }

    public class PdfOptions
    {
        public PdfCompliance Compliance { get; set; }
        public int JpegQuality { get; set; }
        public bool SaveMetafilesAsPng { get; set; }
        public PdfTextCompression TextCompression { get; set; }
    }
}
