using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using Xunit;

namespace GaldaLor.Synergy.Tests.Building
{
    /// <summary>
    /// Model objects can't be constructed under Mono (BelongsToModel listens through
    /// WeakEventManager), so the system, controller and card are made uninitialized and the
    /// controller's card index is declared on a registry of its own.
    /// </summary>
    public class ExtendsToProvideCardsSlotsPrefsTests
    {
        private static T Uninitialized<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        [Fact]
        public void TheFreeSlotsAreThoseOfThePlatformAboveACardInTheLowestSlot()
        {
            // FAS3240 HA: 8 PCI slots over 2 controllers gives slots 1 to 4 on each.
            var system = Uninitialized<StorageSystem>();
            system.BoundPlatformIfKnown = LazyDataManagerLoader.DataManager.PlatformModel["FAS3240 HA"].VersionedSelves["8.2 7-Mode"];
            var controller = Uninitialized<Controller>();
            controller.StorageSystem = system;
            var registry = new MaintainsSelfRegisteredIndexes(type => Comparer<object>.Create((a, b) => 0));
            typeof(Controller).GetField("cards", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(controller, registry.DeclareIndex<Card>(controller, c => true));
            var card = Uninitialized<Card>();
            card.Slot = 1;
            registry.Add(card);

            Assert.Equal(new[] { 2, 3, 4 }, controller.GetAvailableSlotNumbers());
            Assert.Equal(2, controller.GetFirstAvailableSlotNumber());
        }
    }
}
