// Stand-in for Telerik's RadGridView and its columns (Telerik.Windows.Controls.GridView.dll):
// a WPF DataGrid whose Columns hold named GridViewColumns sized by GridViewLength, with Rebind
// and a CurrentCellChanged that hands over the new cell.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Telerik.Windows.Controls.GridView;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        private readonly GridViewColumnCollection columns = new GridViewColumnCollection();

        public RadGridView()
        {
            columns.CollectionChanged += OnColumnsChanged;
        }

        public new GridViewColumnCollection Columns
        {
            get { return columns; }
        }

        public new event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged;

        public void Rebind()
        {
            Items.Refresh();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (CurrentCellChanged == null)
                return;
            var content = CurrentCell.Column == null ? null : CurrentCell.Column.GetCellContent(CurrentCell.Item);
            CurrentCellChanged(this, new GridViewCurrentCellChangedEventArgs(content == null ? null : content.Parent as GridViewCellBase));
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
                base.Columns.Clear();
            if (e.OldItems != null)
                foreach (DataGridColumn column in e.OldItems)
                    base.Columns.Remove(column);
            if (e.NewItems != null)
                foreach (DataGridColumn column in e.NewItems)
                    base.Columns.Add(column);
        }
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
    }

    [RuntimeNameProperty("Name")]
    public class GridViewColumn : DataGridTextColumn
    {
        public string Name { get; set; }

        public new GridViewLength Width
        {
            get { return new GridViewLength(base.Width.Value, (GridViewLengthUnitType)Enum.Parse(typeof(GridViewLengthUnitType), base.Width.UnitType.ToString())); }
            set { base.Width = new DataGridLength(value.Value, (DataGridLengthUnitType)Enum.Parse(typeof(DataGridLengthUnitType), value.UnitType.ToString())); }
        }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding
        {
            get { return Binding as Binding; }
            set
            {
                Binding = value;
                if (Header == null && value != null && value.Path != null)
                    Header = value.Path.Path;
            }
        }
    }

    /// <summary>
    /// Telerik's enum also has SizeToCells and SizeToHeader, which this stub lacks.
    /// </summary>
    public enum GridViewLengthUnitType
    {
        Auto,
        Pixel,
        Star
    }

    public struct GridViewLength
    {
        public GridViewLength(double value, GridViewLengthUnitType unitType)
            : this()
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; private set; }

        public GridViewLengthUnitType UnitType { get; private set; }
    }
}
