/*
 * Delegate type for start-wizard handlers, whose arguments arrive as a StartWizardEventArgs rather
 * than plain EventArgs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public delegate void StartWizardEventHandler(Object sender, StartWizardEventArgs e);
}
