using System;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.Metrics;
using SynergyWeb;
using Xunit;

namespace GaldaLor.Synergy.Tests.Metrics
{
    /// <summary>
    /// The metrics log (SynergyMetrics.dat) and its post to the metrics/activation stand-in, which
    /// stores the post and refuses activation. The validator's refusal window is WPF and not shown here;
    /// the tests check what it judges: the stored reply.
    /// </summary>
    [Collection("SynergySettings")]
    public class MetricsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "synergy-metrics-" + Guid.NewGuid().ToString("N"));
        private readonly SynergyWebServer server;

        public MetricsTests()
        {
            Directory.CreateDirectory(folder);
            server = new SynergyWebServer(folder);
            PostMetricsRoute.Register(server, folder);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ReportIsLoggedUnderItsOwnNameWhenCalledByAnother()
        {
            SynergyMetricsLog log = SynergyMetricsLog.Instance;
            log.ClearLog();

            Assert.True(ReportGeneratedMetric.Log(ReportGeneratedMetric.ReportType.EXPORT, false, true, true, false, "FAS", "plugin.id"));
            Assert.True(log.Log("plugin.id", SynergyMetricsLog.MetricsTypes.PluginLaunch, 0, "1.2"));

            string[] lines = File.ReadAllLines(log.FileName);
            Assert.Equal(new[] { "plugin.id", "11", "0", "EnvSum-Export; all-imported; 7-Mode; ProductLines(FAS)" }, lines[0].Split('\t').Skip(1));
            Assert.Equal(new[] { "plugin.id", "3", "0", "1.2" }, lines[1].Split('\t').Skip(1));
            log.ClearLog();
        }

        [Fact]
        public void PostIsStoredByTheServerAndActivationIsRefused()
        {
            SynergyMetricsResponse.DeleteDefaultFile();
            SynergyMetricsLog log = SynergyMetricsLog.Instance;
            log.Log("plugin.id", (int)MetricCode.SynergyStart);
            var post = new SynergyMetricsPost();

            post.PostData(log, string.Format("http://{0}/PostMetrics/PostMetrics.ashx", server.Address));

            string stored = Directory.GetFiles(Path.Combine(folder, "PostMetrics", "received")).Single();
            Assert.Equal(post.Data, File.ReadAllText(stored));
            Assert.Contains("<SynergyMetricsPost>", post.Data);
            // The reply carries no signed activation, so nothing is kept for the validator to accept.
            Assert.Null(post.Response);
            Assert.Null(SynergyMetricsResponse.CreateFromDefaultFile());
        }

        [Fact]
        public void ARefusedPostKeepsTheMetricsLog()
        {
            SynergyMetricsLog log = SynergyMetricsLog.Instance;
            log.ClearLog();
            log.Log("plugin.id", (int)MetricCode.SynergyStart);

            // The stand-in's refusal carries no valid hash: the post failed and its metrics stay to be sent again.
            Assert.False(new SynergyMetricsPost().PostData(log, string.Format("http://{0}/PostMetrics/PostMetrics.ashx", server.Address)));

            string[] codes = File.ReadAllLines(log.FileName).Select(l => l.Split('\t')[2]).ToArray();
            Assert.Equal(new[] { "1", "6" }, codes);
            log.ClearLog();
        }
    }
}
