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
                PaintEventHandler handler = gbStep4_Paint;
                if (_gbStep4 != null)
                {
                    _gbStep4.Paint -= handler;
                }
                _gbStep4 = value;
                if (_gbStep4 != null)
                {
                    _gbStep4.Paint += handler;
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
                PaintEventHandler handler = gbStep5_Paint;
                if (_gbStep5 != null)
                {
                    _gbStep5.Paint -= handler;
                }
                _gbStep5 = value;
                if (_gbStep5 != null)
                {
                    _gbStep5.Paint += handler;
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
                System.EventHandler handler = nudTCPWindowSizeBytes_ValueChanged;
                if (_nudWindowSizeBytes != null)
                {
                    _nudWindowSizeBytes.ValueChanged -= handler;
                }
                _nudWindowSizeBytes = value;
                if (_nudWindowSizeBytes != null)
                {
                    _nudWindowSizeBytes.ValueChanged += handler;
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
                System.EventHandler handler = nudPacketLoss_ValueChanged;
                if (_nudPacketLossPercent != null)
                {
                    _nudPacketLossPercent.ValueChanged -= handler;
                }
                _nudPacketLossPercent = value;
                if (_nudPacketLossPercent != null)
                {
                    _nudPacketLossPercent.ValueChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.NumericUpDown nudNetworkLatencymsec {
            get { return _nudNetworkLatencymsec; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = nudNetworkLatency_ValueChanged;
                if (_nudNetworkLatencymsec != null)
                {
                    _nudNetworkLatencymsec.ValueChanged -= handler;
                }
                _nudNetworkLatencymsec = value;
                if (_nudNetworkLatencymsec != null)
                {
                    _nudNetworkLatencymsec.ValueChanged += handler;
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
                System.EventHandler handler = cbDataSetSizeUnitOfMeasure_SelectedIndexChanged;
                if (_cbDataSetSizeUnitOfMeasure != null)
                {
                    _cbDataSetSizeUnitOfMeasure.SelectedIndexChanged -= handler;
                }
                _cbDataSetSizeUnitOfMeasure = value;
                if (_cbDataSetSizeUnitOfMeasure != null)
                {
                    _cbDataSetSizeUnitOfMeasure.SelectedIndexChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.NumericUpDown nudAvailableBandwidthPercent {
            get { return _nudAvailableBandwidthPercent; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = nudLinkUtilization_ValueChanged;
                if (_nudAvailableBandwidthPercent != null)
                {
                    _nudAvailableBandwidthPercent.ValueChanged -= handler;
                }
                _nudAvailableBandwidthPercent = value;
                if (_nudAvailableBandwidthPercent != null)
                {
                    _nudAvailableBandwidthPercent.ValueChanged += handler;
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
                System.EventHandler handler = nudStep3BandwidthMBpsec_ValueChanged;
                if (_nudEffectiveMBps != null)
                {
                    _nudEffectiveMBps.ValueChanged -= handler;
                }
                _nudEffectiveMBps = value;
                if (_nudEffectiveMBps != null)
                {
                    _nudEffectiveMBps.ValueChanged += handler;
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
                PaintEventHandler handler = Results_Paint;
                if (_Results != null)
                {
                    _Results.Paint -= handler;
                }
                _Results = value;
                if (_Results != null)
                {
                    _Results.Paint += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.NumericUpDown nudLatencyPacketLossMBps { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual global::System.Windows.Forms.RadioButton rbWindowSize2MB {
            get { return _rbWindowSize2MB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = rbSnapVault2MB_CheckedChanged;
                if (_rbWindowSize2MB != null)
                {
                    _rbWindowSize2MB.CheckedChanged -= handler;
                }
                _rbWindowSize2MB = value;
                if (_rbWindowSize2MB != null)
                {
                    _rbWindowSize2MB.CheckedChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbWindowSize14MB {
            get { return _rbWindowSize14MB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = rbSnapMirror14MB_CheckedChanged;
                if (_rbWindowSize14MB != null)
                {
                    _rbWindowSize14MB.CheckedChanged -= handler;
                }
                _rbWindowSize14MB = value;
                if (_rbWindowSize14MB != null)
                {
                    _rbWindowSize14MB.CheckedChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbWindowSize7MB {
            get { return _rbWindowSize7MB; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = rbSnapMirror7MB_CheckedChanged;
                if (_rbWindowSize7MB != null)
                {
                    _rbWindowSize7MB.CheckedChanged -= handler;
                }
                _rbWindowSize7MB = value;
                if (_rbWindowSize7MB != null)
                {
                    _rbWindowSize7MB.CheckedChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbWindowSizeCustom {
            get { return _rbWindowSizeCustom; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = rbCustomWindowSize_CheckedChanged;
                if (_rbWindowSizeCustom != null)
                {
                    _rbWindowSizeCustom.CheckedChanged -= handler;
                }
                _rbWindowSizeCustom = value;
                if (_rbWindowSizeCustom != null)
                {
                    _rbWindowSizeCustom.CheckedChanged += handler;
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
                System.EventHandler handler = HandleControlValueChanged;
                if (_cbReplicationTechnologyOperatingSystem != null)
                {
                    _cbReplicationTechnologyOperatingSystem.SelectedIndexChanged -= handler;
                }
                _cbReplicationTechnologyOperatingSystem = value;
                if (_cbReplicationTechnologyOperatingSystem != null)
                {
                    _cbReplicationTechnologyOperatingSystem.SelectedIndexChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbReplicationTechnologyVolumeSnapMirror {
            get { return _rbReplicationTechnologyVolumeSnapMirror; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = HandleControlValueChanged;
                if (_rbReplicationTechnologyVolumeSnapMirror != null)
                {
                    _rbReplicationTechnologyVolumeSnapMirror.CheckedChanged -= handler;
                }
                _rbReplicationTechnologyVolumeSnapMirror = value;
                if (_rbReplicationTechnologyVolumeSnapMirror != null)
                {
                    _rbReplicationTechnologyVolumeSnapMirror.CheckedChanged += handler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.RadioButton rbReplicationTechnologySnapVault {
            get { return _rbReplicationTechnologySnapVault; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = HandleControlValueChanged;
                if (_rbReplicationTechnologySnapVault != null)
                {
                    _rbReplicationTechnologySnapVault.CheckedChanged -= handler;
                }
                _rbReplicationTechnologySnapVault = value;
                if (_rbReplicationTechnologySnapVault != null)
                {
                    _rbReplicationTechnologySnapVault.CheckedChanged += handler;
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
                System.EventHandler handler = HandleControlValueChanged;
                if (_rbReplicationTechnologyQtreeSnapMirror != null)
                {
                    _rbReplicationTechnologyQtreeSnapMirror.CheckedChanged -= handler;
                }
                _rbReplicationTechnologyQtreeSnapMirror = value;
                if (_rbReplicationTechnologyQtreeSnapMirror != null)
                {
                    _rbReplicationTechnologyQtreeSnapMirror.CheckedChanged += handler;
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
