/*
 * Delegate type for export-to-file handlers, taking a sender and plain EventArgs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public delegate void ExportToFileEventHandler(Object sender, EventArgs e);
}
