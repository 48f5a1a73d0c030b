// Stand-in for Aspose.Words.Saving (Aspose.Words for .NET): the options that choose the format a
// document is saved in.
namespace Aspose.Words.Saving
{
    public abstract class SaveOptions
    {
        public SaveFormat SaveFormat { get; set; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions()
        {
            SaveFormat = SaveFormat.Pdf;
        }
    }
}
