// Stand-in for the row and cell types of Telerik's grid (namespace Telerik.Windows.Controls.GridView
// in Telerik.Windows.Controls.GridView.dll): RadGridView's rows are GridViewRows whose cells are
// GridViewCells, on WPF's DataGridRow and DataGridCell.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : DataGridRow
    {
        private static readonly ControlTemplate RowTemplate = CreateRowTemplate();

        public GridViewRow()
        {
            Template = RowTemplate;
        }

        public IList<GridViewCellBase> Cells
        {
            get { return Descendants(this).OfType<GridViewCellBase>().ToList(); }
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject parent)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var descendant in Descendants(child))
                    yield return descendant;
            }
        }

        // DataGridRow's own layout (row header left, cells, details below) with a cells presenter
        // that makes GridViewCells.
        private static ControlTemplate CreateRowTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));

            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var header = new FrameworkElementFactory(typeof(DataGridRowHeader));
            header.SetValue(DockPanel.DockProperty, Dock.Left);
            header.SetBinding(VisibilityProperty, new Binding("HeadersVisibility")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGrid), 1),
                Converter = DataGrid.HeadersVisibilityConverter,
                ConverterParameter = DataGridHeadersVisibility.Row
            });
            var details = new FrameworkElementFactory(typeof(DataGridDetailsPresenter));
            details.SetValue(DockPanel.DockProperty, Dock.Bottom);
            details.SetValue(VisibilityProperty, new TemplateBindingExtension(DetailsVisibilityProperty));
            var cells = new FrameworkElementFactory(typeof(GridViewCellsPresenter));

            panel.AppendChild(header);
            panel.AppendChild(details);
            panel.AppendChild(cells);
            border.AppendChild(panel);
            return new ControlTemplate(typeof(DataGridRow)) { VisualTree = border };
        }
    }

    internal class GridViewCellsPresenter : DataGridCellsPresenter
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewCell();
        }
    }

    public class GridViewCellBase : DataGridCell
    {
        public GridViewRow ParentRow
        {
            get
            {
                DependencyObject element = this;
                while (element != null && !(element is GridViewRow))
                    element = VisualTreeHelper.GetParent(element);
                return (GridViewRow)element;
            }
        }
    }

    public class GridViewCell : GridViewCellBase
    {
    }

    /// <summary>
    /// This carries only the new cell; Telerik's arguments also give the cell that lost currency,
    /// as OldCell.
    /// </summary>
    public class GridViewCurrentCellChangedEventArgs : EventArgs
    {
        public GridViewCurrentCellChangedEventArgs(GridViewCellBase newCell)
        {
            NewCell = newCell;
        }

        public GridViewCellBase NewCell { get; private set; }
    }
}
