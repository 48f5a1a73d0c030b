/*
 * Checks that a command built from an action, a view model and a property name can run only while
 * that bool property is true. It also checks that the command tells its listeners when that
 * changes.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.ViewModelSupport;
using Xunit;

namespace GaldaLor.Synergy.Tests.Core
{
    public class ComposableCommandTests
    {
        class ViewModel : INotifyPropertyChanged
        {
            private bool isSupported;

            public event PropertyChangedEventHandler PropertyChanged;

            public bool IsSupported
            {
                get { return isSupported; }
                set
                {
                    isSupported = value;
                    // The event is raised on every set, even when the value is unchanged; the
                    // second assignment in the test relies on this.
                    PropertyChanged(this, new PropertyChangedEventArgs("IsSupported"));
                }
            }
        }

        [Fact]
        public void CanExecuteFollowsTheWatchedBoolProperty()
        {
            var viewModel = new ViewModel();
            int runs = 0, changes = 0;
            var command = new ComposableCommand(() => runs++, (object)viewModel, "IsSupported");
            command.CanExecuteChanged += (s, e) => changes++;

            Assert.False(command.CanExecute(null));
            viewModel.IsSupported = true;
            Assert.True(command.CanExecute(null));
            // Setting the same value again raises PropertyChanged but must not raise
            // CanExecuteChanged, so only one change is counted.
            viewModel.IsSupported = true;
            Assert.Equal(1, changes);

            command.Execute(null);
            Assert.Equal(1, runs);
        }
    }
}
