/*
 * Exercises report code that runs without a full scenario model: questionnaire view models, Visio
 * drawing through the Aspose.Diagram engine, and static unit and version helpers. The drawing
 * tests share static state on VisioEngine. Each one sets DocObj to a diagram loaded from the
 * Drawing1.vst template beside the engine's assembly, sets CurrentPageObj to a new page and adds
 * it to the diagram, all before calling a generator. Model objects are created with
 * FormatterServices.GetUninitializedObject, without running their constructors, and the private
 * lazy collection fields their properties read are filled by reflection. Results are checked
 * either on the page's shapes or in the VDX text that a saved diagram produces.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Aspose.Diagram;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Reports.AsposeVisioGenerator;
using GaldaLor.Synergy.Reports.ViewModel;
using SizeConverter = GaldaLor.Synergy.Reports.VisioGenerator.SizeConverter;
using AsposeEngine = GaldaLor.Synergy.Reports.AsposeVisioGenerator.VisioEngine;
using Xunit;
using ReportsUtil = GaldaLor.Synergy.Reports.Util.Util;

namespace GaldaLor.Synergy.Tests.Reports
{
    /// <summary>
    /// GaldaLor.Synergy.Reports' reports as far as they run without a ScenarioModel (one can't be
    /// made under Mono; a volume is left uninitialized): the RDS questionnaire read from the shipped
    /// workbook, the logical diagram's legend and a mirrored volume's label as the Aspose.Diagram
    /// stand-in saves them, a front view property label, and the version and size rules the CLI
    /// scripts are written with.
    /// </summary>
    public class ReportsTests
    {
        [Fact]
        public void RdsQuestionnaireListsEachPackageSheetWithItsQualifications()
        {
            // All three constructor arguments are null; filling Packages needs none of them.
            var viewModel = new RDSQuestionaireOptionsViewModel(null, null, null);

            // Taken as a list so the index-based checks below address a fixed order.
            var packages = viewModel.Packages.ToList();

            // "Title" and "Site Info" are no packages; "Basic+Advanced" names two qualifications
            // already listed, and the "Qualification" header is none.
            Assert.Equal(new[] { "Storage Setup", "Data Protection" }, packages.Select(p => p.Name));
            Assert.Equal(new[] { "Basic", "Advanced" }, packages[0].Qualifications.Select(q => q.Name));
        }

        [Fact]
        public void SellingAPackageSelectsItAndTellsTheView()
        {
            var viewModel = new RDSQuestionaireOptionsViewModel(null, null, null);
            var packages = viewModel.Packages.ToList();
            // A qualification is ticked first so the test can show that selling the package clears
            // it.
            packages[1].Qualifications.First().IsChecked = true;
            // changed keeps only the most recent property name, so the assertion checks the last
            // notification raised.
            string changed = null;
            ((INotifyPropertyChanged)viewModel).PropertyChanged += (sender, e) => changed = e.PropertyName;

            packages[1].IsSold = true;

            Assert.Equal("SelectedPackages", changed);
            Assert.Equal(new[] { "Data Protection" }, viewModel.SelectedPackages.Select(p => p.Name));
            Assert.False(packages[1].Qualifications.First().IsChecked);
        }

        [Fact]
        public void LogicalViewLegendIsDrawnOnTheCurrentPage()
        {
            // EscapedCodeBase is a file URI; Uri.LocalPath turns it into a path, and the stencils
            // folder is looked up beside the engine's assembly.
            string stencils = Path.Combine(Path.GetDirectoryName(new Uri(typeof(AsposeEngine).Assembly.EscapedCodeBase).LocalPath), "AsposeVisioStencils");
            var diagram = new Diagram(Path.Combine(stencils, "Drawing1.vst"), new LoadOptions(LoadFileFormat.VST));
            // The legend is drawn on VisioEngine.CurrentPageObj, so the diagram and page are set
            // first. The page is added to the diagram so that saving the diagram writes it out.
            AsposeEngine.DocObj = diagram;
            AsposeEngine.CurrentPageObj = new Page { Name = "Logical Storage View" };
            diagram.Pages.Add(AsposeEngine.CurrentPageObj);

            new VisioLogicalViewGenerator().LogicalLegend();

            // GetTempFileName creates an empty file, which Save then overwrites with VDX XML. The
            // ">...</text>" patterns match the text elements of the legend's labels.
            string file = Path.GetTempFileName();
            diagram.Save(file, SaveFileFormat.VDX);
            string drawing = File.ReadAllText(file);
            File.Delete(file);
            Assert.Equal(9, AsposeEngine.CurrentPageObj.Shapes.Cast<Shape>().Count());
            Assert.Contains(">Volume Snap Reserve</text>", drawing);
            Assert.Contains(">All Shapes are NOT Drawn to Scale</text>", drawing);
        }

        [Fact]
        public void LogicalViewLegendLunBoxSitsOnTheLunRow()
        {
            string stencils = Path.Combine(Path.GetDirectoryName(new Uri(typeof(AsposeEngine).Assembly.EscapedCodeBase).LocalPath), "AsposeVisioStencils");
            AsposeEngine.DocObj = new Diagram(Path.Combine(stencils, "Drawing1.vst"), new LoadOptions(LoadFileFormat.VST));
            AsposeEngine.CurrentPageObj = new Page { Name = "Logical Storage View" };
            AsposeEngine.DocObj.Pages.Add(AsposeEngine.CurrentPageObj);

            new VisioLogicalViewGenerator().LogicalLegend();

            var shapes = AsposeEngine.CurrentPageObj.Shapes.Cast<Shape>().ToList();
            // Single finds each box by its fill colour name and also fails if zero or several
            // shapes use that colour.
            Shape lun = shapes.Single(s => s.FillStyle.Name == "RGB(18,18,255)");
            Shape overwrite = shapes.Single(s => s.FillStyle.Name == "RGB(51,153,102)");
            // The LUN box spans the LUN row, y 8.0 to 10.2, like the other boxes of that row.
            Assert.Equal(overwrite.XForm.PinY.Value, lun.XForm.PinY.Value, 6);
            // 2.2 is the row's span, 10.2 − 8.0. PinY is compared with the overwrite box's own
            // PinY rather than a fixed value, to six decimal places.
            Assert.Equal(2.2, lun.XForm.Height.Value, 6);
        }

        [Fact]
        public void MirroredVolumeNamesItsSource()
        {
            string stencils = Path.Combine(Path.GetDirectoryName(new Uri(typeof(AsposeEngine).Assembly.EscapedCodeBase).LocalPath), "AsposeVisioStencils");
            AsposeEngine.DocObj = new Diagram(Path.Combine(stencils, "Drawing1.vst"), new LoadOptions(LoadFileFormat.VST));
            AsposeEngine.CurrentPageObj = new Page { Name = "Logical Storage View" };
            AsposeEngine.DocObj.Pages.Add(AsposeEngine.CurrentPageObj);
            Volume source = NewVolume("src"), destination = NewVolume("dst");
            // The relationship is created without its constructor. Its private _source and
            // _destination fields, declared on the SnapshotReplicationRelationship base, are then
            // set by reflection.
            var mirror = (SnapMirror)FormatterServices.GetUninitializedObject(typeof(SnapMirror));
            typeof(SnapshotReplicationRelationship).GetField("_source", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mirror, source);
            typeof(SnapshotReplicationRelationship).GetField("_destination", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mirror, destination);
            // Registering the mirror on the destination is what lets drawing the destination find
            // and name its source.
            destination.SnapshotReplicationRelationships.Add(mirror);

            // The destination volume is drawn with no LUNs.
            new VolumeContainer(destination, new Lun[0]).Draw(100);

            string file = Path.GetTempFileName();
            AsposeEngine.DocObj.Save(file, SaveFileFormat.VDX);
            string drawing = File.ReadAllText(file);
            File.Delete(file);
            // The label joins "/vol/" with the source volume's Name, "src".
            Assert.Contains(">Mirrored from /vol/src</text>", drawing);
        }

        /// <summary>
        /// Builds a Volume without running its constructor and sets only its Name and the lazy
        /// field behind SnapshotReplicationRelationships. The Lazy makes an empty Relationships
        /// collection the first time its value is taken.
        /// </summary>
        private static Volume NewVolume(string name)
        {
            var volume = (Volume)FormatterServices.GetUninitializedObject(typeof(Volume));
            volume.Name = name;
            typeof(Volume).GetField("snapshotReplicationRelationships", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(volume,
                new Lazy<INotifiableCollection<SnapshotReplicationRelationship>>(() => new Relationships()));
            return volume;
        }

        /// <summary>
        /// Its body is empty, so ObservableCollection already supplies every member
        /// INotifiableCollection asks for.
        /// </summary>
        private class Relationships : ObservableCollection<SnapshotReplicationRelationship>, INotifiableCollection<SnapshotReplicationRelationship>
        {
        }

        /// <summary>A shelf with no drives yet is drawn on the rear view with its model's empty stencil.</summary>
        [Fact]
        public void RearViewDrawsAShelfWithNoDrivesWithItsEmptyStencil()
        {
            string stencils = Path.Combine(Path.GetDirectoryName(new Uri(typeof(AsposeEngine).Assembly.EscapedCodeBase).LocalPath), "AsposeVisioStencils");
            AsposeEngine.DocObj = new Diagram(Path.Combine(stencils, "Drawing1.vst"), new LoadOptions(LoadFileFormat.VST));
            AsposeEngine.CurrentPageObj = new Page { Name = "Rear View" };
            AsposeEngine.DocObj.Pages.Add(AsposeEngine.CurrentPageObj);
            AsposeEngine.DisksStencil = new Diagram(Path.Combine(stencils, "GaldaLor-Disk-Shelves.vss"), LoadFileFormat.VSS);
            // The stand-in reads no masters from the stencil file: give it the one the shelf is drawn with.
            var empty = new Master { ID = 1, Name = "DS4243 SAS empty" };
            AsposeEngine.DisksStencil.Masters.Add(empty);
            var shelf = (Shelf)FormatterServices.GetUninitializedObject(typeof(Shelf));
            // The shelf's model is looked up by name in the shared data set. The drives field
            // below gets an empty collection, so the shelf has no drives.
            shelf.ShelfModelIfKnown = LazyDataManagerLoader.DataManager.Shelf.FindByShelfName("DS4243");
            typeof(Shelf).GetField("drives", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shelf,
                new Lazy<INotifiableCollection<PhysicalDrive>>(() => new Drives()));
            // The generator is also made without its constructor; MakeShelfRear runs here with
            // none of the state a constructor would set.
            var generator = (VisioRearViewGenerator)FormatterServices.GetUninitializedObject(typeof(VisioRearViewGenerator));

            // 2.5 is the x position at which the returned shape's pin is expected.
            Shape drawn = generator.MakeShelfRear(shelf, 1, 2.5, 7);

            Assert.Same(drawn, AsposeEngine.CurrentPageObj.Shapes.Cast<Shape>().Single());
            Assert.Equal(2.5, drawn.XForm.PinX.Value);
            // The master from the stencil ends up in the drawing's own masters as the very same
            // object, and it is the only one there.
            Assert.Same(empty, AsposeEngine.DocObj.Masters.Cast<Master>().Single());
        }

        private class Drives : ObservableCollection<PhysicalDrive>, INotifiableCollection<PhysicalDrive>
        {
        }

        [Fact]
        public void FrontViewLabelWithAPropertyDoesNotThrow()
        {
            var drawer = new PropertyLabelledDrawer(new Shape());

            // The test passes as long as LabelShape returns without an exception; nothing is
            // asserted.
            drawer.LabelShape("Prop.ShelfID");
        }

        /// <summary>A front view device that labels its shape with a property, as the shelf, switch and bridge drawers do.</summary>
        private class PropertyLabelledDrawer : FrontViewDrawer
        {
            /// <summary>
            /// The base constructor receives null and a throwaway Shape; MyShape is then replaced
            /// with the shape the test holds.
            /// </summary>
            public PropertyLabelledDrawer(Shape shape) : base(null, new Shape())
            {
                MyShape = shape;
            }

            /// <summary>
            /// Nothing to draw; only labelling is under test.
            /// </summary>
            public override void DrawShape(int positionInRack)
            {
            }

            public override void LabelShape(string name)
            {
                // A fixed caption first, then the property field named by the test,
                // "Prop.ShelfID".
                LabelStr("Shelf ID: ", false);
                LabelProp(name, true);
            }
        }

        [Fact]
        public void HeadRearLabelSitsBesideTheHeadWithinItsHeight()
        {
            var head = new Shape();

            // Labels the head for the right-hand side; the label becomes the head shape's single
            // control.
            FilerRearViewDrawer.LabelHeadRear(head, "filer1", "Right");

            // The control's Y is a formula "Height*k", and a k between 0 and 1 places the label
            // within the head's height. It is parsed with the invariant culture so the decimal
            // point reads the same on any machine.
            string y = head.Controls.Single().Y.Ufe.F;
            Assert.StartsWith("Height*", y);
            Assert.InRange(double.Parse(y.Substring("Height*".Length), CultureInfo.InvariantCulture), 0d, 1d);
        }

        [Fact]
        public void OntapVersionsCompareByPartWithLettersReadAsZero()
        {
            // Versions are compared part by part: "8" has fewer parts than "8.1" and is not
            // higher. Equal versions count as higher by default, and passing false as the third
            // argument makes equality count as not higher.
            Assert.True(ReportsUtil.IsHigherONTAPVersion("8.1P1", "8.1"));
            Assert.False(ReportsUtil.IsHigherONTAPVersion("8", "8.1"));
            Assert.True(ReportsUtil.IsHigherONTAPVersion("8.1", "8.1"));
            Assert.False(ReportsUtil.IsHigherONTAPVersion("8.1", "8.1", false));
        }

        [Fact]
        public void ByteSizesConvertToBinaryAndDecimalUnits()
        {
            // 3 × 1024³ = 3,221,225,472 bytes, more than an int can hold, hence the long
            // arithmetic started by 3L.
            long threeGiB = 3L * 1024 * 1024 * 1024;

            // MiB divides by 1024²: 3,221,225,472 / 1,048,576 = 3072.
            Assert.Equal(3072m, SizeConverter.ConvertByteToSizeInUnit(threeGiB, "MiB"));
            // GB divides by 10⁹ instead, giving exactly 3.221225472 as a decimal.
            Assert.Equal(3.221225472m, SizeConverter.ConvertByteToSizeInUnit(threeGiB, "GB"));
            // PiB is not among the units handled, so the call throws.
            Assert.Throws<NotImplementedException>(() => SizeConverter.ConvertByteToSizeInUnit(threeGiB, "PiB"));
        }

        [Fact]
        public void ShapeFormulaInFeetAndInchesConvertsToInches()
        {
            // Each foot counts as twelve inches: 1 ft 6 in = 12 + 6 = 18 and 2 ft = 24. Inches
            // alone pass through, so 1.5 in = 1.5.
            Assert.Equal(18d, GaldaLor.Synergy.Reports.VisioGenerator.VisioUtils.ConvertToInches("1 ft 6 in"));
            Assert.Equal(24d, GaldaLor.Synergy.Reports.VisioGenerator.VisioUtils.ConvertToInches("2 ft"));
            Assert.Equal(1.5d, GaldaLor.Synergy.Reports.VisioGenerator.VisioUtils.ConvertToInches("1.5 in"));
        }
    }
}
