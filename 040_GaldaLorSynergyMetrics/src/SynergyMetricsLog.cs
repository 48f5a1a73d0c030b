using GaldaLor.Synergy.Common;
using System;
using System.IO;

namespace GaldaLor.Synergy.Metrics
{
    public class SynergyMetricsLog
    {
        /// <summary>
        /// Other names that callers use for MetricCode values.
        /// </summary>
        public static class MetricsTypes
        {
            public const int PluginLaunch = (int)MetricCode.PluginFormLoaded;
            public const int PluginTerminate = (int)MetricCode.PluginFormClosed;
            public const int NetworkContext = (int)MetricCode.NetworkStatus;
            public const int PluginSaveSucceeded = (int)MetricCode.PluginDataSaved;
        }

        /// <summary>
        /// Singleton of SynergyMetricsLog class
        /// </summary>
        private static readonly Object objLog = new Object();
        public static SynergyMetricsLog Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new SynergyMetricsLog();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Name of metrics data file
        /// </summary>
        private const string MetricsFileName = "SynergyMetrics.dat";

        /// <summary>
        /// Name of metrics data file with full path
        /// </summary>
        private string fileName;

        /// <summary>
        /// Private constructor returns the singleton of SynergyMetrics
        /// </summary>
        private SynergyMetricsLog()
        {
            InitializeLogFile();
        }

        public string FileName { get { return fileName; } }

        private static readonly Object objLock = new Object();
        private static SynergyMetricsLog instance = null;

        /// <summary>
        /// InitializeLogFile builds the fullpath of the metrics log file in the data directory
        /// and moves a metrics file left in the old data directory there.
        /// </summary>
        private void InitializeLogFile()
        {
            SynergySettings ss = SynergySettings.Instance;
            fileName = Path.Combine(ss.DataDirectory, MetricsFileName);

            if (!File.Exists(FileName))
            {
                string oldMetricsFile = Path.Combine(ss.OldDataDirectory, MetricsFileName);
                if (File.Exists(oldMetricsFile))
                {
                    try
                    {
                        File.Copy(oldMetricsFile, FileName);
                        if (File.Exists(FileName))
                        {
                            File.Delete(oldMetricsFile);
                        }
                    }
                    catch
                    {
                        // ignore any failure here, we'll just start over with empty metrics file.
                    }
                }
            }
        }

        /// <summary>
        /// ClearLog reinitializes the log file, removing all recorded metrics.
        /// </summary>
        /// <returns></returns>
        public bool ClearLog()
        {
            bool success = false;

            lock (objLog)
            {
                try
                {
                    File.Delete(fileName);
                    success = true;
                }
                catch
                {
                }
            }

            return success;
        }

        /// <summary>
        /// Log records the specified metric in the metrics log file.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="code"></param>
        /// <param name="subCode"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Log(string id, int code, int subCode = 0, string data = "")
        {
            const string MetricRecordFormat = "{1}{0}{2}{0}{3}{0}{4}{0}{5}";
            bool success = false;

            lock (objLog)
            {
                try
                {
                    using (FileStream fsMetrics = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.Read))
                    if (fsMetrics != null)
                    {
                        StreamWriter swMetrics = new StreamWriter(fsMetrics);
                        if (swMetrics != null)
                        {
                            object[] metricValues = { '\t', TimeUtil.GetUnixTime(), id, code, subCode, data };
                            string metricRecord = string.Format(MetricRecordFormat, metricValues);
                            swMetrics.WriteLine(metricRecord);
                            swMetrics.Close();
                            success = true;
                        }
                    }
                }
                catch
                {
                }
            }

            return success;
        }
    }
}
