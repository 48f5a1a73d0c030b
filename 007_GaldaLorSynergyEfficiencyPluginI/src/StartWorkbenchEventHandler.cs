using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    //Used to raise an event that results in the selection of a use case instance to be edited in the workbench.
    public delegate void StartWorkbenchEventHandler(Object sender, EventArgs e);
}
