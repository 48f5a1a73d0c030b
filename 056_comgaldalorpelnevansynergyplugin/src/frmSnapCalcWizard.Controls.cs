/*
 * Exposes the wizard's child controls as internal virtual properties, so the rest of the class
 * reaches every control through a property rather than a raw field. Each getter returns the stored
 * reference without taking a lock. Each setter is marked Synchronized, which for an instance
 * member locks this instance while the assignment runs. Properties for controls whose events the
 * wizard reacts to also move an event subscription. On each assignment they detach the wizard's
 * handler from the control being replaced and attach it to the new one, so the subscription always
 * follows whatever control the property currently holds.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dundas.Gauges.WinControl;
using Syncfusion.Windows.Forms.Tools;


namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    public partial class frmSnapCalcWizard : UserControl
    {
        /// <summary>
        /// Plain storage property: the setter stores the reference and attaches no handler, so
        /// replacing the tooltip changes nothing beyond which object this property returns. Most of
        /// the labels, picture boxes and group boxes below follow the same pattern.
        /// </summary>
        internal virtual ToolTip ToolTip1
        {
            get
            {
                return _ToolTip1;
            }

            // Synchronized on an instance setter locks this object, so two threads assigning any
            // Synchronized member of the same wizard run one after the other. The getter carries
            // no attribute and reads the field without waiting for that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolTip1 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a label; assigning it only swaps the stored reference.
        /// </summary>
        internal virtual Label lblCapacityWizardStep
        {
            get
            {
                return _lblCapacityWizardStep;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblCapacityWizardStep = value;
            }
        }

        /// <summary>
        /// Plain storage property for a group box; no Paint or layout event is hooked here, unlike
        /// the gbStep3 setter further down.
        /// </summary>
        internal virtual GroupBox GroupBox7
        {
            get
            {
                return _GroupBox7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox7 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a picture box; the setter hooks no Click or other event.
        /// </summary>
        internal virtual PictureBox pbNetCalculationCheckMark
        {
            get
            {
                return _pbNetCalculationCheckMark;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbNetCalculationCheckMark = value;
            }
        }

        internal virtual Label lblNetTransferTimeIgnoringPacketlossSeconds
        {
            get
            {
                return _lblNetTransferTimeIgnoringPacketlossSeconds;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetTransferTimeIgnoringPacketlossSeconds = value;
            }
        }

        internal virtual Label lblNetCalculation
        {
            get
            {
                return _lblNetCalculation;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetCalculation = value;
            }
        }

        internal virtual PictureBox pbNetworkTypeSelectedCheckMark
        {
            get
            {
                return _pbNetworkTypeSelectedCheckMark;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbNetworkTypeSelectedCheckMark = value;
            }
        }

        /// <summary>
        /// Plain storage property; replacing this picture box leaves no handler behind on the old
        /// one because none was ever attached.
        /// </summary>
        internal virtual PictureBox pbTransferSizeSelectedCheckMark
        {
            get
            {
                return _pbTransferSizeSelectedCheckMark;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbTransferSizeSelectedCheckMark = value;
            }
        }

        internal virtual PictureBox pbNetworkQualitySelectedCheckMark
        {
            get
            {
                return _pbNetworkQualitySelectedCheckMark;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbNetworkQualitySelectedCheckMark = value;
            }
        }

        internal virtual Label lblTransferSize
        {
            get
            {
                return _lblTransferSize;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTransferSize = value;
            }
        }

        internal virtual Label lblNetworkLatency
        {
            get
            {
                return _lblNetworkLatency;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetworkLatency = value;
            }
        }

        internal virtual Label lblDataSetSize
        {
            get
            {
                return _lblDataSetSize;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblDataSetSize = value;
            }
        }

        internal virtual Label lblTransferSizeSelected
        {
            get
            {
                return _lblTransferSizeSelected;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTransferSizeSelected = value;
            }
        }

        internal virtual Label lblWindowSizeBytes
        {
            get
            {
                return _lblWindowSizeBytes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWindowSizeBytes = value;
            }
        }

        internal virtual Label lblNetworkQualitySelected
        {
            get
            {
                return _lblNetworkQualitySelected;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetworkQualitySelected = value;
            }
        }

        internal virtual Label lblNetworkType
        {
            get
            {
                return _lblNetworkType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetworkType = value;
            }
        }

        internal virtual Label lblNetworkTypeSelected
        {
            get
            {
                return _lblNetworkTypeSelected;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetworkTypeSelected = value;
            }
        }

        internal virtual Label Label56
        {
            get
            {
                return _Label56;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label56 = value;
            }
        }

        /// <summary>
        /// Plain storage property for the first step's group box; only gbStep3 among the step boxes
        /// shown here has a handler wired in its setter.
        /// </summary>
        internal virtual GroupBox gbStep1
        {
            get
            {
                return _gbStep1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gbStep1 = value;
            }
        }

        internal virtual FlowLayoutPanel FlowLayoutPanel1
        {
            get
            {
                return _FlowLayoutPanel1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _FlowLayoutPanel1 = value;
            }
        }

        internal virtual Label Label57
        {
            get
            {
                return _Label57;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label57 = value;
            }
        }

        internal virtual PictureBox pbStep1Help1
        {
            get
            {
                return _pbStep1Help1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbStep1Help1 = value;
            }
        }

        internal virtual Label Label58
        {
            get
            {
                return _Label58;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label58 = value;
            }
        }

        /// <summary>
        /// Plain storage property: unlike clPreviousStep and clNextStep, this button's setter
        /// attaches no Click handler.
        /// </summary>
        internal virtual Button clStep1NextStep
        {
            get
            {
                return _clStep1NextStep;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _clStep1NextStep = value;
            }
        }

        internal virtual Label Label59
        {
            get
            {
                return _Label59;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label59 = value;
            }
        }

        internal virtual Label Label60
        {
            get
            {
                return _Label60;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label60 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a picture box; the setter stores the reference only.
        /// </summary>
        internal virtual PictureBox pbMagicWand
        {
            get
            {
                return _pbMagicWand;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbMagicWand = value;
            }
        }

        internal virtual Label Label61
        {
            get
            {
                return _Label61;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label61 = value;
            }
        }

        internal virtual Label Label62
        {
            get
            {
                return _Label62;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label62 = value;
            }
        }

        internal virtual GroupBox GroupBox9
        {
            get
            {
                return _GroupBox9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox9 = value;
            }
        }

        /// <summary>
        /// Button property whose setter keeps clPreviousStep_Click subscribed to whichever button
        /// is currently assigned.
        /// </summary>
        internal virtual Button clPreviousStep
        {
            get
            {
                return _clPreviousStep;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate is built on each call. Removal still works because EventHandler
                // delegates compare equal when they wrap the same method on the same target, so
                // this instance matches the one added by the previous assignment.
                EventHandler handler = new EventHandler(clPreviousStep_Click);
                // Unhook from the outgoing button before the field is overwritten; once the field
                // changes, the old button is out of reach and would keep calling
                // clPreviousStep_Click when clicked. On the first assignment the field is still
                // null, so nothing is removed.
                if (_clPreviousStep != null)
                {
                    _clPreviousStep.Click -= handler;
                }

                // Trace: assign button A, then B. First call: the field is null, so nothing is
                // removed; the field becomes A and the handler is added to A. Second call: the
                // handler is removed from A, the field becomes B and it is added to B. Clicking A
                // no longer runs the handler.
                _clPreviousStep = value;
                // Assigning null unhooks the old button and skips this attach, leaving no
                // subscription. Assigning the same button again removes and re-adds the handler,
                // so it still fires once per click instead of twice.
                if (_clPreviousStep != null)
                {
                    _clPreviousStep.Click += handler;
                }
            }
        }

        internal virtual Button clNextStep
        {
            get
            {
                return _clNextStep;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same rewiring as clPreviousStep, for clNextStep_Click: detach from the old
                // button, store the new one, then attach to it.
                EventHandler handler = new EventHandler(clNextStep_Click);
                if (_clNextStep != null)
                {
                    _clNextStep.Click -= handler;
                }

                // The field is written only after the detach above, for the same reason as in
                // clPreviousStep: the old reference must still be held while it is unhooked.
                _clNextStep = value;
                if (_clNextStep != null)
                {
                    _clNextStep.Click += handler;
                }
            }
        }

        /// <summary>
        /// Plain storage property for a Dundas GaugeContainer; the setter stores the reference and
        /// subscribes to no gauge events.
        /// </summary>
        internal virtual GaugeContainer gcThroughputIgnoringPacketlossKBps
        {
            get
            {
                return _gcThroughputIgnoringPacketlossKBps;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcThroughputIgnoringPacketlossKBps = value;
            }
        }

        internal virtual Label Label28
        {
            get
            {
                return _Label28;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label28 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a gauge container; the hours, minutes, seconds and days
        /// gauges that follow share this shape.
        /// </summary>
        internal virtual GaugeContainer gcTimeIgnoringPacketlossHours
        {
            get
            {
                return _gcTimeIgnoringPacketlossHours;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeIgnoringPacketlossHours = value;
            }
        }

        internal virtual Label Label35
        {
            get
            {
                return _Label35;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label35 = value;
            }
        }

        internal virtual GaugeContainer gcTimeIgnoringPacketlossMinutes
        {
            get
            {
                return _gcTimeIgnoringPacketlossMinutes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeIgnoringPacketlossMinutes = value;
            }
        }

        internal virtual Label Label29
        {
            get
            {
                return _Label29;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label29 = value;
            }
        }

        internal virtual Label Label31
        {
            get
            {
                return _Label31;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label31 = value;
            }
        }

        internal virtual GaugeContainer gcTimeIgnoringPacketlossSeconds
        {
            get
            {
                return _gcTimeIgnoringPacketlossSeconds;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeIgnoringPacketlossSeconds = value;
            }
        }

        internal virtual Label lblTransferTimeDays
        {
            get
            {
                return _lblTransferTimeDays;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTransferTimeDays = value;
            }
        }

        /// <summary>
        /// Plain storage property for the days gauge container; nothing is hooked.
        /// </summary>
        internal virtual GaugeContainer gcTimeIgnoringPacketlossDays
        {
            get
            {
                return _gcTimeIgnoringPacketlossDays;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeIgnoringPacketlossDays = value;
            }
        }

        internal virtual Label Label39
        {
            get
            {
                return _Label39;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label39 = value;
            }
        }

        /// <summary>
        /// Numeric input property whose setter attaches nudTransferSizeBytes_ValueChanged, the
        /// handler name as it stands, to the ValueChanged event.
        /// </summary>
        internal virtual NumericUpDown nudNetTransferSize
        {
            get
            {
                return _nudNetTransferSize;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // ValueChanged is raised whenever Value changes, whether from the user or from
                // code, so any code that sets Value on the assigned control also runs this
                // handler.
                EventHandler handler = new EventHandler(nudTransferSizeBytes_ValueChanged);
                if (_nudNetTransferSize != null)
                {
                    // Detach from the previous control before overwriting the field, so a replaced
                    // numeric box stops driving the handler.
                    _nudNetTransferSize.ValueChanged -= handler;
                }

                _nudNetTransferSize = value;
                if (_nudNetTransferSize != null)
                {
                    // Attach only when a control was assigned; a null value leaves the property
                    // without any subscription.
                    _nudNetTransferSize.ValueChanged += handler;
                }
            }
        }

        internal virtual Label Label19
        {
            get
            {
                return _Label19;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label19 = value;
            }
        }

        internal virtual Label lblTransferSizeUnitOfMeasure
        {
            get
            {
                return _lblTransferSizeUnitOfMeasure;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTransferSizeUnitOfMeasure = value;
            }
        }

        /// <summary>
        /// Numeric input property that keeps nudDailyRateOfChangePercent_ValueChanged subscribed to
        /// the assigned control, following the same detach, store, attach order.
        /// </summary>
        internal virtual NumericUpDown nudDailyRateOfChangePercent
        {
            get
            {
                return _nudDailyRateOfChangePercent;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(nudDailyRateOfChangePercent_ValueChanged);
                if (_nudDailyRateOfChangePercent != null)
                {
                    _nudDailyRateOfChangePercent.ValueChanged -= handler;
                }

                // Storing between the remove and the add keeps exactly one subscription, on the
                // control the property now holds.
                _nudDailyRateOfChangePercent = value;
                if (_nudDailyRateOfChangePercent != null)
                {
                    _nudDailyRateOfChangePercent.ValueChanged += handler;
                }
            }
        }

        /// <summary>
        /// Plain storage property: the setter stores the numeric box and attaches no ValueChanged
        /// handler.
        /// </summary>
        internal virtual NumericUpDown nudChangeRatePerDayHrPerDay
        {
            get
            {
                return _nudChangeRatePerDayHrPerDay;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _nudChangeRatePerDayHrPerDay = value;
            }
        }

        /// <summary>
        /// Plain storage property for a numeric box; no handler is attached here either.
        /// </summary>
        internal virtual NumericUpDown nudReplicationFreqMin
        {
            get
            {
                return _nudReplicationFreqMin;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _nudReplicationFreqMin = value;
            }
        }

        /// <summary>
        /// Numeric input property that keeps nudDatasetSizeBytes_ValueChanged on the assigned
        /// control.
        /// </summary>
        internal virtual NumericUpDown nudDatasetSize
        {
            get
            {
                return _nudDatasetSize;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // As in the other setters, the delegate is rebuilt on each call and still removes
                // the earlier subscription, because the two delegates wrap the same method on the
                // same instance.
                EventHandler handler = new EventHandler(nudDatasetSizeBytes_ValueChanged);
                if (_nudDatasetSize != null)
                {
                    _nudDatasetSize.ValueChanged -= handler;
                }

                // Trace: reassigning the same control removes and re-adds the handler, so one
                // change to Value still triggers a single call.
                _nudDatasetSize = value;
                if (_nudDatasetSize != null)
                {
                    _nudDatasetSize.ValueChanged += handler;
                }
            }
        }

        internal virtual Label Label11
        {
            get
            {
                return _Label11;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label11 = value;
            }
        }

        internal virtual Label Label10
        {
            get
            {
                return _Label10;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label10 = value;
            }
        }

        internal virtual Label Label9
        {
            get
            {
                return _Label9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label9 = value;
            }
        }

        internal virtual Label Label6
        {
            get
            {
                return _Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        internal virtual Label Label5
        {
            get
            {
                return _Label5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        internal virtual Label Label7
        {
            get
            {
                return _Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }

        internal virtual Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        internal virtual Label Label63
        {
            get
            {
                return _Label63;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label63 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a picture box; nothing is hooked in this setter.
        /// </summary>
        internal virtual PictureBox pbStep2Help1
        {
            get
            {
                return _pbStep2Help1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pbStep2Help1 = value;
            }
        }

        internal virtual Label Label64
        {
            get
            {
                return _Label64;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label64 = value;
            }
        }

        internal virtual Label Label65
        {
            get
            {
                return _Label65;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label65 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a button; the setter stores the reference and attaches no
        /// Click handler.
        /// </summary>
        internal virtual Button clCapacityDown
        {
            get
            {
                return _clCapacityDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _clCapacityDown = value;
            }
        }

        internal virtual Button clCapacityUp
        {
            get
            {
                return _clCapacityUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _clCapacityUp = value;
            }
        }

        internal virtual Label Label66
        {
            get
            {
                return _Label66;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label66 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a gauge container; the setter stores the reference only.
        /// </summary>
        internal virtual GaugeContainer gcLinearCapacity
        {
            get
            {
                return _gcLinearCapacity;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcLinearCapacity = value;
            }
        }

        internal virtual GaugeContainer gcCapacity
        {
            get
            {
                return _gcCapacity;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcCapacity = value;
            }
        }


        /// <summary>
        /// Group box property whose setter attaches gbStep3_Paint to the Paint event of the
        /// assigned box.
        /// </summary>
        internal virtual GroupBox gbStep3
        {
            get
            {
                return _gbStep3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // PaintEventHandler matches the Paint event's signature, which passes
                // PaintEventArgs carrying the Graphics object to draw with.
                PaintEventHandler handler = new PaintEventHandler(gbStep3_Paint);
                if (_gbStep3 != null)
                {
                    // Remove from the outgoing box first, so a replaced group box no longer runs
                    // gbStep3_Paint each time it repaints.
                    _gbStep3.Paint -= handler;
                }

                _gbStep3 = value;
                if (_gbStep3 != null)
                {
                    // From here on gbStep3_Paint runs whenever the new box repaints, which can be
                    // many times, for example after resizing or after being covered and uncovered.
                    _gbStep3.Paint += handler;
                }
            }
        }

        internal virtual Label Label69
        {
            get
            {
                return _Label69;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label69 = value;
            }
        }

        internal virtual Label Label70
        {
            get
            {
                return _Label70;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label70 = value;
            }
        }

        internal virtual Label Label67
        {
            get
            {
                return _Label67;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label67 = value;
            }
        }

        /// <summary>
        /// Property for a Syncfusion TextBoxExt whose setter keeps
        /// tbBandwidthTypeDescription_KeyDown subscribed to the assigned text box.
        /// </summary>
        internal virtual TextBoxExt tbBandwidthTypeDescription
        {
            get
            {
                return _tbBandwidthTypeDescription;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // KeyEventHandler matches KeyDown, whose KeyEventArgs exposes the pressed key and
                // lets the handler mark the key as handled.
                KeyEventHandler handler = new KeyEventHandler(tbBandwidthTypeDescription_KeyDown);
                if (_tbBandwidthTypeDescription != null)
                {
                    // Detach from the old text box before the field changes, so its key presses
                    // stop reaching the handler.
                    _tbBandwidthTypeDescription.KeyDown -= handler;
                }

                _tbBandwidthTypeDescription = value;
                if (_tbBandwidthTypeDescription != null)
                {
                    // Attach to the new text box only when one was assigned; a null value leaves
                    // no subscription.
                    _tbBandwidthTypeDescription.KeyDown += handler;
                }
            }
        }

        internal virtual Label Label26
        {
            get
            {
                return _Label26;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label26 = value;
            }
        }

        /// <summary>
        /// Combo box property wiring cbPredefinedBandwidthLookUp_SelectedIndexChanged, the handler
        /// name as it stands, to the assigned box.
        /// </summary>
        internal virtual ComboBox cbDefinedBandwidthLookUp
        {
            get
            {
                return _cbDefinedBandwidthLookUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // SelectedIndexChanged fires when the selected index changes, both from the user
                // and when code sets SelectedIndex, so setting it from code also runs this
                // handler.
                EventHandler handler = new EventHandler(cbPredefinedBandwidthLookUp_SelectedIndexChanged);
                if (_cbDefinedBandwidthLookUp != null)
                {
                    _cbDefinedBandwidthLookUp.SelectedIndexChanged -= handler;
                }

                // The field changes only after the old box has been unhooked, keeping one
                // subscription on the current box.
                _cbDefinedBandwidthLookUp = value;
                if (_cbDefinedBandwidthLookUp != null)
                {
                    _cbDefinedBandwidthLookUp.SelectedIndexChanged += handler;
                }
            }
        }

        internal virtual Label Label14
        {
            get
            {
                return _Label14;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label14 = value;
            }
        }

        /// <summary>
        /// Combo box property that keeps cbPredefinedBandwidth_SelectedIndexChanged on whichever
        /// box it holds.
        /// </summary>
        internal virtual ComboBox cbDefinedBandwidth
        {
            get
            {
                return _cbDefinedBandwidth;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same delegate-equality rule as the other setters: the new delegate removes the
                // one added on the previous assignment because both wrap the same method on this
                // instance.
                EventHandler handler = new EventHandler(cbPredefinedBandwidth_SelectedIndexChanged);
                if (_cbDefinedBandwidth != null)
                {
                    _cbDefinedBandwidth.SelectedIndexChanged -= handler;
                }

                _cbDefinedBandwidth = value;
                if (_cbDefinedBandwidth != null)
                {
                    _cbDefinedBandwidth.SelectedIndexChanged += handler;
                }
            }
        }

        /// <summary>
        /// Radio button property that keeps rbPredefinedBandwidth_CheckedChanged subscribed to the
        /// assigned button.
        /// </summary>
        internal virtual RadioButton rbDefinedBandwidthType
        {
            get
            {
                return _rbDefinedBandwidthType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // CheckedChanged fires whenever Checked changes in either direction, so the
                // handler runs both when this button becomes checked and when it becomes
                // unchecked.
                EventHandler handler = new EventHandler(rbPredefinedBandwidth_CheckedChanged);
                if (_rbDefinedBandwidthType != null)
                {
                    _rbDefinedBandwidthType.CheckedChanged -= handler;
                }

                // Store the new button only after unhooking the old one; otherwise toggling the
                // old button would still reach the handler.
                _rbDefinedBandwidthType = value;

                if (_rbDefinedBandwidthType != null)
                {
                    _rbDefinedBandwidthType.CheckedChanged += handler;
                }
            }
        }

        /// <summary>
        /// Radio button property that keeps rbCustomBandwidth_CheckedChanged on the assigned
        /// button, using the same detach, store, attach order.
        /// </summary>
        internal virtual RadioButton rbCustomBandwidthType
        {
            get
            {
                return _rbCustomBandwidthType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // As with the other radio button, CheckedChanged runs this handler on both
                // checking and unchecking, so it can read Checked to tell the two apart.
                EventHandler handler = new EventHandler(rbCustomBandwidth_CheckedChanged);
                if (_rbCustomBandwidthType != null)
                {
                    _rbCustomBandwidthType.CheckedChanged -= handler;
                }

                _rbCustomBandwidthType = value;

                // A null value leaves the property with no subscription.
                if (_rbCustomBandwidthType != null)
                {
                    _rbCustomBandwidthType.CheckedChanged += handler;
                }
            }
        }

        /// <summary>
        /// Numeric input property that keeps nudBandwidthMbPerSec_ValueChanged on the assigned
        /// control.
        /// </summary>
        internal virtual NumericUpDown nudStartingBandwidthMbps
        {
            get
            {
                return _nudStartingBandwidthMbps;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // ValueChanged also fires when code sets Value, so assigning Value elsewhere runs
                // this handler as well.
                EventHandler handler = new EventHandler(nudBandwidthMbPerSec_ValueChanged);
                if (_nudStartingBandwidthMbps != null)
                {
                    _nudStartingBandwidthMbps.ValueChanged -= handler;
                }

                // Trace: swap box A for B. The handler is removed from A, the field becomes B and
                // the handler is added to B, so only B's changes reach it.
                _nudStartingBandwidthMbps = value;
                if (_nudStartingBandwidthMbps != null)
                {
                    _nudStartingBandwidthMbps.ValueChanged += handler;
                }
            }
        }

        /// <summary>
        /// Plain storage property for a label; assigning it only swaps the stored reference.
        /// </summary>
        internal virtual Label lblStartingBandwidthUnits
        {
            get
            {
                return _lblStartingBandwidthUnits;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblStartingBandwidthUnits = value;
            }
        }

        /// <summary>
        /// Plain storage property for a group box; no Paint handler is attached, unlike gbStep3.
        /// </summary>
        internal virtual GroupBox gbStep7
        {
            get
            {
                return _gbStep7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gbStep7 = value;
            }
        }

        internal virtual GroupBox GroupBox11
        {
            get
            {
                return _GroupBox11;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox11 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a button; the setter stores the reference only.
        /// </summary>
        internal virtual Button clCopyToMyPortfolio
        {
            get
            {
                return _clCopyToMyPortfolio;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _clCopyToMyPortfolio = value;
            }
        }

        /// <summary>
        /// Button property that keeps clNothingDiscardResults_Click subscribed to the assigned
        /// button.
        /// </summary>
        internal virtual Button clNothingDiscardResults
        {
            get
            {
                return _clNothingDiscardResults;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The delegate is rebuilt on each call; it still removes the earlier one because
                // both wrap the same method on this instance.
                EventHandler handler = new EventHandler(clNothingDiscardResults_Click);
                if (_clNothingDiscardResults != null)
                {
                    _clNothingDiscardResults.Click -= handler;
                }

                // Overwrite only after detaching, so a replaced button cannot keep triggering the
                // handler.
                _clNothingDiscardResults = value;
                if (_clNothingDiscardResults != null)
                {
                    // Attach only when a button was assigned; assigning null ends the
                    // subscription.
                    _clNothingDiscardResults.Click += handler;
                }
            }
        }

        internal virtual Label Label71
        {
            get
            {
                return _Label71;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label71 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a picture box; nothing is hooked.
        /// </summary>
        internal virtual PictureBox PictureBox1
        {
            get
            {
                return _PictureBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        internal virtual Label lblStep7
        {
            get
            {
                return _lblStep7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblStep7 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a group box; the setter stores the reference only.
        /// </summary>
        internal virtual GroupBox gbStep6
        {
            get
            {
                return _gbStep6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gbStep6 = value;
            }
        }

        /// <summary>
        /// Plain storage property for a label, with the same Synchronized setter as the rest.
        /// </summary>
        internal virtual Label Label87
        {
            get
            {
                return _Label87;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label87 = value;
            }
        }
    }
}
