namespace GaldaLor.Synergy.Importer.View
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for SearchASUPView.xaml
    /// </summary>
    public partial class SearchASUPView : UserControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the SearchASUPView class.
        /// </summary>
        public SearchASUPView()
        {
            // Assigns the search boxes, grid and buttons; MultipleSearch stays private to this
            // view.
            this.InitializeComponent();
        }

        /// <summary>
        /// Hands the focused box's field name (its Tag) to the view model's SearchFieldGotFocus
        /// command, which picks the field the search runs on.
        /// </summary>
        private void SearchField_GotFocus(object sender, RoutedEventArgs e)
        {
            var field = (FrameworkElement)sender;
            var command = field.DataContext.GetType().GetProperty("SearchFieldGotFocus").GetValue(field.DataContext, null) as ICommand;
            if (command != null)
            {
                command.Execute(field.Tag);
            }
        }

        #endregion
    }
}
