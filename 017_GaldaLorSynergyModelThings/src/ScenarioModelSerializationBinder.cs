/*
 * Redirects type names under Things.Drive, and notifiable collections of them, to PhysicalDrive.
 * Every other name resolves through Type.GetType with its assembly.
 */
using System;
using System.Runtime.Serialization;

namespace GaldaLor.Synergy.Model.Things
{
public class ScenarioModelSerializationBinder : SerializationBinder
{
    public override Type BindToType(
        string assemblyName,
        string typeName)
    {
        if (typeName.StartsWith("GaldaLor.Synergy.Model.Things.Drive"))
        {
            return typeof(PhysicalDrive);
        }
        if (typeName.StartsWith("GaldaLor.Synergy.Core.ModelSupport.ReadOnlyNotifiableCollection`1[[GaldaLor.Synergy.Model.Things.Drive"))
        {
            return typeof(Core.ModelSupport.ReadOnlyNotifiableCollection<PhysicalDrive>);
        }
        // Type.GetType returns null when this assembly-qualified name cannot be resolved.
        return Type.GetType($@"{typeName}, {assemblyName}");
    }
}
}
