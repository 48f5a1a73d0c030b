using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Input;
namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// A class extending the Telerik RadTreeView behavior to provide additional functionalty.
    /// </summary>
    public class ExtendedTreeView : RadTreeView
    {
         #region ClickOnSelectedItemAction dependency property

       
        public static readonly DependencyProperty ClickOnSelectedItemActionProperty =
          DependencyProperty.Register("ClickOnSelectedItemAction", typeof(ClickAction), typeof(ExtendedTreeView),
                                      new PropertyMetadata(ClickAction.OverrideSelection));

        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.Windows.DependencyObject"/> used to display the item specified in <see cref="M:System.Windows.Controls.ItemsControl.GetContainerForItemOverride"/>.
        /// </summary>
        /// <returns>
        /// The element that is used to display the specified item.
        /// </returns>
        ///   
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each container gets a reference to this tree so the item can read
            // ClickOnSelectedItemAction.
            var item = new ExtendedTreeViewItem(this);
            if (ItemContainerStyle != null)
            {
                // The style is set on the item here because the container is built by this
                // override.
                item.Style = ItemContainerStyle;
            }            
            return item;
        }

        public ClickAction ClickOnSelectedItemAction
        {
            get { return (ClickAction)GetValue(ClickOnSelectedItemActionProperty); }
            set { SetValue(ClickOnSelectedItemActionProperty, value); }
        }

    }   

    /// <summary>
    /// An extended tree view item to be used with <see cref="ExtendedTreeView"/>
    /// Enables additional Click on Selected Item action if parent <see cref="ExtendedTreeView"/> 
    /// has ClickOnSelectedItemAction  property set to <see cref="ClickAction.DoClickAction" />
    /// </summary>
    public class ExtendedTreeViewItem : RadTreeViewItem
    {
        private readonly ExtendedTreeView parent;

        public ExtendedTreeViewItem(ExtendedTreeView parent)
        {
            this.parent = parent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A click on an already selected item is swallowed under OverrideSelection, so the
            // base click handling does not run; other actions fall through to the base.
            if (parent != null && parent.ClickOnSelectedItemAction == ClickAction.OverrideSelection && IsSelected)
                return;

            base.OnMouseLeftButtonDown(e);
        }                
    }

}
