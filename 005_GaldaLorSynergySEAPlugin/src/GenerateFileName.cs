/*
 * Chooses where the spreadsheet report is saved and writes it there. The caller sets ProjectName,
 * ScenarioMetadataName and HostName, then calls ShowFileDialogBox. That method suggests a name in
 * the Windows Temp folder that does not clash with an existing file. If the user confirms, the
 * caller passes the workbook to SaveReportToDisk. The filepath field carries the suggestion into
 * the dialog and the user's choice out of it to the save.
 */
using System.Text;
using Aspose.Cells;
using Microsoft.Win32;
using FW=System.Windows.Forms;
using System;
using System.Windows;
using System.Diagnostics;
using System.IO;

namespace GaldaLor.Synergy.SEA.Plugin
{
    /// <summary>
    /// This class is used to save file name
    /// </summary>
    public class GenerateFileName
    {
        private string defaultDir = string.Empty;
        private string filepath = string.Empty;
        /// <summary>
        /// This Microsoft.Win32 dialog's ShowDialog returns a nullable bool.
        /// </summary>
        private SaveFileDialog savedlg = new SaveFileDialog();
        private Workbook workbook = new Workbook();

        public string FilePath
        {
            get { return filepath; }
            set { filepath = value; }
        }

        /// <summary>
        /// gets/sets project name
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// gets/sets ScenarioMetadata name
        /// </summary>
        public string ScenarioMetadataName { get; set; }


        /// <summary>
        /// gets/sets HostName based on StorageSystems 0
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// Saves the Execl File with few constraint.
        /// </summary>
        /// <param name="workbook"></param>
        public void SaveReportToDisk(Workbook workbook)
        {
            try
            {
                workbook.Save(filepath, FileFormatType.Xlsx);
                // The folder is the text before the last backslash, e.g.
                // C:\Windows\Temp\P-S-h.xlsx gives C:\Windows\Temp. Process.Start on a folder
                // opens it in the shell.
                var folderPath = filepath.Substring(0, filepath.LastIndexOf("\\"));
                Process.Start(folderPath);
            }
            catch
            {
                // Any exception from saving or from opening the folder lands here. Retry calls
                // this method again with the same path and workbook, and this repeats until the
                // save succeeds or the user picks Cancel, which returns without saving.
                var result = FW.MessageBox.Show("File already exist and it is being opened or used by another process. Please close the process and try again.",
                          "GaldaLor Synergy - Error",
                          FW.MessageBoxButtons.RetryCancel,
                          FW.MessageBoxIcon.Hand,
                          FW.MessageBoxDefaultButton.Button2);

                if (result == FW.DialogResult.Retry)
                {
                    // try again
                    SaveReportToDisk(workbook);
                }
            }
        }

        /// <summary>
        /// ShowFileDialogBox
        /// </summary>
        /// <returns></returns>
        public bool ShowFileDialogBox()
        {
            // GetFilePath must run first because it sets defaultDir, which both the dialog's
            // starting folder and the clash check in CreateNewFileName read.
            filepath = GetFilePath();
            savedlg.DefaultExt = ".xlsx";
            savedlg.Filter = "Excel Files (.xlsx)|*.xlsx";
            savedlg.InitialDirectory = defaultDir;
            savedlg.FileName = filepath;

            bool? dialogresult = savedlg.ShowDialog();
            // filepath takes the dialog's file name even when the user cancels; the caller saves
            // only when this method returns true.
            filepath = savedlg.FileName;
            return dialogresult.Value;
        }

        private string GetFilePath()
        {
            // Reset on each call to the Windows folder plus Temp, e.g. C:\Windows\Temp.
            defaultDir = Environment.GetFolderPath(System.Environment.SpecialFolder.Windows) + "\\Temp";
            return Path.Combine(defaultDir, GetFileName(HostName, ProjectName, ScenarioMetadataName) + ".xlsx");
        }

        /// <summary>
        /// Generates Filename based on Project Name, Scenario name and host name.
        /// </summary>
        /// <param name="HostName"></param>
        /// <param name="projectName"></param>
        /// <param name="scenarioMetadataName"></param>
        /// <returns></returns>
        private string GetFileName(string HostName, string projectName, string scenarioMetadataName)
        {
            StringBuilder sbFileName = new StringBuilder();
            // Parts are joined as project-scenario-host, e.g. Proj, Scen and host01 give
            // Proj-Scen-host01 before any numbering.
            if (!string.IsNullOrEmpty(projectName))
            {
                sbFileName.Append(projectName);
                sbFileName.Append("-");
            }
            // The test passes only for a non-empty name other than Untitled; null, empty and
            // Untitled add neither the name nor the hyphen.
            if (!"Untitled".Equals(scenarioMetadataName) && !string.IsNullOrEmpty(scenarioMetadataName) && scenarioMetadataName != "")
            {
                sbFileName.Append(scenarioMetadataName);
                sbFileName.Append("-");
            }
            if (!string.IsNullOrEmpty(HostName))
            {
                sbFileName.Append(HostName);
            }
            string reportName = CreateNewFileName(sbFileName.ToString(), 1);
            return reportName;
        }

        /// <summary>
        /// CreateNewFileName
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private string CreateNewFileName(string fileName, int count)
        {
            // On each clash, a trailing numeric suffix is stripped and the current count is
            // appended, then the check repeats with count plus one. If A.xlsx and A(1).xlsx exist,
            // A becomes A(1) and then A(2), which is returned. The result has no extension;
            // GetFilePath adds it.
            string newPath = Path.Combine(defaultDir, fileName + ".xlsx");
            if (File.Exists(newPath))
            {
                fileName = GetIndex(fileName) + "(" + count + ")";
                fileName = CreateNewFileName(fileName, count = count + 1);
            }
            return fileName;
        }

        /// <summary>
        /// Gets the index from a file name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetIndex(string name)
        {
            // Strips a trailing (number) suffix so that renumbering replaces it instead of
            // stacking, e.g. A(1) becomes A. Bracketed text that is not a number, or a bracket at
            // position 0, leaves the name unchanged. A failing int.Parse is the signal, and its
            // exception is swallowed.
            int startIndex = name.LastIndexOf("(");
            int endIndex = name.LastIndexOf(")");
            if (startIndex > 0 && endIndex > startIndex)
            {
                string index = name.Trim().Substring(startIndex + 1, ((endIndex - 1) - startIndex));
                if (!string.IsNullOrEmpty(index))
                {
                    try
                    {
                        int.Parse(index);
                        name = name.Remove(startIndex, name.Length - startIndex);
                    }
                    catch
                    {

                    }
                }
            }
            return name;
        }
    }
}
