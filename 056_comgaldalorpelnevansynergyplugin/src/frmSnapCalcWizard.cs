using System.Windows.Forms;
using Microsoft.VisualBasic;
using com.galdalor.pelnevan.synergy.plugin.interfaces;
using com.galdalor.pelnevan.synergy.plugin;
using View.Resources;

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	partial class frmSnapCalcWizard : System.Windows.Forms.UserControl
	{
	}
}
