/*
 * Wraps a port's LIF7 configuration so that its IP address, netmask and MTU can be bound and
 * validated through the port. Only physical network and block ports carry a configuration, and for
 * any other port every read returns an empty string or zero. Reading these values never creates a
 * configuration. Setting one goes through the LIF7 property, which creates a new LIF7 and attaches
 * it to the port when the port has none. Changes on the configuration arrive as weak events and
 * are raised again as this view model's own property notifications.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
   using System.Windows;

   [AutoNotifyPropertyChanged]
   public partial class LIF7ViewModel : IWeakEventListener, INeedIndirectValidation
   {
      /// <summary>
      ///    Cache the LIF 7 (don't recurse down through the properties
      ///    if the LIF7 hasn't changed under the port.)
      /// </summary>
      private LIF7 lif7;

      /// <summary>
      /// Only an existing configuration is cached and listened to here; a port without one stays
      /// unconfigured until a setter or the LIF7 property is used.
      /// </summary>
      public LIF7ViewModel(IPort port)
      {
         this.Port = port;

         lif7 = GetLif7(port);
         if (lif7 != null)
         {
            AddListeners(lif7);
         }
      }

      public string IPAddress
      {
         // The cached field is tested instead of LIF7, so a read never creates a configuration on
         // the port.
         get { return lif7 == null ? string.Empty : LIF7.IPAddress; }
         set { LIF7.IPAddress = value; }
      }

      public string IPNetmask
      {
         get { return lif7 == null ? string.Empty : LIF7.IPNetmask; }
         set { LIF7.IPNetmask = value; }
      }

      public int MTUSize
      {
         get { return lif7 == null ? 0 : LIF7.MTUSize; }
         set { LIF7.MTUSize = value; }
      }

      public IPort Port { get; private set; }

      public LIF7 LIF7
      {
         get
         {
            // The port is checked on every read, so if its configuration has been replaced, the
            // cache follows it and listeners are added to the new object.
            var checkLif7 = GetOrCreateLif7IfItDoesNotExist(Port);

            if (checkLif7 != lif7)
            {
               lif7 = checkLif7;
               AddListeners(checkLif7);
            }

            return lif7;
         }
      }

      private void AddListeners(LIF7 lif7)
      {
         PropertyChangedEventManager.AddListener(lif7, this, "IPAddress");
         PropertyChangedEventManager.AddListener(lif7, this, "IPNetmask");
         PropertyChangedEventManager.AddListener(lif7, this, "MTUSize");

         // Through the weak listeners above, each change on the configuration raises
         // notifications twice: once for the named property and once for all properties.
      }

      /// <summary>
      /// Network ports are tested before block ports, and any other port type returns null without
      /// anything being created.
      /// </summary>
      private static LIF7 GetOrCreateLif7IfItDoesNotExist(IPort iport)
      {
         if (iport is PhysicalNetworkPort)
         {
            var port = iport as PhysicalNetworkPort;
            if (port.Configuration == null)
            {
               port.Configuration = new LIF7();
            }

            return port.Configuration;
         }

         if (iport is PhysicalBlockPort)
         {
            var port = iport as PhysicalBlockPort;
            if (port.Configuration == null)
            {
               port.Configuration = new LIF7();
            }

            return port.Configuration;
         }

         return null;
      }

      private static LIF7 GetLif7(IPort iport)
      {
         if (iport is PhysicalNetworkPort)
         {
            var port = iport as PhysicalNetworkPort;

            return port.Configuration;
         }

         if (iport is PhysicalBlockPort)
         {
            var port = iport as PhysicalBlockPort;

            return port.Configuration;
         }

         return null;
      }

      private void OnLIF7PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Other property names from the configuration are ignored here, though ReceiveWeakEvent
         // still raises the all-properties notification for them.
         if (e.PropertyName == "IPAddress" ||
            e.PropertyName == "IPNetmask" ||
            e.PropertyName == "MTUSize")
         {
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged(e.PropertyName);
         }
      }

      #region IWeakEventListener Members

      bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
      {
         var propertyChangedArgs = e as PropertyChangedEventArgs;
         if (propertyChangedArgs != null)
         {
            OnLIF7PropertyChanged(sender, propertyChangedArgs);
         }
         // For now, just cry havoc.  We sweep the
         // whole universe.
         ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged(string.Empty);

         return true;
      }

      #endregion

      #region INeedIndirectValidation Members

      /// <summary>
      /// When no configuration is cached, validation of these three properties is not redirected.
      /// Otherwise the configuration object and the same property name are passed to targetChanger,
      /// and any other name is left alone.
      /// </summary>
      void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
      {
         if (lif7 != null)
         {
            switch (propertyName)
            {
               case "IPAddress":
                  targetChanger.SetNewTarget(this.LIF7, "IPAddress");
                  break;
               case "IPNetmask":
                  targetChanger.SetNewTarget(this.LIF7, "IPNetmask");
                  break;
               case "MTUSize":
                  targetChanger.SetNewTarget(this.LIF7, "MTUSize");
                  break;
            }
         }
      }

      #endregion
   }
}
