using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSnapCalcWizard : global::System.Windows.Forms.UserControl
    {
        internal virtual global::System.Windows.Forms.GroupBox gbStep4 {
            get { return _gbStep4; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                PaintEventHandler obj = gbStep4_Paint;
                if (_gbStep4 != null)
                {
                    _gbStep4.Paint -= obj;
                }
                _gbStep4 = value;
                if (_gbStep4 != null)
                {
                    _gbStep4.Paint += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label78 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label79 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.GroupBox gbStep5 {
            get { return _gbStep5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                PaintEventHandler obj = gbStep5_Paint;
                if (_gbStep5 != null)
                {
                    _gbStep5.Paint -= obj;
                }
                _gbStep5 = value;
                if (_gbStep5 != null)
                {
                    _gbStep5.Paint += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label68 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label73 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudWindowSizeBytes {
            get { return _nudWindowSizeBytes; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nudTCPWindowSizeBytes_ValueChanged;
                if (_nudWindowSizeBytes != null)
                {
                    _nudWindowSizeBytes.ValueChanged -= obj;
                }
                _nudWindowSizeBytes = value;
                if (_nudWindowSizeBytes != null)
                {
                    _nudWindowSizeBytes.ValueChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label20 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label21 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label75 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label2 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudPacketLossPercent {
            get { return _nudPacketLossPercent; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nudPacketLoss_ValueChanged;
                if (_nudPacketLossPercent != null)
                {
                    _nudPacketLossPercent.ValueChanged -= obj;
                }
                _nudPacketLossPercent = value;
                if (_nudPacketLossPercent != null)
                {
                    _nudPacketLossPercent.ValueChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.NumericUpDown nudNetworkLatencymsec {
            get { return _nudNetworkLatencymsec; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nudNetworkLatency_ValueChanged;
                if (_nudNetworkLatencymsec != null)
                {
                    _nudNetworkLatencymsec.ValueChanged -= obj;
                }
                _nudNetworkLatencymsec = value;
                if (_nudNetworkLatencymsec != null)
                {
                    _nudNetworkLatencymsec.ValueChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label3 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label18 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label25 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label27 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label lblPacketLoss { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.ComboBox cbDataSetSizeUnitOfMeasure {
            get { return _cbDataSetSizeUnitOfMeasure; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = cbDataSetSizeUnitOfMeasure_SelectedIndexChanged;
                if (_cbDataSetSizeUnitOfMeasure != null)
                {
                    _cbDataSetSizeUnitOfMeasure.SelectedIndexChanged -= obj;
                }
                _cbDataSetSizeUnitOfMeasure = value;
                if (_cbDataSetSizeUnitOfMeasure != null)
                {
                    _cbDataSetSizeUnitOfMeasure.SelectedIndexChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.NumericUpDown nudAvailableBandwidthPercent {
            get { return _nudAvailableBandwidthPercent; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nudLinkUtilization_ValueChanged;
                if (_nudAvailableBandwidthPercent != null)
                {
                    _nudAvailableBandwidthPercent.ValueChanged -= obj;
                }
                _nudAvailableBandwidthPercent = value;
                if (_nudAvailableBandwidthPercent != null)
                {
                    _nudAvailableBandwidthPercent.ValueChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label8 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label37 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label lblAvailableBandwidthPercent { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudConvertedKBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label17 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudConvertedMBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label15 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label22 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label23 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudEffectiveMBps {
            get { return _nudEffectiveMBps; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nudStep3BandwidthMBpsec_ValueChanged;
                if (_nudEffectiveMBps != null)
                {
                    _nudEffectiveMBps.ValueChanged -= obj;
                }
                _nudEffectiveMBps = value;
                if (_nudEffectiveMBps != null)
                {
                    _nudEffectiveMBps.ValueChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label38 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudEffectiveKBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label41 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.NumericUpDown nudLatencyMBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label42 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::Dundas.Gauges.WinControl.GaugeContainer gcThroughputIgnoringPacketlossMBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label44 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label48 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::Syncfusion.Windows.Forms.Tools.TabControlAdv TabControlAdv1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::Syncfusion.Windows.Forms.Tools.TabPageAdv Results {
            get { return _Results; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                PaintEventHandler obj = Results_Paint;
                if (_Results != null)
                {
                    _Results.Paint -= obj;
                }
                _Results = value;
                if (_Results != null)
                {
                    _Results.Paint += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.NumericUpDown nudLatencyPacketLossMBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.RadioButton rbWindowSize2MB {
            get { return _rbWindowSize2MB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = rbSnapVault2MB_CheckedChanged;
                if (_rbWindowSize2MB != null)
                {
                    _rbWindowSize2MB.CheckedChanged -= obj;
                }
                _rbWindowSize2MB = value;
                if (_rbWindowSize2MB != null)
                {
                    _rbWindowSize2MB.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbWindowSize14MB {
            get { return _rbWindowSize14MB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = rbSnapMirror14MB_CheckedChanged;
                if (_rbWindowSize14MB != null)
                {
                    _rbWindowSize14MB.CheckedChanged -= obj;
                }
                _rbWindowSize14MB = value;
                if (_rbWindowSize14MB != null)
                {
                    _rbWindowSize14MB.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbWindowSize7MB {
            get { return _rbWindowSize7MB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = rbSnapMirror7MB_CheckedChanged;
                if (_rbWindowSize7MB != null)
                {
                    _rbWindowSize7MB.CheckedChanged -= obj;
                }
                _rbWindowSize7MB = value;
                if (_rbWindowSize7MB != null)
                {
                    _rbWindowSize7MB.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbWindowSizeCustom {
            get { return _rbWindowSizeCustom; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = rbCustomWindowSize_CheckedChanged;
                if (_rbWindowSizeCustom != null)
                {
                    _rbWindowSizeCustom.CheckedChanged -= obj;
                }
                _rbWindowSizeCustom = value;
                if (_rbWindowSizeCustom != null)
                {
                    _rbWindowSizeCustom.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label12 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label32 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label33 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label34 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label lblOperatingSystem { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label lblSnapMirrorOrSnapVault { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label lblReplicationTechnologySelected { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox pbTechnologySelectedCheckMark { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.GroupBox gbStep2 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.Label Label85 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.ComboBox cbReplicationTechnologyOperatingSystem {
            get { return _cbReplicationTechnologyOperatingSystem; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = HandleControlValueChanged;
                if (_cbReplicationTechnologyOperatingSystem != null)
                {
                    _cbReplicationTechnologyOperatingSystem.SelectedIndexChanged -= obj;
                }
                _cbReplicationTechnologyOperatingSystem = value;
                if (_cbReplicationTechnologyOperatingSystem != null)
                {
                    _cbReplicationTechnologyOperatingSystem.SelectedIndexChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbReplicationTechnologyVolumeSnapMirror {
            get { return _rbReplicationTechnologyVolumeSnapMirror; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = HandleControlValueChanged;
                if (_rbReplicationTechnologyVolumeSnapMirror != null)
                {
                    _rbReplicationTechnologyVolumeSnapMirror.CheckedChanged -= obj;
                }
                _rbReplicationTechnologyVolumeSnapMirror = value;
                if (_rbReplicationTechnologyVolumeSnapMirror != null)
                {
                    _rbReplicationTechnologyVolumeSnapMirror.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbReplicationTechnologySnapVault {
            get { return _rbReplicationTechnologySnapVault; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = HandleControlValueChanged;
                if (_rbReplicationTechnologySnapVault != null)
                {
                    _rbReplicationTechnologySnapVault.CheckedChanged -= obj;
                }
                _rbReplicationTechnologySnapVault = value;
                if (_rbReplicationTechnologySnapVault != null)
                {
                    _rbReplicationTechnologySnapVault.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label89 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label90 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label81 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label43 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::System.Windows.Forms.RadioButton rbReplicationTechnologyQtreeSnapMirror {
            get { return _rbReplicationTechnologyQtreeSnapMirror; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = HandleControlValueChanged;
                if (_rbReplicationTechnologyQtreeSnapMirror != null)
                {
                    _rbReplicationTechnologyQtreeSnapMirror.CheckedChanged -= obj;
                }
                _rbReplicationTechnologyQtreeSnapMirror = value;
                if (_rbReplicationTechnologyQtreeSnapMirror != null)
                {
                    _rbReplicationTechnologyQtreeSnapMirror.CheckedChanged += obj;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label24 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label40 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label36 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox pbFinalThroughput { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox pbWindowSize { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox2 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox5 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox8 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox7 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox9 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox pbTransferSize { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.PictureBox PictureBox10 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label46 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        internal virtual global::Dundas.Gauges.WinControl.GaugeContainer gcThroughputWithPacketlossMBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label lblThroughputWithLatencyAndPacketLoss { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label47 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label49 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label50 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.Label Label51 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::Dundas.Gauges.WinControl.GaugeContainer gcTimeWithPacketlossMinutes { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

    }
}
