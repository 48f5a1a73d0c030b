/*
 * Drives a replication-transfer calculation wizard hosted as a user control.
 * UpdateCapacityWizardScreen redraws the screen for the current SnapCalcWizardStep: it rebuilds a
 * running summary of the choices made in earlier steps, shows the matching step panel and tab, and
 * enables the navigation buttons. The input-change handlers set the shared modifiedByUser flag and
 * call Recalculate, so the result gauges follow each edit. CopyToMyPortfolio runs when the host
 * asks for saved state and does nothing unless modifiedByUser is set. When it is set,
 * CopyToMyPortfolio writes every user selection and both result sets, with and without packet
 * loss, into a portfolio node tree, serialises that tree to XML for the owner, and keeps it in
 * myMPSource for the next save.
 */
#pragma warning disable 0219
#pragma warning disable 0659
namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using Microsoft.VisualBasic;
	using Microsoft.VisualBasic.CompilerServices;
	
	using com.galdalor.pelnevan.synergy.pluginAPI;
	using GaldaLor.Synergy.Plugin.Interfaces;
	using GaldaLor.Synergy.Plugin;
	using GaldaLor.Synergy.Model.Things;
	
	public partial class frmSnapCalcWizard: System.Windows.Forms.UserControl {
		private void UpdateCapacityWizardScreen() {
			
			// Showing any step counts as a change, so after any navigation the next save request
			// writes state instead of returning early in CopyToMyPortfolio.
			modifiedByUser = true;
			
			// Conversions.ToString renders the integer step into the label, for example step 3
			// gives "Step 3 of 6".
			lblCapacityWizardStep.Text = "Step " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(SnapCalcWizardStep) + " of 6";
			
			// Both navigation buttons start disabled, and only the matching case in the switch
			// below enables them again, so a step value with no case leaves both Previous and Next
			// disabled.
			clPreviousStep.Enabled = false;
			clNextStep.Enabled = false;
			
			pbMagicWand.Focus();
			
			// Every step panel and every summary row is hidden first, and the nested checks below
			// reveal only what the current step has passed, so going back a step hides the rows
			// for later steps again.
			gbStep1.Visible = false;
			gbStep2.Visible = false;
			gbStep3.Visible = false;
			gbStep4.Visible = false;
			gbStep5.Visible = false;
			gbStep6.Visible = false;
			gbStep7.Visible = false;
			
			pbNetworkTypeSelectedCheckMark.Visible = false;
			lblNetworkTypeSelected.Visible = false;
			lblNetworkType.Visible = false;
			
			pbTechnologySelectedCheckMark.Visible = false;
			lblReplicationTechnologySelected.Visible = false;
			lblSnapMirrorOrSnapVault.Visible = false;
			lblOperatingSystem.Visible = false;
			
			pbNetworkQualitySelectedCheckMark.Visible = false;
			lblNetworkQualitySelected.Visible = false;
			lblWindowSizeBytes.Visible = false;
			lblNetworkLatency.Visible = false;
			lblPacketLoss.Visible = false;
			lblAvailableBandwidthPercent.Visible = false;
			
			pbTransferSizeSelectedCheckMark.Visible = false;
			lblTransferSizeSelected.Visible = false;
			lblDataSetSize.Visible = false;
			lblTransferSize.Visible = false;
			
			pbNetCalculationCheckMark.Visible = false;
			lblNetCalculation.Visible = false;
			lblNetCalculation2.Visible = false;
			
			lblNetTransferTimeIgnoringPacketlossSeconds.Visible = false;
			lblNetTransferTimeIgnoringPacketlossSeconds2.Visible = false;
			lblNetTransferTimeWithPacketlossSeconds.Visible = false;
			lblNetTransferTimeWithPacketlossSeconds2.Visible = false;
			
			// Summary rows accumulate: step 3 shows the technology row, step 4 adds the network
			// type, step 5 adds window size and network quality, and step 6 and above add data
			// set, transfer size and the result rows. For example, at step 4 the tests >2 and >3
			// pass and >4 fails, so the network-quality and transfer rows stay hidden.
			if ((SnapCalcWizardStep > 2)) {
				// Set Technology (Snapvault/Snapmirror + OS)
				
				if (Operators.ConditionalCompareObjectEqual(cbReplicationTechnologyOperatingSystem.SelectedItem, "DOT 7.3 or higher", false)) {
					// Only Volume replication with the operating system matched above enables the
					// 7MB and 14MB window sizes; that match is a case-sensitive text compare
					// because the last argument is false. Every other pairing enables only the
					// custom and 2MB buttons.
					if (rbReplicationTechnologyVolumeSnapMirror.Checked) {
						lblSnapMirrorOrSnapVault.Text = "Volume SnapMirror";
						rbWindowSizeCustom.Enabled = true;
						rbWindowSize2MB.Enabled = true;
						rbWindowSize7MB.Enabled = true;
						rbWindowSize14MB.Enabled = true;
					} else if (rbReplicationTechnologyQtreeSnapMirror.Checked) {
						lblSnapMirrorOrSnapVault.Text = "Qtree SnapMirror";
						rbWindowSizeCustom.Enabled = true;
						rbWindowSize2MB.Enabled = true;
						rbWindowSize7MB.Enabled = false;
						rbWindowSize14MB.Enabled = false;
					} else {
						lblSnapMirrorOrSnapVault.Text = "SnapVault";
						rbWindowSizeCustom.Enabled = true;
						rbWindowSize2MB.Enabled = true;
						rbWindowSize7MB.Enabled = false;
						rbWindowSize14MB.Enabled = false;
					}
				} else {
					// With any other operating system all three technologies get the same
					// window-size rule: custom and 2MB enabled, 7MB and 14MB disabled.
					if (rbReplicationTechnologyVolumeSnapMirror.Checked) {
						lblSnapMirrorOrSnapVault.Text = "Volume SnapMirror";
						rbWindowSizeCustom.Enabled = true;
						rbWindowSize2MB.Enabled = true;
						rbWindowSize7MB.Enabled = false;
						rbWindowSize14MB.Enabled = false;
					} else if (rbReplicationTechnologyQtreeSnapMirror.Checked) {
						lblSnapMirrorOrSnapVault.Text = "Qtree SnapMirror";
						rbWindowSizeCustom.Enabled = true;
						rbWindowSize2MB.Enabled = true;
						rbWindowSize7MB.Enabled = false;
						rbWindowSize14MB.Enabled = false;
					} else {
						lblSnapMirrorOrSnapVault.Text = "SnapVault";
						rbWindowSizeCustom.Enabled = true;
						rbWindowSize2MB.Enabled = true;
						rbWindowSize7MB.Enabled = false;
						rbWindowSize14MB.Enabled = false;
					}
				}
				
				// The operating-system row is filled from the combo's selected item whichever
				// branch ran above.
				lblOperatingSystem.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(cbReplicationTechnologyOperatingSystem.SelectedItem);
				
				pbTechnologySelectedCheckMark.Visible = true;
				lblReplicationTechnologySelected.Visible = true;
				lblSnapMirrorOrSnapVault.Visible = true;
				lblOperatingSystem.Visible = true;
				
				if ((SnapCalcWizardStep > 3)) {
					// Set Bandwidth Type
					
					if (rbDefinedBandwidthType.Checked) {
						// For a predefined bandwidth the network type shows the looked-up item's
						// text; otherwise it shows "Custom, " plus the Mbps value, for example
						// "Custom, 100 Mbps". CopyToMyPortfolio builds the same text for saving.
						lblNetworkType.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(cbDefinedBandwidthLookUp.SelectedItem);
					} else {
						lblNetworkType.Text = "Custom, " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudStartingBandwidthMbps.Value) + " Mbps";
					}
					
					pbNetworkTypeSelectedCheckMark.Visible = true;
					lblNetworkTypeSelected.Visible = true;
					lblNetworkType.Visible = true;
					
					if ((SnapCalcWizardStep > 4)) {
						// Set Window and Network Characteristics
						
						lblWindowSizeBytes.Text = "Window Size = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudWindowSizeBytes.Value);
						// Network characteristics are copied from the numeric inputs with fixed
						// unit suffixes, while the window size row has no unit.
						lblNetworkLatency.Text = "Network Latency = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudNetworkLatencymsec.Value) + " msec";
						lblPacketLoss.Text = "Packet Loss = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudPacketLossPercent.Value) + " %";
						lblAvailableBandwidthPercent.Text = "Available Bandwidth = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudAvailableBandwidthPercent.Value) + " %";
						
						pbNetworkQualitySelectedCheckMark.Visible = true;
						lblNetworkQualitySelected.Visible = true;
						lblWindowSizeBytes.Visible = true;
						lblNetworkLatency.Visible = true;
						lblPacketLoss.Visible = true;
						lblAvailableBandwidthPercent.Visible = true;
						
						if ((SnapCalcWizardStep > 5)) {
							// Set DataSet Size
							
							lblDataSetSize.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Operators.ConcatenateObject("Data Set Size = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudDatasetSize.Value) + " ", cbDataSetSizeUnitOfMeasure.SelectedItem));
							// The transfer size row takes its unit from
							// lblTransferSizeUnitOfMeasure, which
							// cbDataSetSizeUnitOfMeasure_SelectedIndexChanged keeps equal to the
							// data set unit.
							lblTransferSize.Text = "Transfer Size = " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudNetTransferSize.Value) + " " + lblTransferSizeUnitOfMeasure.Text;
							
							pbTransferSizeSelectedCheckMark.Visible = true;
							lblTransferSizeSelected.Visible = true;
							lblDataSetSize.Visible = true;
							lblTransferSize.Visible = true;
							
							pbNetCalculationCheckMark.Visible = true;
							lblNetCalculation.Visible = true;
							lblNetCalculation2.Visible = true;
							
							lblNetTransferTimeIgnoringPacketlossSeconds.Visible = true;
							lblNetTransferTimeIgnoringPacketlossSeconds2.Visible = true;
							lblNetTransferTimeWithPacketlossSeconds.Visible = true;
							lblNetTransferTimeWithPacketlossSeconds2.Visible = true;
						}
					}
				}
			}
			
			//Select the tab for the current step.
			((TabControl) TabControlWizard).SelectTab(SnapCalcWizardStep - 1);
			// Tabs are zero-based, so step n selects tab n - 1, and SelectTab(int) throws
			// ArgumentOutOfRangeException if there is no tab at that index. Each case then enables
			// and shows only its own panel and sets Previous and Next for its position: step 1 has
			// no Previous, and steps 6 and 7 have no Next.
			int step = SnapCalcWizardStep;
			switch (step) {
				case 1:
					Recalculate();
					clPreviousStep.Enabled = false;
					clNextStep.Enabled = true;
					gbStep1.Enabled = true;
					gbStep1.Visible = true;
					break;
					
				case 2:
					Recalculate();
					clPreviousStep.Enabled = true;
					clNextStep.Enabled = true;
					gbStep2.Enabled = true;
					gbStep2.Visible = true;
					break;
					
					
				case 3:
					Recalculate();
					clPreviousStep.Enabled = true;
					clNextStep.Enabled = true;
					gbStep3.Enabled = true;
					gbStep3.Visible = true;
					break;
					
				case 4:
					Recalculate();
					clPreviousStep.Enabled = true;
					clNextStep.Enabled = true;
					gbStep4.Enabled = true;
					gbStep4.Visible = true;
					
					// Basic mode hides all four window-size buttons and advanced mode shows them,
					// while their Enabled state still comes from the technology rule set above.
					if (rbModeBasic.Checked) {
						rbWindowSizeCustom.Visible = false;
						rbWindowSize2MB.Visible = false;
						rbWindowSize7MB.Visible = false;
						rbWindowSize14MB.Visible = false;
					} else {
						rbWindowSizeCustom.Visible = true;
						rbWindowSize2MB.Visible = true;
						rbWindowSize7MB.Visible = true;
						rbWindowSize14MB.Visible = true;
					}
					
					// The custom-bandwidth handler is run directly, with null sender and null
					// arguments, each time step 4 is shown, so its code also runs outside its
					// event here.
					rbCustomBandwidth_CheckedChanged(null, null);
					break;
					
					
					
				// Step 5 is the only case that does not call Recalculate.
				case 5:
					clPreviousStep.Enabled = true;
					clNextStep.Enabled = true;
					gbStep5.Enabled = true;
					gbStep5.Visible = true;
					break;
					
					
					
				case 6:
					// Each time step 6 is shown, the owner is told the plugin was used, with the
					// scenario model's composition string, before the results are recalculated.
					this.Owner.PluginUsed(this.scenarioModel.GetMetricsSystemsCompositionDataString());
					Recalculate();
					clPreviousStep.Enabled = true;
					clNextStep.Enabled = false;
					gbStep6.Enabled = true;
					gbStep6.Visible = true;
					break;
					
					
				case 7:
					Recalculate();
					clPreviousStep.Enabled = true;
					clNextStep.Enabled = false;
					gbStep7.Enabled = true;
					gbStep7.Visible = true;
					break;
					
					
			}
			
			// Focus is moved to the picture box again after the panels have changed visibility, as
			// at the start of the method.
			pbMagicWand.Focus();
			
		}
		
		/// <summary>
		/// Editing the data set size overwrites the transfer size with the same number, and this
		/// handler does not call Recalculate itself. Setting a NumericUpDown Value outside its
		/// Minimum to Maximum range throws ArgumentOutOfRangeException.
		/// </summary>
		private void nudDatasetSizeBytes_ValueChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			nudNetTransferSize.Value = nudDatasetSize.Value;
		}
		
		/// <summary>
		/// Copies the chosen unit into the transfer-size unit label, which only the step summary
		/// reads, and unlike the handlers around it this one neither sets modifiedByUser nor
		/// recalculates.
		/// </summary>
		private void cbDataSetSizeUnitOfMeasure_SelectedIndexChanged(object sender, System.EventArgs e) {
			lblTransferSizeUnitOfMeasure.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(cbDataSetSizeUnitOfMeasure.SelectedItem);
		}
		
		/// <summary>
		/// Each input handler from here on marks the state as modified, so the next save writes it,
		/// and then recalculates the gauges.
		/// </summary>
		private void nudLinkUtilization_ValueChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		private void nudStep3BandwidthMBpsec_ValueChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		/// <summary>
		/// CheckedChanged fires both when a radio button becomes checked and when it becomes
		/// unchecked, so switching between two wired buttons runs Recalculate once for each of
		/// them.
		/// </summary>
		private void rbSnapVault2MB_CheckedChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		private void rbSnapMirror7MB_CheckedChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		
		private void rbSnapMirror14MB_CheckedChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		private void rbCustomWindowSize_CheckedChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		private void nudTCPWindowSizeBytes_ValueChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		private void nudNetworkLatency_ValueChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		private void nudPacketLoss_ValueChanged(object sender, System.EventArgs e) {
			modifiedByUser = true;
			
			Recalculate();
		}
		
		/// <summary>
		/// Handles the host's save-state request, and returning early when nothing has changed
		/// leaves Owner.SerializedPluginState and myMPSource as they were.
		/// </summary>
		private void CopyToMyPortfolio(object sender, PluginShouldSaveStateEventArgs args) { 
			if (modifiedByUser.Equals(false)) {
				return ;
			}
			
			string strModelParameterValueString;
			
			double dblThroughputKBps, dblThroughputMBps;
			
			MyPortfolioNode objMPNode, myMPParent;
			
			// A previous tree is reused by emptying its two child lists, so repeated saves do not
			// append duplicate nodes. The cast to List<MyPortfolioNode> throws
			// InvalidCastException if Children is another collection type. With no previous tree,
			// a new root is created from myPlugin.
			MyPortfolioDataRootNode myMPRootNode = myMPSource;
			if (myMPRootNode == null) {
				myMPRootNode = MyPortfolioNodeFactory.Instance.createDataRootNode(myPlugin);
			} else {
				(( global::System.Collections.Generic.List<MyPortfolioNode>)myMPRootNode.UserSelections.Children).Clear();
				(( global::System.Collections.Generic.List<MyPortfolioNode>)myMPRootNode.Results.Children).Clear();
			}
			
			//wizard step
			//*************************************************
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeSnapCalcWizardStep", 0, "SnapCalcWizardStep", Conversions.ToString(SnapCalcWizardStep), Conversions.ToString(SnapCalcWizardStep));
			//wiz mode
			//*************************************************
			if (rbModeBasic.Checked == true) {
				// User-selection nodes take a key, 0, a caption and the value twice, and the mode
				// is written as "Basic" or "Advanced" according to the radio button.
				MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeWizardMode", 0, "Wizard Mode", "Basic", "Basic");
			} else {
				MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeWizardMode", 0, "Wizard Mode", "Advanced", "Advanced");
			}
			
			//Set Technology (Snapvault/Snapmirror + OS)
			string strTechnology;
			// The stored technology is the checked button's own Text, and the text of
			// rbReplicationTechnologySnapVault is used whenever neither of the other two buttons
			// is checked.
			if (rbReplicationTechnologyVolumeSnapMirror.Checked) {
				strTechnology = rbReplicationTechnologyVolumeSnapMirror.Text;
			} else if (rbReplicationTechnologyQtreeSnapMirror.Checked) {
				strTechnology = rbReplicationTechnologyQtreeSnapMirror.Text;
			} else {
				strTechnology = rbReplicationTechnologySnapVault.Text;
			}
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeReplicationTechnology", 0, "Replication Technology", strTechnology, strTechnology);
			// The operating system is saved from the combo's Text, while the summary label on
			// screen uses its SelectedItem.
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeReplicationOperatingSystem", 0, "Replication Operating System", cbReplicationTechnologyOperatingSystem.Text, cbReplicationTechnologyOperatingSystem.Text);
			
			//Set Bandwidth Type
			string strTextBandwidth;
			if (rbDefinedBandwidthType.Checked) {
				strTextBandwidth = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(cbDefinedBandwidthLookUp.SelectedItem);
			} else {
				strTextBandwidth = "Custom, " + global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudStartingBandwidthMbps.Value) + " Mbps";
			}
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeNetworkType", 0, "Network Type", strTextBandwidth, strTextBandwidth);
			
			//Bandwidth availability
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeNetworkAvailableBandwidth", 0, "Network Available Bandwidth (%)", Conversions.ToString(nudAvailableBandwidthPercent.Value), Conversions.ToString(nudAvailableBandwidthPercent.Value));
			
			//Window Size
			if (rbWindowSize2MB.Checked == true) {
				// Each checked window-size button writes its own mode node under the same key; if
				// none is checked no mode node is written, while the byte-size node below is
				// always written.
				MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeWindowSizeMode", 0, "Window Size Mode", "2MB", "2MB");
			}
			if (rbWindowSize7MB.Checked == true) {
				MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeWindowSizeMode", 0, "Window Size Mode", "7MB", "7MB");
			}
			if (rbWindowSize14MB.Checked == true) {
				MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeWindowSizeMode", 0, "Window Size Mode", "14MB", "14MB");
			}
			if (rbWindowSizeCustom.Checked == true) {
				MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeWindowSizeMode", 0, "Window Size Mode", "Custom", "Custom");
			}
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeNetworkWindowSize", 0, "Network Window Size (Bytes)", Conversions.ToString(nudWindowSizeBytes.Value), Conversions.ToString(nudWindowSizeBytes.Value));
			
			//Latency
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeNetworkLatency", 0, "Network Latency (msec)", Conversions.ToString(nudNetworkLatencymsec.Value), Conversions.ToString(nudNetworkLatencymsec.Value));
			
			//Packetloss
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeNetworkPacketloss", 0, "Network Packetloss (%)", Conversions.ToString(nudPacketLossPercent.Value), Conversions.ToString(nudPacketLossPercent.Value));
			
			//Dataset Size
			strModelParameterValueString = Conversions.ToString(global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(nudDatasetSize.Value) + " " + cbDataSetSizeUnitOfMeasure.SelectedItem);
			// The data set size is stored as the number, a space and the unit item's text, so a
			// value of 500 with unit item U gives "500 U".
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeDataSetSize", 0, "Data Set Size", strModelParameterValueString, strModelParameterValueString);
			
			//Replication Frequency
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeReplicationFrequency", 0, "Replication Frequency", "0", "0");
			
			//Rate of Change
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeRateofChange", 0, "Rate of Change", "0", "0");
			
			//Change Rate per Day
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeChangeRateperDay", 0, "Change Rate per Day", "0", "0");
			
			//Transfer Size
			MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.UserSelections, "nodeTransferSize", 0, "Transfer Size", Conversions.ToString(nudNetTransferSize.Value), Conversions.ToString(nudNetTransferSize.Value));
			
			
			//Ignoring Packet Loss
			//******************************************
			dblThroughputKBps = gcThroughputIgnoringPacketlossKBps.NumericIndicators["Indicator1"].Value;
			// The results come from each gauge's "Indicator1" value, so they reflect the last
			// Recalculate and are not recomputed here.
			dblThroughputMBps = gcThroughputIgnoringPacketlossMBps.NumericIndicators["Indicator1"].Value;
			// Result nodes pass 4 where the selection nodes pass 0, and they sit under a parent
			// node that carries empty values.
			objMPNode = MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.Results, "nodeIgnoringPacketlossParent", 4, "Ignoring Packet Loss", "", "");
			// The first value is the N2-formatted text and the second is the plain number, so
			// 1234.5 gives "1,234.50 KBps" under a culture with comma grouping, and "1234.5".
			MyPortfolioNodeFactory.Instance.createDataNode(objMPNode, "nodeTransferThroughputKBps", 4, "Transfer Throughput", String.Format("{0:N2} KBps", dblThroughputKBps), Conversions.ToString(dblThroughputKBps));
			MyPortfolioNodeFactory.Instance.createDataNode(objMPNode, "nodeTransferThroughputMBps", 4, "Transfer Throughput", String.Format("{0:N2} MBps", dblThroughputMBps), Conversions.ToString(dblThroughputMBps));
			// The transfer time in seconds is copied from the result label's text rather than from
			// a gauge.
			MyPortfolioNodeFactory.Instance.createDataNode(objMPNode, "nodeTotalTransferTimesec", 4, "Transfer Time", lblNetTransferTimeIgnoringPacketlossSeconds2.Text, lblNetTransferTimeIgnoringPacketlossSeconds2.Text);
			// Each time part is rounded with Math.Round, which rounds halves to even, and the
			// parts are joined with colons without zero padding, so 1, 2.4, 5 and 30.5 give
			// "1:2:5:30".
			strModelParameterValueString = Conversions.ToString(global::System.Math.Round(gcTimeIgnoringPacketlossDays.NumericIndicators["Indicator1"].Value)) + ":" + Conversions.ToString(global::System.Math.Round(gcTimeIgnoringPacketlossHours.NumericIndicators["Indicator1"].Value)) + ":" + Conversions.ToString(global::System.Math.Round(gcTimeIgnoringPacketlossMinutes.NumericIndicators["Indicator1"].Value)) + ":" + Conversions.ToString(global::System.Math.Round(gcTimeIgnoringPacketlossSeconds.NumericIndicators["Indicator1"].Value));
			MyPortfolioNodeFactory.Instance.createDataNode(objMPNode, "nodeTotalTimeIgnoringPacketlossDDHHMMSS", 4, "Transfer Time (DD:HH:MM:SS)", strModelParameterValueString, strModelParameterValueString);
			
			//With Latency and Packet Loss
			//******************************************
			dblThroughputKBps = gcThroughputWithPacketlossKBps.NumericIndicators["Indicator1"].Value;
			dblThroughputMBps = gcThroughputWithPacketlossMBps.NumericIndicators["Indicator1"].Value;
			// The same five result nodes are built from the with-packet-loss gauges under a second
			// parent node.
			myMPParent = MyPortfolioNodeFactory.Instance.createDataNode(myMPRootNode.Results, "nodeLatencyPacketlossParent", 4, "With Latency and Packet Loss", "", "");
			MyPortfolioNodeFactory.Instance.createDataNode(myMPParent, "nodeTransferThroughputKBps", 4, "Transfer Throughput", String.Format("{0:N2} KBps", dblThroughputKBps), Conversions.ToString(dblThroughputKBps));
			MyPortfolioNodeFactory.Instance.createDataNode(myMPParent, "nodeTransferThroughputMBps", 4, "Transfer Throughput", String.Format("{0:N2} MBps", dblThroughputMBps), Conversions.ToString(dblThroughputMBps));
			MyPortfolioNodeFactory.Instance.createDataNode(myMPParent, "nodeTotalTransferTimesec", 4, "Transfer Time", lblNetTransferTimeWithPacketlossSeconds2.Text, lblNetTransferTimeWithPacketlossSeconds2.Text);
			strModelParameterValueString = Conversions.ToString(global::System.Math.Round(gcTimeWithPacketlossDays.NumericIndicators["Indicator1"].Value)) + ":" + Conversions.ToString(global::System.Math.Round(gcTimeWithPacketlossHours.NumericIndicators["Indicator1"].Value)) + ":" + Conversions.ToString(global::System.Math.Round(gcTimeWithPacketlossMinutes.NumericIndicators["Indicator1"].Value)) + ":" + Conversions.ToString(global::System.Math.Round(gcTimeWithPacketlossSeconds.NumericIndicators["Indicator1"].Value));
			MyPortfolioNodeFactory.Instance.createDataNode(myMPParent, "nodeTotalTimeIgnoringPacketlossDDHHMMSS", 4, "Transfer Time (DD:HH:MM:SS)", strModelParameterValueString, strModelParameterValueString);

			//Store back in Synergy
			//*************************************************
			if (myPlugin != null) {
				// Only when myPlugin is set is the XML handed to the owner and the tree kept in
				// myMPSource for the next save to clear and refill; otherwise the tree built above
				// is dropped.
				Owner.SerializedPluginState = myMPRootNode.toXML("");
				myMPSource = myMPRootNode;
			}
		}
		private void clNothingDiscardResults_Click (object sender, System.EventArgs e) {
			
		}
    }
}
