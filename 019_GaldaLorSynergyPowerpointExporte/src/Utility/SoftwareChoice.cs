using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.PowerpointExporter.Utility
{
	/// <summary>
	/// The Class For Displaying The Different Applications With their associated checkboxes in listbox
	/// </summary>
	[AutoNotifyPropertyChanged]
	public class SoftwareChoice
	{
		/// <summary>
		/// Text and IsChecked raise change notifications through the AutoNotifyPropertyChanged
		/// aspect, so the listbox checkboxes stay in step with these fields.
		/// </summary>
		private string name;
		private bool check;

        public SoftwareChoice(string name)
        {
            this.name = name;
            // Every option starts unticked.
            this.check = false;
        }

		
		public string Text 
		{ 
			get
			{
                return this.name;
			}
			set
			{
                this.name = value;
			}
		}

		public bool IsChecked 
		{ 
			get
			{
                return this.check;
			}
			set
			{
                this.check = value;
			}
		}
	}
}
