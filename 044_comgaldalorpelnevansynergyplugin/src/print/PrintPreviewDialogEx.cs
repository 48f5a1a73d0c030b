/*
 * Extends the standard print preview dialog with Page Setup and Print buttons at the front of its
 * toolbar, a fixed window placement, and a page range of the whole document. A caller assigns
 * Document, then calls SetDefaultPrinterSettings with the page count, and then shows the dialog.
 * Both buttons read and write the document's printer settings, and their errors, like other
 * printing errors, go to one shared message box handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace com.galdalor.pelnevan.synergy.plugin.util.print
{
    public class PrintPreviewDialogEx : PrintPreviewDialog
    {
        private ToolStripButton pageSetup;
        private ToolStripButton print;

        public PrintPreviewDialogEx()
        {
            // Placement is done in the Shown handler, because the screen the dialog opens on is
            // known only then.
            this.Shown += new EventHandler(Handle_Shown);
            SetupToolStrip();
            this.Name = @"ppvDialog";
            UseAntiAlias = true;
            this.PrintPreviewControl.Columns = 1;
            this.PrintPreviewControl.StartPage = 0;
        }

        /// <summary>
        /// Needs Document to be set first; otherwise nothing changes.
        /// </summary>
        public void SetDefaultPrinterSettings(int pageCount)
        {
            if ((Document != null) && (Document.PrinterSettings != null))
            {
                Document.PrinterSettings.MinimumPage = 1;
                Document.PrinterSettings.MaximumPage = pageCount;
                Document.PrinterSettings.FromPage = 1;
                Document.PrinterSettings.ToPage = pageCount;
            }
        }

        #region toolStrip stuff

        private void SetupToolStrip()
        {           
            ToolStrip toolStrip = null;
            // Uses the first ToolStrip found among the dialog's controls; if there is none, no
            // buttons are added.
            foreach (Control control in this.Controls)
            {
                if (control is ToolStrip)
                {
                    toolStrip = (ToolStrip)control;
                    break;
                }
            }

            if (toolStrip != null)
            {
                pageSetup = new ToolStripButton(@"Page &Setup");
                pageSetup.ToolTipText = @"Page Setup";
                pageSetup.Name = @"PageSetup";
                pageSetup.Click += new EventHandler(PageSetup_Click);

                print = new ToolStripButton(@"&Print");
                print.ToolTipText = @"Print";
                print.Name = @"btnPrint";
                print.Click += new EventHandler(Print_Click);

                // Captured before the insertions, when it is still the first item; the Print
                // button then takes its image and style, and it is hidden.
                ToolStripButton zoom = toolStrip.Items[0] as ToolStripButton;
                toolStrip.Items.Insert(0, pageSetup);
                toolStrip.Items.Insert(1, print);

                if (zoom != null)
                {
                    print.Image = zoom.Image;
                    print.DisplayStyle = zoom.DisplayStyle;
                    zoom.Visible = false;
                }
            }
        }        

        void Handle_Shown(object sender, EventArgs e)
        {
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            // Places the window by fractions of the working area: for 1920 by 1040 this gives x
            // 441, y 41, width 1036 and height 956, since the casts truncate.
            this.SetDesktopBounds((int)((float)screen.Width * 0.23), (int)((float)screen.Height * 0.04), (int)((float)screen.Width * 0.54), (int)((float)screen.Height * 0.92));
            // Makes the preview render again at the new size.
            this.PrintPreviewControl.InvalidatePreview();    
        }

        void PageSetup_Click(object sender, EventArgs e)
        {
            try
            {
                PageSetupDialog dialog = new PageSetupDialog();
                dialog.PageSettings = Document.DefaultPageSettings;
                dialog.PrinterSettings = Document.PrinterSettings;

                DialogResult result = dialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    Document.PrinterSettings = dialog.PrinterSettings;
                    // Both settings are written back only on OK, and then the preview is rendered
                    // again with the new page layout.
                    Document.DefaultPageSettings = dialog.PageSettings;
                    this.PrintPreviewControl.InvalidatePreview();
                }
            }
            catch (Exception ex)
            {
                HandlePrintingError(ex);
            }
        }

        void Print_Click(object sender, EventArgs e)
        {
            try
            {
                PrintDialog dialog = new PrintDialog();
                dialog.Document = Document;

                dialog.AllowCurrentPage = false;
                dialog.AllowSelection = false;
                // Only a page range can be chosen, not the current page or a selection.
                dialog.AllowSomePages = true;
                dialog.PrinterSettings = Document.PrinterSettings;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Document.PrinterSettings = dialog.PrinterSettings;
                    Document.Print();
                    // Resets the range after printing so that a later print starts with the whole
                    // document again.
                    Document.PrinterSettings.PrintRange = PrintRange.AllPages;
                }
            }
            catch (Exception ex)
            {
                HandlePrintingError(ex);
            }
        }

        #endregion

        public static void HandlePrintingError(Exception ex)
        {
            // Index 0 is the exception type, 1 its message and 2 a line break.
            string message = string.Format("An error occurred while printing.  Your printer may be unavailable." + 
                                           "{2}Please check your printer and try again." +
                                           "{2}{2}Exception:  {0}{2}{2}{1}", ex.GetType().FullName, ex.Message, Environment.NewLine);

            MessageBox.Show(message, "GaldaLor Synergy - Printing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PrintPreviewDialogEx
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "PrintPreviewDialogEx";
            this.ResumeLayout(false);

        }
    }
}
