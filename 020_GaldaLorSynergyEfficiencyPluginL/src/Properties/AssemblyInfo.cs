// The plug-in's start creates the engine through its internal constructor.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GaldaLor.Synergy.EfficiencyPlugin")]
