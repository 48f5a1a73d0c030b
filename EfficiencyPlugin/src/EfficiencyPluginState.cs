/*
 * What the plug-in keeps between sessions and starts from: the engine in the plug-in state (binary,
 * base64) and the workload types the engine sizes (it treats every workload as a generic one).
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;

namespace GaldaLor.Synergy.EfficiencyPlugin
{
    public static class EfficiencyPluginState
    {
        public static IUseCaseFactory[] MakeUseCaseFactories()
        {
            return new IUseCaseFactory[]
            {
                new UseCaseFactory("File Sharing", name => new FileSharingUseCase()),
                new UseCaseFactory("Generic", name => new GenericUseCase()),
            };
        }

        public static string SerializeEngine(EfficiencyEngine engine)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, engine);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>The engine kept in the plug-in state, with its change tracking attached again; null when none is kept.</summary>
        public static EfficiencyEngine LoadEngine(string state)
        {
            if (string.IsNullOrEmpty(state))
            {
                return null;
            }
            using (var stream = new MemoryStream(Convert.FromBase64String(state)))
            {
                var engine = (EfficiencyEngine)new BinaryFormatter().Deserialize(stream);
                engine.AttachPropertyChangedEvent();
                engine.AttachOptionsPropertyChangedEventHandler();
                return engine;
            }
        }

    }
}
