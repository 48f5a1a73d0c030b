/*
 * Wires one upload into the dialog's BackgroundWorker and view model, then starts it.
 * RunBackgroundWorker reads the whole file into memory and hooks progress, work and completion
 * handlers onto the shared WebClient and the worker. It then switches the dialog to its busy state
 * and calls RunWorkerAsync. The work handler waits for the upload and keeps the server's reply as
 * the worker's result. The completion handler either reports the error or cancellation or writes
 * the reply into the project. CancelfileUploading and CancellationPending act on that same client
 * and on the worker arguments while the upload runs.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    /// <summary>
    /// Uploads a published project (.spz) to the Synergy web server on the upload dialog's
    /// background worker: http://{SynergyWebIp}/Publish/Upload.ashx?{headers}, the file as the
    /// request body. The server answers "version,date,publisher", which goes back into the project.
    /// </summary>
    public class FileSender
    {
        private readonly WebClient client = new WebClient();

        public bool IsUploadClick { get; private set; }

        public DoWorkEventArgs DoWorkArgs { get; private set; }

        public void RunBackgroundWorker(DialogBox dialogBox, string headers, string filePath, BackgroundWorker fileUploader, UploadProjectProcessViewModel viewModel)
        {
            // The headers go after the '?' unchanged, so the caller must pass them already encoded
            // for a query string.
            var address = new Uri(string.Format("http://{0}/Publish/Upload.ashx?{1}", FrameworkUtil.Instance.SynergyWebIp, headers));
            var contents = File.ReadAllBytes(filePath);
            var started = DateTime.Now;

            client.UploadProgressChanged += (sender, e) =>
            {
                // Elapsed time is floored at a millisecond and the file length at one byte, so no
                // division here is by zero. For example, 500,000 of 2,000,000 bytes sent after 2 s
                // gives 25 percent, 250,000 B/s and 6 s left (00:00:06).
                var seconds = Math.Max((DateTime.Now - started).TotalSeconds, 0.001);
                var bytesPerSecond = e.BytesSent / seconds;
                viewModel.PBProgress = (e.BytesSent * 100 / Math.Max(contents.Length, 1)).ToString();
                viewModel.TransferedData = FileSizeFormater.FormatByteToString(e.BytesSent);
                viewModel.TransferSpeed = FileSizeFormater.FormatByteToString((long)bytesPerSecond) + "/s";
                viewModel.RemainingData = FileSizeFormater.FormatByteToString(contents.Length - e.BytesSent);
                viewModel.LeftTime = TimeSpan.FromSeconds((contents.Length - e.BytesSent) / Math.Max(bytesPerSecond, 1)).ToString(@"hh\:mm\:ss");
            };
            fileUploader.DoWork += (sender, e) =>
            {
                DoWorkArgs = e;
                IsUploadClick = true;
                // Result blocks this worker thread until the upload ends. A cancelled or failed
                // upload throws here, and the exception reaches the completion handler as e.Error.
                e.Result = client.Encoding.GetString(client.UploadDataTaskAsync(address, "POST", contents).Result);
            };
            fileUploader.RunWorkerCompleted += (sender, e) =>
            {
                IsUploadClick = false;
                viewModel.IsMarquee = false;
                viewModel.IsCancelVisible = Visibility.Collapsed;
                viewModel.IsCloseVisible = Visibility.Visible;
                if (e.Error != null || DoWorkArgs.Cancel)
                {
                    viewModel.Header = "The upload did not complete.";
                    // GetBaseException unwraps the AggregateException that Result throws, so the
                    // underlying message is shown.
                    viewModel.Status = e.Error == null ? "Cancelled" : e.Error.GetBaseException().Message;
                }
                else
                {
                    // The reply is split on commas into version (parsed as an int), date and
                    // publisher, in that order.
                    var reply = ((string)e.Result).Split(',');
                    viewModel.UpdateProjectDetails(int.Parse(reply[0]), reply[1], reply[2]);
                    if (viewModel.PViewModel.AddProjectViewModel != null)
                    {
                        viewModel.PViewModel.AddProjectViewModel.UpdateProjectDetails(viewModel);
                    }
                    viewModel.Header = "Your Project has been uploaded.";
                    viewModel.Status = "Done";
                }
                viewModel.SetUploadButtonVisibility(true);
            };
            viewModel.SetUploadButtonVisibility(false);
            viewModel.IsMarquee = true;
            fileUploader.RunWorkerAsync();
        }

        public void CancelfileUploading()
        {
            client.CancelAsync();
        }

        public void CancellationPending(DoWorkEventArgs args)
        {
            if (args != null)
            {
                args.Cancel = true;
            }
        }
    }
}
