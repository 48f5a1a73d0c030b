/*
 * Restores the wizard's controls from a saved portfolio node and paints connector lines,
 * arrowheads and divider lines onto the step group boxes. Rehydrate accepts a root node only when
 * its NodeType equals this plugin's Id, then runs parseUserSelections to set radio buttons, combo
 * boxes, numeric inputs and labels, parseResults to fill the result gauges and labels, and
 * UpdateCapacityWizardScreen, before keeping the node in myMPSource. Each paint handler builds
 * LineSegment and ArrowHead arrays from the current positions of the controls it links, then draws
 * them with pens and a brush it disposes at once. modNetworkFormulas holds static throughput
 * formulas, modNetworkType is a plain holder for a network's name, bandwidth and description, and
 * the last two classes are generated accessors for resources and settings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using com.galdalor.pelnevan.synergy.pluginAPI;
using System.ComponentModel.Composition;
using System.Reflection;
using Microsoft.VisualBasic;
using Timer = System.Windows.Forms.Timer;
using Dundas.Gauges.WinControl;

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    public partial class frmSnapCalcWizard : UserControl
    {
        public partial class ArrowHead
        {
            /// <summary>
            /// Pixel room kept for an arrowhead: horizontal segments are pulled in, or their end
            /// pushed out, by this amount so the filled arrow sits between the line and the target
            /// control.
            /// </summary>
            public const int ArrowHeadWidth = 10;
            public const int ArrowHeadHeight = 8;

            /// <summary>
            /// The paint handlers build each arrowhead from a segment's LineEnd plus a direction
            /// flag; Points is the polygon that DrawArrowHeads fills.
            /// </summary>
            public Point TipPoint;
            public bool IsPointingLeft;
            public Point[] Points;
        }

        public partial class LineSegment
        {
            /// <summary>
            /// LineWidth and DividerWidth are the pen widths for connector and divider lines;
            /// ControlMargin is the gap in pixels left between a control's edge and the end of a
            /// line.
            /// </summary>
            public const int LineWidth = 5;
            public const int DividerWidth = 3;
            public const int ControlMargin = 10;

            public Point LineStart;
            public Point LineEnd;
            /// <summary>
            /// Chooses the divider pen in DrawLineSegments; the paint handlers set it through an
            /// object initializer on their separator lines.
            /// </summary>
            public bool IsDivider;
        }

        /// <summary>
        /// Walks every child of UserSelections in order and switches on NodeType to push its
        /// TextData into controls; unknown types fall to default and are ignored. Child order
        /// matters, since a later node can overwrite a value an earlier one set. decimal.Parse and
        /// int.Parse use the current culture and throw on non-numeric text, and a NumericUpDown
        /// throws when given a Value outside its Minimum and Maximum, so one bad node stops the
        /// whole restore.
        /// </summary>
        private void parseUserSelections(MyPortfolioDataRootNode mpSource)
        {
            foreach (MyPortfolioNode node in mpSource.UserSelections.Children)
            {
                string nodeType = node.NodeType;
                string textData = node.TextData;

                switch (nodeType)
                {
                    case "nodeWizardMode":
                        // Any text other than exactly "Basic", including an empty one, selects
                        // Advanced mode.
                        if (textData == "Basic")
                        {
                            rbModeBasic.Checked = true;
                            rbModeAdvanced.Checked = false;
                        }
                        else
                        {
                            rbModeBasic.Checked = false;
                            rbModeAdvanced.Checked = true;
                        }
                        break;
                    case "nodeReplicationTechnology":
                        // The label shows the raw text even when it matches none of the three
                        // options, and in that case no radio button is changed.
                        lblSnapMirrorOrSnapVault.Text = textData;

                        if (textData == "Volume SnapMirror")
                        {
                            rbReplicationTechnologyVolumeSnapMirror.Checked = true;
                            rbReplicationTechnologyQtreeSnapMirror.Checked = false;
                            rbReplicationTechnologySnapVault.Checked = false;
                        }
                        else if (textData == "Qtree SnapMirror")
                        {
                            rbReplicationTechnologyVolumeSnapMirror.Checked = false;
                            rbReplicationTechnologyQtreeSnapMirror.Checked = true;
                            rbReplicationTechnologySnapVault.Checked = false;
                        }
                        else if (textData == "SnapVault")
                        {
                            rbReplicationTechnologyVolumeSnapMirror.Checked = false;
                            rbReplicationTechnologyQtreeSnapMirror.Checked = false;
                            rbReplicationTechnologySnapVault.Checked = true;
                        }
                        break;
                    case "nodeReplicationOperatingSystem":
                        lblOperatingSystem.Text = textData;
                        // FindStringExact returns -1 when no item matches, which leaves the combo
                        // box with no selection.
                        cbReplicationTechnologyOperatingSystem.SelectedIndex = cbReplicationTechnologyOperatingSystem.FindStringExact(textData);
                        break;
                    case "nodeNetworkType":
                        lblNetworkType.Text = textData;
                        // The check ignores case. Custom text is split at the comma and the "
                        // Mbps" suffix removed, e.g. "Custom, 100 Mbps" gives " 100 Mbps", then "
                        // 100", which decimal.Parse accepts with its leading space. Text without a
                        // comma makes the [1] lookup throw.
                        if (textData.ToLower().Contains("custom"))
                        {
                            string bandwidth = textData.Split(',')[1];
                            bandwidth = bandwidth.Replace(" Mbps", "");
                            nudStartingBandwidthMbps.Value = decimal.Parse(bandwidth);
                            // Custom bandwidth hides and disables the lookup combo and enables the
                            // numeric input; the defined-bandwidth branch below does the reverse.
                            cbDefinedBandwidthLookUp.Visible = false;
                            cbDefinedBandwidthLookUp.Enabled = false;
                            nudStartingBandwidthMbps.Enabled = true;
                            rbCustomBandwidthType.Checked = true;
                            rbDefinedBandwidthType.Checked = false;
                        }
                        else
                        {
                            rbCustomBandwidthType.Checked = false;
                            rbDefinedBandwidthType.Checked = true;
                            cbDefinedBandwidthLookUp.SelectedIndex = cbDefinedBandwidthLookUp.FindStringExact(textData);
                            cbDefinedBandwidthLookUp.Enabled = true;
                            cbDefinedBandwidthLookUp.Visible = true;
                            nudStartingBandwidthMbps.Enabled = false;
                        }
                        break;
                    case "nodeNetworkAvailableBandwidth":
                        // Strips the " %" suffix, e.g. "75 %" becomes "75", which is shown in the
                        // label and parsed into the numeric input.
                        string value = textData.Replace(" %", "");
                        lblAvailableBandwidthPercent.Text = "Available Bandwidth = " + value;
                        nudAvailableBandwidthPercent.Value = decimal.Parse(value);
                        break;

                    case "nodeWindowSizeMode":
                        // The three preset sizes disable manual entry and "Custom" enables it; any
                        // other text leaves the radio buttons and input as they were.
                        if (textData == "2MB")
                        {
                            rbWindowSize2MB.Checked = true;
                            rbWindowSize7MB.Checked = false;
                            rbWindowSize14MB.Checked = false;
                            rbWindowSizeCustom.Checked = false;
                            nudWindowSizeBytes.Enabled = false;
                        }
                        else if (textData == "7MB")
                        {
                            rbWindowSize2MB.Checked = false;
                            rbWindowSize7MB.Checked = true;
                            rbWindowSize14MB.Checked = false;
                            rbWindowSizeCustom.Checked = false;
                            nudWindowSizeBytes.Enabled = false;
                        }
                        else if (textData == "14MB")
                        {
                            rbWindowSize2MB.Checked = false;
                            rbWindowSize7MB.Checked = false;
                            rbWindowSize14MB.Checked = true;
                            rbWindowSizeCustom.Checked = false;
                            nudWindowSizeBytes.Enabled = false;
                        }
                        else if (textData == "Custom")
                        {
                            // Resets the custom size to 1; a nodeNetworkWindowSize node placed
                            // after this one in the list overwrites it with the saved size.
                            nudWindowSizeBytes.Value = 1;
                            rbWindowSizeCustom.Checked = true;
                            rbWindowSize2MB.Checked = false;
                            rbWindowSize7MB.Checked = false;
                            rbWindowSize14MB.Checked = false;
                            nudWindowSizeBytes.Enabled = true;
                        }
                        break;
                    case "nodeNetworkWindowSize":
                        lblWindowSizeBytes.Text = "Window Size = " + textData;
                        nudWindowSizeBytes.Value = decimal.Parse(textData);
                        break;
                    case "nodeNetworkLatency":
                        // The saved latency is a bare number; " msec" is appended only for
                        // display.
                        lblNetworkLatency.Text = "Network Latency = " + textData + " msec";
                        this.nudNetworkLatencymsec.Value = decimal.Parse(textData); ;
                        break;
                    case "nodeNetworkPacketloss":
                        lblPacketLoss.Text = "Packet Loss = " + textData + " %";
                        this.nudPacketLossPercent.Value = decimal.Parse(textData);
                        break;
                    case "nodeDataSetSize":
                        lblDataSetSize.Text = "Data Set Size = " + textData;
                        // The label keeps the full text with its unit. Units are tested as MB,
                        // then GB, then TB, and the first match is removed, e.g. "500GB" gives
                        // value 500 and unit "GB". With no unit found, the text is parsed as it
                        // stands and uom stays empty.
                        string uom = "";
                        if (textData.Contains("MB"))
                        {
                            textData = textData.Replace("MB", "");
                            uom = "MB";
                        }
                        else if (textData.Contains("GB"))
                        {
                            textData = textData.Replace("GB", "");
                            uom = "GB";
                        }
                        else if (textData.Contains("TB"))
                        {
                            textData = textData.Replace("TB", "");
                            uom = "TB";
                        }
                        nudDatasetSize.Value = decimal.Parse(textData);
                        cbDataSetSizeUnitOfMeasure.SelectedIndex = cbDataSetSizeUnitOfMeasure.FindStringExact(uom);
                        break;
                    case "nodeReplicationFrequency":
                    {
                        break;
                    }
                    case "nodeRateofChange":
                    {
                        break;
                    }
                    case "nodeChangeRateperDay":
                    {
                        break;
                    }
                    case "nodeTransferSize":
                        lblTransferSize.Text = "Transfer Size = " + textData;
                        break;
                    case "nodeSnapCalcWizardStep":
                        // Restores the wizard's current step number from the saved text.
                        SnapCalcWizardStep = int.Parse(textData);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each child of Results that has children is a group whose own TextData picks the target
        /// controls: "Ignoring Packet Loss" fills the ignoring-packet-loss gauges and labels, and
        /// any other group text fills the with-packet-loss ones. Childless nodes at this level are
        /// skipped, and node types with no case are ignored.
        /// </summary>
        private void parseResults(MyPortfolioDataRootNode mpSource)
        {
            foreach (MyPortfolioNode node in mpSource.Results.Children)
            {
                if (node.HasChildren)
                {
                    foreach (MyPortfolioNode node2 in node.Children)
                    {
                        string nodeType = node2.NodeType;
                        string textData = node2.TextData;

                        // The test reads the parent group's text, not the child's, so every child
                        // of one group goes to the same set of controls.
                        if (node.TextData == "Ignoring Packet Loss")
                        {
                            switch (nodeType)
                            {
                                case "nodeTransferThroughputKBps":
                                    gcThroughputIgnoringPacketlossKBps.Text = textData;
                                    break;
                                case "nodeTransferThroughputMBps":
                                    gcThroughputIgnoringPacketlossMBps.Text = textData;
                                    break;
                                case "nodeTotalTransferTimesec":
                                    lblNetTransferTimeIgnoringPacketlossSeconds2.Text = textData;
                                    break;
                                case "nodeTotalTimeIgnoringPacketlossDDHHMMSS":
                                    // Expects "DD:HH:MM:SS", e.g. "01:02:03:04" sets days 1, hours
                                    // 2, minutes 3 and seconds 4 on each gauge's "Indicator1". Any
                                    // other number of parts leaves the gauges unchanged.
                                    string[] ResultsIgnoringPacketLoss = textData.Split(':');
                                    if (ResultsIgnoringPacketLoss.Length == 4)
                                    {
                                        gcTimeIgnoringPacketlossDays.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsIgnoringPacketLoss[0]);
                                        gcTimeIgnoringPacketlossHours.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsIgnoringPacketLoss[1]);
                                        gcTimeIgnoringPacketlossMinutes.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsIgnoringPacketLoss[2]);
                                        gcTimeIgnoringPacketlossSeconds.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsIgnoringPacketLoss[3]);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            switch (nodeType)
                            {
                                case "nodeTransferThroughputKBps":
                                    gcThroughputWithPacketlossKBps.Text = textData;
                                    break;
                                case "nodeTransferThroughputMBps":
                                    gcThroughputWithPacketlossMBps.Text = textData;
                                    break;
                                case "nodeTotalTransferTimesec":
                                    lblNetTransferTimeWithPacketlossSeconds2.Text = textData;
                                    break;
                                // Same node type name as in the first branch; which gauges receive
                                // the time depends only on the parent group's text.
                                case "nodeTotalTimeIgnoringPacketlossDDHHMMSS":
                                    string[] ResultsWithPacketLoss = textData.Split(':');
                                    if (ResultsWithPacketLoss.Length == 4)
                                    {
                                        gcTimeWithPacketlossDays.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsWithPacketLoss[0]);
                                        gcTimeWithPacketlossHours.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsWithPacketLoss[1]);
                                        gcTimeWithPacketlossMinutes.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsWithPacketLoss[2]);
                                        gcTimeWithPacketlossSeconds.NumericIndicators["Indicator1"].Value = Convert.ToDouble(ResultsWithPacketLoss[3]);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selections are restored before results, and UpdateCapacityWizardScreen runs after both,
        /// so the screen is refreshed from the restored inputs. myMPSource is assigned only after
        /// all three calls return, so if a parse throws it keeps its earlier value; a null or
        /// foreign node clears it and leaves the controls untouched.
        /// </summary>
        private void Rehydrate(MyPortfolioDataRootNode mpSource)
        {
            //only update if mpSource is set and if nodetype matches this plugin's Id
            if (mpSource != null)
            {
                if (mpSource.NodeType == myPlugin.Id)
                {
                    parseUserSelections(mpSource);
                    parseResults(mpSource);
                    UpdateCapacityWizardScreen();

                    myMPSource = mpSource;
                }
                else
                {
                    myMPSource = null;
                }
            }
            else
            {
                myMPSource = null;
            }
        }

        /// <summary>
        /// Marks the form as edited whenever a control wired to this handler raises a change event;
        /// this handler only ever sets the flag to true.
        /// </summary>
        private void HandleControlValueChanged(object sender, EventArgs e)
        {
            modifiedByUser = true;
        }

        #region Draw Line Segments

        /// <summary>
        /// Each call returns a new Pen or Brush that the caller owns and must dispose; the paint
        /// handlers do this with using blocks.
        /// </summary>
        private Pen GetLinePen()
        {
            return new Pen(Color.PaleGoldenrod, LineSegment.LineWidth);
        }

        private Pen GetDividerPen()
        {
            return new Pen(Color.FromArgb(224, 224, 224), LineSegment.DividerWidth);
        }

        private Brush GetArrowHeadBrush()
        {
            return new SolidBrush(Color.PaleGoldenrod);
        }

        /// <summary>
        /// Takes Y from the start point, so it assumes a horizontal segment. X is rounded half to
        /// even, e.g. start 100 and end 151 give 125.5, which rounds to 126.
        /// </summary>
        private Point GetMidPointOfHorizontalLineSegment(LineSegment segment)
        {
            return new Point(Convert.ToInt32(Math.Round(segment.LineStart.X + ((segment.LineEnd.X - segment.LineStart.X) / 2.0))), segment.LineStart.Y);
        }

        /// <summary>
        /// Starts ControlMargin right of the left control's right edge at its vertical centre, and
        /// ends ControlMargin before the right control's left edge. The end copies the start's Y,
        /// so the line stays horizontal even if the right control's centre differs. E.g. Right 200,
        /// Top 40, Height 21 give start (210, 50), since 50.5 rounds to even; with Left 300 and
        /// adjustForRightArrow the end X is 290 - 10 = 280.
        /// </summary>
        private LineSegment CreateHorizontalLineSegmentBetweenTwoControls(Control leftControl, Control rightControl, bool adjustForLeftArrow, bool adjustForRightArrow)
        {
            Point start = new Point(leftControl.Right + LineSegment.ControlMargin, Convert.ToInt32(Math.Round(leftControl.Top + (leftControl.Height / 2.0))));
            Point end = new Point(rightControl.Left - LineSegment.ControlMargin, start.Y);

            if (adjustForLeftArrow)
                start.X += (ArrowHead.ArrowHeadWidth);
            if (adjustForRightArrow)
                end.X -= (ArrowHead.ArrowHeadWidth);

            return new LineSegment(start, end);
        }

        private LineSegment CreateVerticalLineSegmentBetweenTwoControls(Control topControl, Control bottomControl, bool fromBottom)
        {
            // fromBottom starts the line ControlMargin below the top control's bottom edge;
            // otherwise it starts at its vertical centre. Interaction.IIf evaluates both arguments
            // and returns an object, and Convert.ToInt32 rounds a double centre half to even. The
            // end is at the bottom control's vertical centre, on the top control's horizontal
            // centre.
            int yOfTopControl = Convert.ToInt32(Interaction.IIf(fromBottom, topControl.Bottom + LineSegment.ControlMargin, topControl.Top + (topControl.Height / 2.0)));
            var start = new Point(Convert.ToInt32(Math.Round(topControl.Left + (topControl.Width / 2.0))), yOfTopControl);
            var end = new Point(start.X, Convert.ToInt32(Math.Round(bottomControl.Top + (bottomControl.Height / 2.0))));

            return new LineSegment(start, end);
        }

        private LineSegment CreateHorizontalLineSegmentToControl(Point startPoint, Control endControl, bool isLeftOfControl)
        {
            // The end lies ControlMargin plus ArrowHeadWidth outside the control, left of its left
            // edge when isLeftOfControl and otherwise right of its right edge, at the control's
            // vertical centre. The start is moved 2 pixels further from the control, into the
            // width of a vertical line ending at startPoint. The callers pass a startPoint already
            // at that control's centre Y, so the result is horizontal.
            int endX = Convert.ToInt32(checked(Interaction.IIf(isLeftOfControl, endControl.Left - LineSegment.ControlMargin - ArrowHead.ArrowHeadWidth, endControl.Right + LineSegment.ControlMargin + ArrowHead.ArrowHeadWidth)));
            var end = new Point(endX, Convert.ToInt32(Math.Round(endControl.Top + (endControl.Height / 2.0))));
            
            int startX = Convert.ToInt32( checked(Interaction.IIf(isLeftOfControl, startPoint.X - 2, startPoint.X + 2)));
            var start = new Point(startX, startPoint.Y);
            
            return new LineSegment(start, end);
        }

        /// <summary>
        /// Segments are drawn in array order, so a later one is painted over an earlier one where
        /// they cross.
        /// </summary>
        private void DrawLineSegments(Graphics grph, Pen linePen, Pen dividerPen, LineSegment[] segments)
        {
            foreach (LineSegment segment in segments)
            {
                grph.DrawLine(segment.IsDivider ? dividerPen : linePen, segment.LineStart, segment.LineEnd);
            }
        }

        private void DrawArrowHeads(Graphics grph, Brush arrowBrush, ArrowHead[] arrowHeads)
        {
            foreach (ArrowHead head in arrowHeads)
            {
                grph.FillPolygon(arrowBrush, head.Points);
            }
        }

        /// <summary>
        /// Draws an arrowed line from the starting bandwidth units label to the KBps input, a
        /// vertical branch from that line's midpoint to the row of the MBps input, and an arrowed
        /// line from there to the MBps input.
        /// </summary>
        private void gbStep3_Paint(object sender, PaintEventArgs e)
        {
            LineSegment[] segments = new LineSegment[3];
            ArrowHead[] arrowHeads = new ArrowHead[2];

            segments[0] = CreateHorizontalLineSegmentBetweenTwoControls(lblStartingBandwidthUnits, nudConvertedKBps, false, true);
            arrowHeads[0] = new ArrowHead(segments[0].LineEnd, false);
            var midpoint = GetMidPointOfHorizontalLineSegment(segments[0]);
            var end = new Point(midpoint.X, Convert.ToInt32(Math.Round(nudConvertedMBps.Top + (nudConvertedMBps.Height / 2.0))));
            segments[1] = new LineSegment(midpoint, end);

            segments[2] = CreateHorizontalLineSegmentToControl(end, nudConvertedMBps, true);
            arrowHeads[1] = new ArrowHead(segments[2].LineEnd, false);

            using (Pen linePen = GetLinePen(), dividerPen = GetDividerPen())
            using (Brush arrowBrush = GetArrowHeadBrush())
            {
                DrawLineSegments(e.Graphics, linePen, dividerPen, segments);
                DrawArrowHeads(e.Graphics, arrowBrush, arrowHeads);
            }
        }

        private void gbStep4_Paint(object sender, PaintEventArgs e)
        {
            // Draws four connectors, each a vertical line from an input to the row of a result
            // control and then an arrowed horizontal line into it, plus two dividers spanning the
            // group box.
            LineSegment[] segments = new LineSegment[10];
            ArrowHead[] arrowHeads = new ArrowHead[4];

            segments[0] = CreateVerticalLineSegmentBetweenTwoControls(nudAvailableBandwidthPercent, nudEffectiveKBps, true);
            segments[1] = CreateHorizontalLineSegmentToControl(segments[0].LineEnd, nudEffectiveKBps, true);
            arrowHeads[0] = new ArrowHead(segments[1].LineEnd, false);

            segments[2] = CreateVerticalLineSegmentBetweenTwoControls(nudEffectiveKBps, nudEffectiveMBps, false);
            // Moves the second vertical line onto the midpoint of the first horizontal line, so
            // the branch to nudEffectiveMBps leaves halfway along it; with fromBottom false its Y
            // already starts at nudEffectiveKBps's centre, the same Y as that line.
            segments[2].LineStart.X = Convert.ToInt32(Math.Round(segments[1].LineStart.X + ((segments[1].LineEnd.X - segments[1].LineStart.X) / 2.0)));
            segments[2].LineEnd.X = segments[2].LineStart.X;
            segments[3] = CreateHorizontalLineSegmentToControl(segments[2].LineEnd, nudEffectiveMBps, true);
            arrowHeads[1] = new ArrowHead(segments[3].LineEnd, false);

            segments[4] = CreateVerticalLineSegmentBetweenTwoControls(nudNetworkLatencymsec, nudLatencyMBps, true);
            segments[5] = CreateHorizontalLineSegmentToControl(segments[4].LineEnd, nudLatencyMBps, true);
            arrowHeads[2] = new ArrowHead(segments[5].LineEnd, false);

            segments[6] = CreateVerticalLineSegmentBetweenTwoControls(nudPacketLossPercent, nudLatencyPacketLossMBps, true);
            segments[7] = CreateHorizontalLineSegmentToControl(segments[6].LineEnd, nudLatencyPacketLossMBps, true);
            arrowHeads[3] = new ArrowHead(segments[7].LineEnd, false);

            //Window Size → Divider
            segments[8] = new LineSegment(
                new Point(10, Convert.ToInt32(Math.Round((nudEffectiveMBps.Bottom + pbWindowSize.Top) / 2.0))),
                new Point(gbStep4.Width - 10, Convert.ToInt32(Math.Round((nudEffectiveMBps.Bottom + pbWindowSize.Top) / 2.0))))
            {
                IsDivider = true
            };

            // Second divider, halfway between nudLatencyMBps's bottom and pbFinalThroughput's top,
            // inset 10 pixels from each side of the group box; e.g. 180 and 211 give 195.5, which
            // rounds to 196.
            segments[9] = new LineSegment(
                new Point(10, Convert.ToInt32(Math.Round((nudLatencyMBps.Bottom + pbFinalThroughput.Top) / 2.0))),
                new Point(gbStep4.Width - 10, Convert.ToInt32(Math.Round((nudLatencyMBps.Bottom + pbFinalThroughput.Top) / 2.0))))
            {
                IsDivider = true
            };

            using (Pen linePen = GetLinePen(), dividerPen = GetDividerPen())
            using (Brush arrowBrush = GetArrowHeadBrush())
            {
                DrawLineSegments(e.Graphics, linePen, dividerPen, segments);
                DrawArrowHeads(e.Graphics, arrowBrush, arrowHeads);
            }
        }

        private void gbStep5_Paint(object sender, PaintEventArgs e)
        {
            // Draws a bracket from the data set unit combo to the transfer size unit label: a
            // vertical line halfway between the combo's right edge and pbFinalThroughput's left
            // edge, a plain line back to the combo and an arrowed line to the label, plus a
            // divider ending at the combo's right edge.
            LineSegment[] segments = new LineSegment[4];
            ArrowHead[] arrowHeads = new ArrowHead[1];

            segments[0] = CreateVerticalLineSegmentBetweenTwoControls(cbDataSetSizeUnitOfMeasure, lblTransferSizeUnitOfMeasure, false);
            segments[0].LineStart.X = Convert.ToInt32(Math.Round((cbDataSetSizeUnitOfMeasure.Right + pbFinalThroughput.Left) / 2.0));
            segments[0].LineEnd.X = segments[0].LineStart.X;
            segments[1] = CreateHorizontalLineSegmentToControl(segments[0].LineStart, cbDataSetSizeUnitOfMeasure, false);
            // Cancels the arrow room, since this end has no arrowhead: e.g. combo Right 250 gives
            // end X 250 + 10 + 10 = 270, then 260, leaving just ControlMargin.
            segments[1].LineEnd.X -= 10;
            segments[2] = CreateHorizontalLineSegmentToControl(segments[0].LineEnd, lblTransferSizeUnitOfMeasure, false);
            // The label is left of the line's end, so this arrowhead is flagged as pointing left.
            arrowHeads[0] = new ArrowHead(segments[2].LineEnd, true);

            segments[3] = new LineSegment(
                    new Point(10, Convert.ToInt32(Math.Round((nudChangeRatePerDayHrPerDay.Bottom + nudNetTransferSize.Top) / 2.0))),
                    new Point(cbDataSetSizeUnitOfMeasure.Right, Convert.ToInt32(Math.Round((nudChangeRatePerDayHrPerDay.Bottom + nudNetTransferSize.Top) / 2.0))))
                {
                    IsDivider = true
                };

            using (Pen linePen = GetLinePen(), dividerPen = GetDividerPen())
            using (Brush arrowBrush = GetArrowHeadBrush())
            {
                DrawLineSegments(e.Graphics, linePen, dividerPen, segments);
                DrawArrowHeads(e.Graphics, arrowBrush, arrowHeads);
            }
        }

        /// <summary>
        /// Draws one divider between the transfer time and throughput labels; only the divider pen
        /// is used, but DrawLineSegments takes both pens.
        /// </summary>
        private void Results_Paint(object sender, PaintEventArgs e)
        {
            LineSegment[] segments = new LineSegment[1];
            segments[0] = new LineSegment(
                new Point(10, Convert.ToInt32(Math.Round((lblTransferTimeDays.Bottom + lblThroughputWithLatencyAndPacketLoss.Top) / 2.0))),
                new Point(Results.Width - 10, Convert.ToInt32(Math.Round((lblTransferTimeDays.Bottom + lblThroughputWithLatencyAndPacketLoss.Top) / 2.0))))
            {
                IsDivider = true
            };

            using (Pen linePen = GetLinePen(), dividerPen = GetDividerPen())
            {
                DrawLineSegments(e.Graphics, linePen, dividerPen, segments);
            }
        }
        #endregion
    }

    [global::Microsoft.VisualBasic.CompilerServices.StandardModule]
    sealed class modNetworkFormulas
    {
        /// <summary>
        /// Window bytes times 8, divided by latency in seconds (milliseconds / 1000), gives bits
        /// per second; dividing by 8, 1000 and 1000 gives decimal megabytes per second. E.g.
        /// 2,000,000 bytes at 20 ms gives 8e8 bits/s, then 100 MB/s, returned as 100. Zero latency
        /// gives infinity and both zero give NaN, and either returns 0.
        /// </summary>
        public static int LatencyMBps(double curTCPWindowSizeBytes, double curNetworkLatency)
        {
            double TempLatencyMBps = (curTCPWindowSizeBytes *8 / (curNetworkLatency / 1000.0)) / 8 / 1000 / 1000;
            if (!double.IsNaN(TempLatencyMBps) & !(double.IsInfinity(TempLatencyMBps)))
                return (Int32)Math.Round(TempLatencyMBps);
            else
                    return 0;
        }


        /// <summary>
        /// With loss p in percent and latency L, the denominator is L * sqrt(4p/300) plus 0.5 * 3 *
        /// sqrt(6p/800) * p/100 * (1 + 32 * (p/100)^2); the result is 1000 over that, times 1500 /
        /// 1024 / 1000. E.g. L 1 and p 0.03 give a denominator of about 0.0200068, about 49,983,
        /// then about 73.2, returned as 73. Zero loss divides by zero, and the infinity returns 0.
        /// </summary>
        public static int LatencyPacketLossMBps(double curNetworkLatency, double curPacketLoss)
        {
            double TempLatencyPacketLossMBps = (1000.0 / (curNetworkLatency * Math.Sqrt(4 * (curPacketLoss) / 300.0) + 0.5 * (3 * Math.Sqrt(6 * (curPacketLoss) / 800.0)) * (curPacketLoss) / 100.0 * (1 + 32 * (curPacketLoss) / 100.0 * (curPacketLoss) / 100.0))) * 1500 / 1024 / 1000;
            if (!double.IsNaN(TempLatencyPacketLossMBps) & !(double.IsInfinity(TempLatencyPacketLossMBps)))
                return (int)Math.Round(TempLatencyPacketLossMBps);
            else
                return 0;
        }

        public static int TimeToTransfer()
        {
            return 1;
        }

        public static int BytesPerDay()
        {
            return 1;
        }

        public static int Throughput()
        {
            return 1;
        }
    }
    
    /// <summary>
    /// A settable record for a network's name, maximum bandwidth and description with no
    /// validation; a new instance holds null strings and 0 bandwidth.
    /// </summary>
    public class modNetworkType
    {
        string pcNetworkName;
        double pcMaxBandwidth;
        string pcDescription;

        public modNetworkType()
        {
        }

        public string NetworkName
        {
            get
            {
                return pcNetworkName;
            }
            set
            {
                pcNetworkName = value;
            }
        }

        public double MaxBandwidth
        {
            get
            {
                return pcMaxBandwidth;
            }
            set
            {
                pcMaxBandwidth = value;
            }
        }

        public string Description
        {
            get
            {
                return pcDescription;
            }
            set
            {
                pcDescription = value;
            }
        }
    }
}

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard.My.Resources
{
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute(), global::Microsoft.VisualBasic.HideModuleName()]
    internal sealed class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first access from the embedded "Resources" base name in this
                // assembly; there is no lock, so two threads arriving first may each build one,
                // and the later assignment is kept.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // A null culture makes lookups use the current UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string NetworkInfo
        {
            get
            {
                // Looks up the string resource named "NetworkInfo"; ResourceManager returns null
                // when the name is absent.
                return ResourceManager.GetString("NetworkInfo", resourceCulture);
            }
        }
    }
}

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard.My
{
    [global::Microsoft.VisualBasic.HideModuleName(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0"), global::System.Runtime.CompilerServices.CompilerGenerated, global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    sealed class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once when the class initialises and wrapped by
        /// ApplicationSettingsBase.Synchronized, so every caller of Default shares one synchronized
        /// instance.
        /// </summary>
        static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
