/*
 * Checks where a bridge is cabled, based on the storage system behind the stack the bridge is
 * attached to. Validate finds that stack and, when it has a storage system, picks one of two
 * checks. Fabric MetroCluster systems need the bridge cabled to a switch on its own site. All
 * other systems need it cabled to each controller and, unless the system is a stretch
 * MetroCluster, on the same site as each controller. Both checks stop at their first error, so a
 * bridge gets at most one error from this validator.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validator for Bridge
    /// </summary>
    public class BridgePortMappingsAreCorrect : ValidatesSpecificType<Bridge>
    {
        /// <summary>
        /// bottom entry for validation hierarchy
        /// </summary>
        /// <param name="bridge">given bridge</param>
        protected override void Validate(Bridge bridge)
        {
            // check cables
            GetValueAndAddTargets(b => b.Cables);
            // With no stack, or a stack without a storage system, nothing further is checked and
            // no error is added.
            var stack = ExtendsBridge.FindStackBridgeAttachedTo(bridge);

            if (stack != null && stack.StorageSystem != null)
            {
				if (ExtendsStorageSystem.IsFabricMetroCluster(stack.StorageSystem))
                {
                    CheckBridgeMappingForFMCSystem(bridge, stack.StorageSystem);

                }
                else
                {
                    CheckBridgeMappingForNonFMCSystem(bridge, stack.StorageSystem);

                }
            }
        }

        private void CheckBridgeMappingForNonFMCSystem(Bridge bridge, StorageSystem system)
        {
            foreach (var c in system.Controllers)
            {
                GetValueAndAddTargets(c, controller => controller.Site);

                if (!ExtendsBridge.IsBridgeCabledToController(bridge, c))
                {
                    Add.Error("bridge is not connected to both controllers");
                    return;
                }

                if (!system.IsStrechMetroCluster && bridge.Site != c.Site)
                {
                    Add.Error("bridge site is not same as the controller it connected to");
                    return;
                }
            }
        }

        private void CheckBridgeMappingForFMCSystem(Bridge bridge, StorageSystem system)
        {
            var isBridgeCabledToSwitch = false;
            foreach (var s in system.Switches)
            {
                GetValueAndAddTargets(s, @switch => @switch.Site);
                if (ExtendsBridge.IsBridgeCabledToController(bridge, s))
                {
                    if (bridge.Site != s.Site)
                    {
                        Add.Error("bridge is connected to switch on different site");
                        return;
                    }
                    isBridgeCabledToSwitch = true;
                }
            }

            if (!isBridgeCabledToSwitch)
            {
                Add.Error("bridge is not connect to switch");
            }
        }
    }
}
