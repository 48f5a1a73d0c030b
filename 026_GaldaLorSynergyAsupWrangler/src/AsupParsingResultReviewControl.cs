/*
 * Review panel that shows parsing messages in one grid and ASUP metadata in another. Assigning
 * either property stores the sequence and rebinds its grid, and Clear unbinds both. The message
 * grid colours its Level column by severity.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public partial class AsupParsingResultReviewControl : UserControl, IHelpUsersReviewAsupParsingResults
	{
		public AsupParsingResultReviewControl ()
		{
			InitializeComponent ();
		}

		private IEnumerable<AsupParsingMessage> messages;
		public IEnumerable<AsupParsingMessage> Messages {
			get {
				return messages;
			}
			set
			{
				messages = value;
				simpleAsupMessageBindingSource.DataSource = value;

				if ( value != null )
				{
					// The row resize is queued with BeginInvoke, so it runs later on the UI thread
					// after the setter returns; BeginInvoke needs the control's handle to exist.
					MethodInvoker invokeThis = delegate
					{
						dataGridView1.AutoResizeRows ( );
					};
					BeginInvoke ( invokeThis );
				}
			}
		}

		private IEnumerable<AsupDetails> asupDetails;

		public IEnumerable<AsupDetails> AsupDetails
		{
			get { return asupDetails; }
			set
			{
				asupDetails = value;
				asupMetadataSource.DataSource = value;

				if ( value != null )
				{
					MethodInvoker invokeThis = delegate
					{
						dataGridView1.AutoResizeRows ( );
					};
					BeginInvoke ( invokeThis );
				}
			}
		}

		public void Clear ()
		{
			Messages = null;
			AsupDetails = null;
		}

		/// <summary>
		/// Column 2 is Level, the third column in the designer's order. The row's message is looked
		/// up by position in messages, so grid rows must stay in the same order as the sequence.
		/// </summary>
		private void DataGridView1_CellFormatting ( object sender, DataGridViewCellFormattingEventArgs e )
		{
			// look if it's the right column index
			if ( e.ColumnIndex != 2 ) return;

			// this does the cool column coloring based on value
			AsupParsingMessage msg = messages.ElementAt<AsupParsingMessage>(e.RowIndex);
			// Levels not listed keep the default colour; Refusal and Error share orange-red.
			switch ( msg.Level )
			{
				case AsupParsingMessage.WarningLevel.Crash:
					e.CellStyle.ForeColor = Color.Red;
					break;

				case AsupParsingMessage.WarningLevel.Refusal:
					e.CellStyle.ForeColor = Color.OrangeRed;
					break;

				case AsupParsingMessage.WarningLevel.Error:
					e.CellStyle.ForeColor = Color.OrangeRed;
					break;

				case AsupParsingMessage.WarningLevel.Warning:
					e.CellStyle.ForeColor = Color.Orange;
					break;
			}
		}
	}
}
