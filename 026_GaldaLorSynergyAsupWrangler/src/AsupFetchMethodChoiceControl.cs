/*
 * Radio-button control that records which of three ways to fetch an ASUP the user picked, in
 * ChosenFetchMethod. It starts on LoadFromFile. Each CheckedChanged handler copies its own choice
 * into the property, and SearchEnabled moves the selection when the search option is switched on
 * or off.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.Contracts;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public partial class AsupFetchMethodChoiceControl : UserControl
	{
		public AsupFetchMethodChoiceControl ( )
		{
			InitializeComponent ( );
			LoadFromFileButton.Checked = true;
			ChosenFetchMethod = FetchMethod.LoadFromFile;
		}

		public bool SearchEnabled
		{
			get { return searchEnabled; }
			set
			{
				searchEnabled = value;
				SearchRepositoryButton.Enabled = value;
				// Enabling search moves a LoadFromFile choice to SearchRepository, and disabling
				// it moves SearchRepository back to LoadFromFile; a GenerateFromSystem choice is
				// left alone either way.
				if ( value && ChosenFetchMethod == FetchMethod.LoadFromFile )
				{
					SearchRepositoryButton.Checked = true;
					ChosenFetchMethod = FetchMethod.SearchRepository;
				}
				else if ( !value && ChosenFetchMethod == FetchMethod.SearchRepository )
				{
					LoadFromFileButton.Checked = true;
					ChosenFetchMethod = FetchMethod.LoadFromFile;
				}
			}
		}

		private bool searchEnabled;

		public FetchMethod ChosenFetchMethod { get; private set; }

		/// <summary>
		/// Radio buttons raise CheckedChanged when they are unchecked too, so each handler acts
		/// only when its own button became checked.
		/// </summary>
		private void SearchRepositoryButton_CheckedChanged ( object sender, EventArgs e )
		{
			if ( SearchRepositoryButton.Checked )
			{
				ChosenFetchMethod = FetchMethod.SearchRepository;
			}
		}

		private void LoadFromFileButton_CheckedChanged ( object sender, EventArgs e )
		{
			if ( LoadFromFileButton.Checked )
			{
				ChosenFetchMethod = FetchMethod.LoadFromFile;
			}
		}

		private void GenerateFromSystemButton_CheckedChanged ( object sender, EventArgs e )
		{
			if ( GenerateFromSystemButton.Checked )
			{
				ChosenFetchMethod = FetchMethod.GenerateFromSystem;
			}
		}
	}
}
