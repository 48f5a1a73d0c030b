/*
 * A TextBlock that shows a port's name followed by its logical interface count and keeps that text
 * current. Setting Port moves a weak collection-changed subscription from the old port's LIFs to
 * the new port's LIFs and redraws immediately. Any later change to the LIF collection arrives
 * through ReceiveWeakEvent and redraws from the current Port.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class PortDescriptionBlock : TextBlock, IWeakEventListener 
    {
        public IPort Port
        {
           get { return (IPort)GetValue(PortProperty); }
           set { SetValue(PortProperty, value); }
        }

        public static readonly DependencyProperty PortProperty = 
            DependencyProperty.Register("Port", typeof(IPort), typeof(PortDescriptionBlock),
                new PropertyMetadata(OnPortPropertyChanged));

        private static void OnPortPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PortDescriptionBlock).OnPortChanged(e.OldValue as IPort, e.NewValue as IPort);
        }

        private void OnPortChanged(IPort oldValue, IPort newValue)
        {
            if (oldValue != null)
            {
                // Removing the listener from the old port stops its LIF changes from redrawing
                // this block after the port is replaced. Because the subscription is weak, the
                // port does not keep this control alive.
                CollectionChangedEventManager.RemoveListener(oldValue.LIFs, this);
            }

            if (newValue != null)
            {
                CollectionChangedEventManager.AddListener(newValue.LIFs, this);
            }

            UpdatePortDescription(newValue);
        }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The event's sender and arguments are ignored, and the text is rebuilt from whatever
            // Port holds now.
            UpdatePortDescription(this.Port);
            // Returning true tells the weak event manager that the event was handled.
            return true;
        }

        private void UpdatePortDescription(IPort port)
        {
            if (port == null)

            {
                // A null port shows the literal text null rather than a blank.
                this.Text = "null";
                return;
            }

            int lifCount = port.LIFs.Count;

            // Example: port e0a with 2 LIFs shows "e0a (2)", and with none it shows just "e0a".
            if (lifCount > 0)
            {
                this.Text = string.Format("{0} ({1})", port.Name, lifCount);
            }
            else
            {
                this.Text = port.Name;
            }
        }
    }
}
