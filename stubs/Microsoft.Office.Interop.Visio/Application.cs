// Stand-in for Microsoft.Office.Interop.Visio's Application, Documents, Document, Masters, Master,
// Pages and Page (Visio's object model, reached by COM automation in Visio itself). Here there is no
// COM: new ApplicationClass() gives an in-memory Visio whose documents are saved as SVG drawings.
// Templates and stencils must exist on disk, but their binary content is not read: a master is
// known by the name it is looked up by and is drawn as a labelled box.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Visio
{
    public interface Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
        int BeginUndoScope(string bstrUndoScopeName);
        void EndUndoScope(int nScopeID, bool bCommit);
    }

    [System.Runtime.InteropServices.ProgId("Visio.Application")]
    public class ApplicationClass : Application
    {
        private int undoScopes;

        public ApplicationClass()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; private set; }

        public Document ActiveDocument { get; internal set; }

        public int BeginUndoScope(string bstrUndoScopeName)
        {
            return ++undoScopes;
        }

        public void EndUndoScope(int nScopeID, bool bCommit)
        {
        }
    }

    public class Documents
    {
        private readonly ApplicationClass application;

        internal Documents(ApplicationClass application)
        {
            this.application = application;
        }

        /// <summary>Makes a new drawing from a template, which becomes the active document.</summary>
        public Document Add(string fileName)
        {
            application.ActiveDocument = OpenEx(fileName, 0);
            return application.ActiveDocument;
        }

        /// <summary>Opens a stencil or drawing; the file must exist.</summary>
        public Document OpenEx(string fileName, short flags)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("Visio file not found: " + fileName, fileName);
            }
            return new Document();
        }
    }

    public class Document
    {
        public Document()
        {
            Masters = new Masters();
            Pages = new Pages();
        }

        public Masters Masters { get; private set; }

        public Pages Pages { get; private set; }

        /// <summary>Writes the drawing's pages as one SVG image to the given file.</summary>
        public void SaveAs(string fileName)
        {
            SvgWriter.Write(this, fileName);
        }
    }

    public class Master
    {
        internal Master(string name)
        {
            Name = NameU = name;
        }

        public string Name { get; set; }

        public string NameU { get; set; }
    }

    public class Masters
    {
        private readonly Dictionary<string, Master> masters = new Dictionary<string, Master>();

        [System.Runtime.CompilerServices.IndexerName("Default")]
        public Master this[object nameOrIndex]
        {
            get { return get_ItemU(nameOrIndex); }
        }

        public Masters ItemU
        {
            get { return this; }
        }

        public Master get_Item(object nameOrIndex)
        {
            return get_ItemU(nameOrIndex);
        }

        public Master get_ItemU(object nameOrIndex)
        {
            string name = nameOrIndex.ToString();
            Master master;
            if (!masters.TryGetValue(name, out master))
            {
                masters[name] = master = new Master(name);
            }
            return master;
        }
    }

    public class Pages
    {
        internal readonly List<Page> Items = new List<Page>();

        public Page Add()
        {
            var page = new Page { Name = "Page-" + (Items.Count + 1) };
            Items.Add(page);
            return page;
        }

        /// <summary>A page by its one-based index or by its name.</summary>
        public Page this[object indexOrName]
        {
            get { return indexOrName is string ? Items.First(p => p.Name == (string)indexOrName) : Items[System.Convert.ToInt32(indexOrName) - 1]; }
        }
    }

    public class Page
    {
        internal readonly List<Shape> Shapes = new List<Shape>();

        public Page()
        {
            PageSheet = new Shape(null, null);
        }

        public string Name { get; set; }

        public Shape PageSheet { get; private set; }

        public Shape Drop(object objectToDrop, double xPos, double yPos)
        {
            return Shape.Place(Shapes, null, objectToDrop, xPos, yPos);
        }

        public Shape DrawRectangle(double x1, double y1, double x2, double y2)
        {
            var shape = Shape.Place(Shapes, null, null, (x1 + x2) / 2, (y1 + y2) / 2);
            shape.SetResult("Width", System.Math.Abs(x2 - x1));
            shape.SetResult("Height", System.Math.Abs(y2 - y1));
            return shape;
        }

        public Shape DrawLine(double xBegin, double yBegin, double xEnd, double yEnd)
        {
            var shape = Shape.Place(Shapes, null, null, (xBegin + xEnd) / 2, (yBegin + yEnd) / 2);
            shape.SetResult("BeginX", xBegin);
            shape.SetResult("BeginY", yBegin);
            shape.SetResult("EndX", xEnd);
            shape.SetResult("EndY", yEnd);
            return shape;
        }
    }
}
