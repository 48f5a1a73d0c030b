// Stand-in for the Visio interop enumerations (VisSectionIndices, VisRowIndices, VisCellIndices,
// VisFieldFormats), with the members the code names. The numbers are the stand-in's own: each cell
// index is distinct, so a cell is known by its index alone.
namespace Microsoft.Office.Interop.Visio
{
    public enum VisSectionIndices : short
    {
        visSectionObject = 1, visSectionCharacter = 3, visSectionParagraph = 4, visSectionProp = 243,
        visSectionUser = 242, visSectionConnectionPts = 7, visSectionControls = 9
    }

    public enum VisRowIndices : short
    {
        visRowFirst = 0, visRowCharacter = 0, visRowParagraph = 0, visRowControl = 0, visRowUser = 0,
        visRowXForm1D = 4, visRowLine = 2, visRowMisc = 17, visRowPage = 10, visRowText = 11
    }

    public enum VisCellIndices : short
    {
        visXFormWidth = 1, vis1DBeginX, vis1DBeginY, vis1DEndX, vis1DEndY, visLineColor, visLineWeight,
        visLineRounding, visCharacterColor, visCharacterSize, visCharacterStyle, visCtlX, visCtlY,
        visHideText, visHorzAlign, visPageDrawingScale, visPageHeight, visPageScale, visPageWidth,
        visTxtBlkLeftMargin, visTxtBlkRightMargin, visTxtBlockLeftMargin, visTxtBlockRightMargin,
        visUserValue, visCustPropsValue, visTxtBlkBkgnd, visPageDrawSizeType
    }

    public enum VisFieldFormats : short
    {
        visFmtNumGenNoUnits = 33
    }
}
