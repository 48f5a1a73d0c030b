/*
 * Drives a button bar of three commands (copy to portfolio, export, print) over one shared
 * gatherer. Each command passes the gatherer to a delegate that the host assigns. If that delegate
 * is unset, the command does nothing. BindEvents stores the gatherer and listens for its Inputs
 * changes. Each such change re-raises the three enabled-state notifications so bindings re-read
 * them. SavePlugin reuses the copy command to save only when the dirty-state tracker reports
 * changes, and then clears the tracker.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
    public class ButtonBarViewModel : PropertyNotifier
    {
        /// <summary>
        /// Supplied once through the constructor; only SavePlugin reads and clears it.
        /// </summary>
        private readonly IManageDirtyState dirtyStateManager;
        public delegate void CopyDataToMyPortfolioDelegate( IGatheredEverything gatherer );
        public delegate void ExportToFileDelegate(IGatheredEverything gatherer);
        public delegate void PrintDelegate(IGatheredEverything gatherer);

        /// <summary>
        /// Set only by BindEvents. The nested commands read it through their back-reference, so a
        /// command executed before binding passes null to its delegate. The enabled properties
        /// dereference it and so need binding first.
        /// </summary>
        private IGatheredEverything gatherer;
        #region Properties exposed for UI Binding
        /// <summary>
        /// Copy needs only a chosen platform, while export and print also require a drive that is
        /// not a LUN.
        /// </summary>
        public bool IsCopyToMyPortfolioEnabled { get { return IsAPlatformSelected; } }
        public bool IsExportToFileEnabled { get { return IsAPlatformSelected && IsAValidDiskSelected; } }
        public bool IsPrintEnabled { get { return IsAPlatformSelected && IsAValidDiskSelected; } }
        /// <summary>
        /// Host-assigned callbacks that do the actual work; the commands below invoke them with the
        /// gatherer.
        /// </summary>
        public CopyDataToMyPortfolioDelegate CopyDataToMyPortfolio { get; set; }
        public Func<IGatheredEverything, bool> AddSystemsToModelAndGetFailedAction { get; set; }
        public ExportToFileDelegate ExportDataToFile { get; set; }
        public PrintDelegate PrintFile { get; set; }
        #endregion

        #region ICommand implementations
        public ICommand CopyToMyPortfolio { get; private set; }
        public ICommand ExportToFile { get; private set; }
        public ICommand Print { get; private set; }
        #endregion

        #region Internal computed properties
        /// <summary>
        /// Returns false rather than throwing when either Inputs or its selected model is null.
        /// </summary>
        private bool IsAPlatformSelected
        {
            get
            {
                var inputs = gatherer.Inputs;
                return ( inputs != null ) && ( inputs.SelectedModel != null );
            }
        }
        private bool IsAValidDiskSelected
        {
            get
            {
                var inputs = gatherer.Inputs;
                return ( inputs != null ) && 
                    // DriveType has no InternalStorage: LUN is its one class that is no disk of the system
                    ( CommonMath.DriveType.LUN != inputs.DiskShelfAndOperatingSystemSelections.SelectedDrive.DriveType );
            }
        }
        #endregion

        #region ICommand classes
        /// <summary>
        /// CanExecute always returns true and CanExecuteChanged discards subscribers, so WPF never
        /// disables this command by itself. Enabled state is published through the Is*Enabled
        /// properties and their change notifications instead.
        /// </summary>
        internal class CopyToMyPortfolioCommand : ICommand
        {
            private ButtonBarViewModel myVM;

            public CopyToMyPortfolioCommand( ButtonBarViewModel vm )
            {
                myVM = vm;
            }

            public bool CanExecute( object parameter )
            {
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add
                {
                }
                remove
                {
                }
            }

            /// <summary>
            /// The delegate is read at execution time, so reassigning CopyDataToMyPortfolio after
            /// construction takes effect at once.
            /// </summary>
            public void Execute( object parameter )
            {
                if ( myVM.CopyDataToMyPortfolio != null )
                {
                    myVM.CopyDataToMyPortfolio( myVM.gatherer );
                }
            }
        }

        /// <summary>
        /// Same shape as CopyToMyPortfolioCommand, forwarding the gatherer to ExportDataToFile.
        /// </summary>
        internal class ExportToFileCommand : ICommand
        {
            private ButtonBarViewModel myVM;

            public ExportToFileCommand( ButtonBarViewModel vm )
            {
                myVM = vm;
            }

            public bool CanExecute( object parameter )
            {
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add
                {
                }
                remove
                {
                }
            }

            public void Execute( object parameter )
            {
                if (myVM.ExportDataToFile != null)
                {
                    myVM.ExportDataToFile(myVM.gatherer);
                }
            }
        }

        /// <summary>
        /// Same shape as CopyToMyPortfolioCommand, forwarding the gatherer to PrintFile.
        /// </summary>
        internal class PrintCommand : ICommand
        {
            private ButtonBarViewModel myVM;

            public PrintCommand(ButtonBarViewModel vm)
            {
                myVM = vm;
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                add
                {
                }
                remove
                {
                }
            }

            public void Execute(object parameter)
            {
                if (myVM.PrintFile != null)
                {
                    myVM.PrintFile(myVM.gatherer);
                }
            }
        }
        #endregion
        #region construction
        /// <summary>
        /// Each command gets a back-reference to this instance. The gatherer stays unset until
        /// BindEvents is called.
        /// </summary>
        public ButtonBarViewModel(IManageDirtyState dirtyStateManager)
        {
            CopyToMyPortfolio = new CopyToMyPortfolioCommand(this);
            ExportToFile = new ExportToFileCommand(this);
            Print = new PrintCommand(this);
            this.dirtyStateManager = dirtyStateManager;
        }

        public void BindEvents(IGatheredEverything gatherer)
        {
            this.gatherer = gatherer;
            gatherer.PropertyChanged += SomethingChangedHandler;
        }

        /// <summary>
        /// Filters by property name, since all three enabled properties derive from
        /// gatherer.Inputs; any other property change is ignored.
        /// </summary>
        public void SomethingChangedHandler( object sender, PropertyChangedEventArgs args )
        {
            if ( args.PropertyName == "Inputs" )
            {
                AdjustButtonStatusBasedOnInputs();
            }
        }

        /// <summary>
        /// Computes nothing itself. Bindings respond by re-reading the getters, which evaluate the
        /// current Inputs.
        /// </summary>
        public void AdjustButtonStatusBasedOnInputs()
        {
            FirePropertyChangedEvent( "IsCopyToMyPortfolioEnabled" );
            FirePropertyChangedEvent( "IsExportToFileEnabled" );
            FirePropertyChangedEvent( "IsPrintEnabled" );
        }
        #endregion

        #region PromoteFromMainViewModel
        /// <summary>
        /// Acts only when dirty. The dirty flag is cleared after the copy command runs, even when
        /// no copy delegate is assigned and the command did nothing.
        /// </summary>
        public void SavePlugin()
        {
            if (dirtyStateManager.IsDirty)
            {
                CopyToMyPortfolio.Execute(null);
                dirtyStateManager.Clear();
            }
        }

        /// <summary>
        /// AddSystemsToModelAndGetFailedAction must be assigned before this call. The result is
        /// whatever that function returns for the bound gatherer.
        /// </summary>
        public bool AddSystemsToModelAndGetFailed()
        {
            return AddSystemsToModelAndGetFailedAction(gatherer);
        }
        #endregion
    }
}
