// Stand-in for Aspose.Diagram's Diagram, Page, Master and their collections, the load and save
// options and the enumerations the code names. A diagram holds its pages, masters and shapes in
// memory and is saved as an SVG drawing (SvgWriter). Templates and stencils must exist on disk, but
// their binary content is not read: a loaded diagram starts with no pages, masters or styles.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Diagram.Saving;

namespace Aspose.Diagram
{
    public enum LoadFileFormat { VSS, VST }

    public enum SaveFileFormat { VDX }

    public enum BOOL { False, True, Undefined }

    public enum TypeValue { Shape, Group, Foreign }

    public enum GluedShapesFlags { GluedShapesAll2D }

    public enum ShapePlaceStyleValue { PlaceCompactUpRight, RightSideBottomSideLeftSideTop }

    public class LoadOptions
    {
        public LoadOptions(LoadFileFormat loadFormat)
        {
        }
    }

    public class Diagram
    {
        public Diagram(string fileName, LoadOptions options)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Diagram file not found: " + fileName, fileName);
            }
            Pages = new PageCollection();
            Masters = new MasterCollection();
            StyleSheets = new StyleSheetCollection();
            DocumentSettings = new DocumentSettings();
        }

        public Diagram(string fileName, LoadFileFormat format) : this(fileName, new LoadOptions(format))
        {
        }

        public PageCollection Pages { get; private set; }

        public MasterCollection Masters { get; private set; }

        public StyleSheetCollection StyleSheets { get; private set; }

        public DocumentSettings DocumentSettings { get; private set; }

        /// <summary>Adds a shape of the named master to the page at the zero-based index.</summary>
        public long AddShape(Shape shape, string masterName, int pageIndex)
        {
            return Pages.Items[pageIndex].AddShape(shape, masterName);
        }

        /// <summary>
        /// The format argument is ignored and an SVG drawing is written, where Aspose.Diagram would
        /// write the requested format, such as VDX.
        /// </summary>
        public void Save(string fileName, SaveFileFormat format)
        {
            SvgWriter.Write(this, fileName);
        }

        /// <summary>
        /// The save options are ignored in the same way: the output is SVG whatever format they
        /// name.
        /// </summary>
        public void Save(string fileName, DiagramSaveOptions options)
        {
            SvgWriter.Write(this, fileName);
        }
    }

    public class DocumentSettings
    {
        public int TopPage { get; set; }
    }

    public class StyleSheet
    {
        public string Name { get; set; }
    }

    public class StyleSheetCollection : List<StyleSheet>
    {
    }

    public class PageCollection : IEnumerable
    {
        internal readonly List<Page> Items = new List<Page>();

        public int Count
        {
            get { return Items.Count; }
        }

        public int Add(Page page)
        {
            Items.Add(page);
            return Items.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Page
    {
        public Page()
        {
            Shapes = new ShapeCollection();
            PageSheet = new PageSheet();
        }

        public string Name { get; set; }

        public ShapeCollection Shapes { get; private set; }

        public PageSheet PageSheet { get; private set; }

        public long AddShape(Shape shape, string masterName)
        {
            shape.MasterName = masterName;
            return Shapes.Add(shape);
        }

        public long AddShape(double pinX, double pinY, string masterName)
        {
            var shape = new Shape();
            shape.XForm.PinX.Value = pinX;
            shape.XForm.PinY.Value = pinY;
            return AddShape(shape, masterName);
        }

        public long AddShape(double pinX, double pinY, double width, double height, string masterName)
        {
            var shape = new Shape();
            shape.XForm.PinX.Value = pinX;
            shape.XForm.PinY.Value = pinY;
            shape.XForm.Width.Value = width;
            shape.XForm.Height.Value = height;
            return AddShape(shape, masterName);
        }
    }

    public class PageSheet
    {
        public PageSheet()
        {
            PageProps = new PageProps();
        }

        public PageProps PageProps { get; private set; }
    }

    public class PageProps
    {
        public readonly DoubleValue PageWidth = new DoubleValue(), PageHeight = new DoubleValue(), PageScale = new DoubleValue(), DrawingScale = new DoubleValue();
    }

    public class Master
    {
        public Master()
        {
            Shapes = new ShapeCollection();
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public BOOL MatchByName { get; set; }

        public ShapeCollection Shapes { get; private set; }
    }

    public class MasterCollection : IEnumerable
    {
        private readonly List<Master> items = new List<Master>();

        public int Add(Master master)
        {
            items.Add(master);
            return items.Count - 1;
        }

        /// <summary>The master with the given ID, or null.</summary>
        public Master GetMaster(int id)
        {
            return items.FirstOrDefault(m => m.ID == id);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}

namespace Aspose.Diagram.Saving
{
    public class DiagramSaveOptions
    {
        public DiagramSaveOptions(SaveFileFormat saveFormat)
        {
        }

        public bool AutoFitPageToDrawingContent { get; set; }
    }
}
