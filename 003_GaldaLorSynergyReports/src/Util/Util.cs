/*
 * General helpers for the report generator: comparing dot-separated ONTAP version strings,
 * building and creating the default output folder tree, formatting a drive's capacity for
 * aggregate commands, and logging a report-generated metric with flags taken from the storage
 * systems. All methods are static and share no state.
 */
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Collections;
using System.Runtime.InteropServices;
using GaldaLor.Synergy.CommonMath;
using Units = GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Reports.Util
{
    public class Util
    {
        #region General Purpose
        /// <summary>
        /// Compares segment by segment as integers after turning each non-digit into 0, so "1a"
        /// becomes 10, and returns on the first segment that differs. Examples: "9.1" vs "9.0" is
        /// true; "9.1" vs "9" is true because the compare string runs out first; "9" vs "9.1" is
        /// false; equal strings return includeCompareOntapVersion.
        /// </summary>
        public static Boolean IsHigherONTAPVersion(String strOntapversion, String compareOntapVersion, Boolean includeCompareOntapVersion = true)
        {
            String[] strArr = strOntapversion.Split('.');
            String[] compArr = compareOntapVersion.Split('.');

            String strVer = null;
            String compVer = null;
            int strVersion;
            int compVersion;

            for (int idx = 0; idx <= strArr.Length - 1; idx++)
            {
                if (compArr.Length < idx + 1) return true;    //strOntapversion is higher version when comp ver has less version set

                // An empty segment in the first string, as in "9..1", is skipped without comparing
                // its counterpart.
                if (string.IsNullOrEmpty(strArr[idx])) continue;  //Skip If zero length string

                strVer = strArr[idx];
                compVer = compArr[idx];

                //Replace non numeric characters with '0'
                if (!IsNumeric(strVer))
                {
                    strVer = Regex.Replace(strVer, @"\D", "0");
                }
                if (!IsNumeric(compVer))
                {
                    compVer = Regex.Replace(compVer, @"\D", "0");
                }

                strVersion = Convert.ToInt32(strVer);
                compVersion = Convert.ToInt32(compVer);
                if (strVersion != compVersion)
                {
                    if (strVersion > compVersion) return true;  //strOntapversion is higher version
                    else return false;  //strOntapversion is lower version
                }
            }

            if (compArr.Length > strArr.Length) return false; //strOntapversion is lower version

            if (includeCompareOntapVersion) return true; //strOntapversion is same version or higher version

            return false;
        }

        /// <summary>
        /// Needs one or more digits and nothing else; an empty string does not match.
        /// </summary>
        private static Boolean IsNumeric(string value)
        {
            Regex patternRegex = new Regex("^\\d+$");

            // Check to see if we are entirely numbers   
            return patternRegex.Match(value).Success;
        }

        /// <summary>
        /// Builds
        /// &lt;MyPortfolio&gt;/&lt;customer&gt;/&lt;project&gt;/&lt;scenario&gt;/&lt;folderName&gt;,
        /// creating each missing level; null customer or project names become "Untitled".
        /// </summary>
        public static string CreateDefaultOutputLocation(Project project, String scenarioName, String folderName)
        {            
            KnowsWhereToSaveMyPortfolio wherePortfoliosLive = new KnowsWhereToSaveMyPortfolio();
            String customerName = project.CustomerName == null ? "Untitled" : project.CustomerName;
            String projectName = project.Name == null ? "Untitled" : project.Name;
            
            string MyPortfolioFilePath = wherePortfoliosLive.MyPortfolioFolderPath;
            CreateDirectoryIfDoesNotExists(Path.Combine(MyPortfolioFilePath, customerName));
            CreateDirectoryIfDoesNotExists(Path.Combine(MyPortfolioFilePath, customerName, projectName));
            CreateDirectoryIfDoesNotExists(Path.Combine(MyPortfolioFilePath, customerName, projectName, scenarioName));
            CreateDirectoryIfDoesNotExists(Path.Combine(MyPortfolioFilePath, customerName, projectName, scenarioName, folderName));
            return Path.Combine(MyPortfolioFilePath, customerName, projectName, scenarioName, folderName);
        }

        private static void CreateDirectoryIfDoesNotExists(String path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Returns the drive's capacity as a whole-number string after passing a KiB value through
        /// the Units GB type; a null drive gives "0". The KiB value is the physical model's
        /// right-sized capacity when known, Size_Bytes divided by 1024 for third-party drives, and
        /// the capacity summary otherwise.
        /// </summary>
        public static string GetDriveSizeForAggregateCommands(Drive drive)
        {
            decimal m_additionalUnallocatedSpace = 0;
            if (drive == null) return string.Format("{0:0}", m_additionalUnallocatedSpace);

            if (drive is PhysicalDrive && ((PhysicalDrive)drive).PhysicalModelIfKnown != null)
            {
                m_additionalUnallocatedSpace = (decimal)(Units.WrappedDecimal)(Units.GB)(Units.KiB)((PhysicalDrive)drive).PhysicalModelIfKnown.RightSizedCapacity_KiB;
            }
            else if (drive is ThirdPartyDrive)
            {
                m_additionalUnallocatedSpace = (decimal)(Units.WrappedDecimal)(Units.GB)(Units.KiB)((decimal)((ThirdPartyDrive)drive).Size_Bytes / 1024m);
            }
            else
            {
                m_additionalUnallocatedSpace = (decimal)(Units.WrappedDecimal)(Units.GB)(Units.KiB)((Units.WrappedDecimal)drive.CapacitySummary.RightSizedCapacity).Value;
            }

            // "{0:0}" rounds to a whole number with no decimals.
            return string.Format("{0:0}", m_additionalUnallocatedSpace);
        }

        /// <summary>
        /// A null model is passed on as null systems, which logs every flag as false and no product
        /// lines.
        /// </summary>
        public static Boolean LogReportGenerated(ReportGeneratedMetric.ReportType reportType, ScenarioModel model, [Optional] String pluginId)
        {
            return LogReportGenerated(reportType, model != null ? model.StorageSystems : null, pluginId);
        }

        public static Boolean LogReportGenerated(ReportGeneratedMetric.ReportType reportType, IEnumerable<StorageSystem> storageSystems, [Optional] String pluginId)
        {
            if (storageSystems != null)
            {
                // Each flag is worked out on its own: a single imported C-mode system gives C-mode
                // and import true, seven-mode and non-import false. E-Series systems count as
                // non-C-mode here.
                Boolean isClusterMode = storageSystems.Any(s => s.IsCMode);
                Boolean isSevenMode = storageSystems.Any(s => !s.IsCMode);
                Boolean isImport = storageSystems.Any(s => s.IsImported);
                Boolean isNonImport = storageSystems.Any(s => !s.IsImported);
                String lineups = ExtendsModel.GetProductLinesString(storageSystems);

                return ReportGeneratedMetric.Log(reportType, isClusterMode, isSevenMode, isImport, isNonImport, lineups, pluginId);
            }
            else
            {
                return ReportGeneratedMetric.Log(reportType, false, false, false, false, null, pluginId);
            }
        }
        #endregion
    }
}
