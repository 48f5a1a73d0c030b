/*
 * Writes per-controller, per-host and per-cluster command script files into one folder from a
 * scenario model. Generate logs a report metric and warns through a modal message box about
 * storage systems with no bound platform. It then runs the seven Generate*Output methods in a
 * fixed order. Each of those selects its model objects, deletes any old file at the target path
 * and writes builder text through AddCommandOutputIfNotNull. All of them except the per-controller
 * _cmds.txt output then delete the file again if nothing was written to it.
 */
namespace GaldaLor.Synergy.Reports.CLIOutput
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.Reports.Util;
    using GaldaLor.Synergy.Metrics;
    using Microsoft.VisualBasic;
    using GaldaLor.Synergy.CommonMath.Units;

    /// <summary>
    /// This class generate Ontap commands to configure different systems
    /// </summary>
    public class CLIScriptsEngine
    {
        private ScenarioModel scenarioModel;

        /// <summary>
        /// Each file name is joined to this folder with Path.Combine. The folder is not created
        /// here, so StreamWriter throws if it does not exist.
        /// </summary>
        private string folderPath;

        /// <summary>
        /// Initializes a new instance of the CLIScriptsEngine class.
        /// </summary>
        /// <param name="model">the scenario Model used to write Ontap commands.</param>
        /// <param name="folderPath">the folder path where scripts will be written.</param>
        public CLIScriptsEngine(ScenarioModel model, string folderPath)
        {
            this.scenarioModel = model;
            this.folderPath = folderPath;
        }

        /// <summary>
        /// Generate all the files.
        /// </summary>
        /// <returns>true if the generation has succeeded</returns>
        public bool Generate()
        {
            // The metric is logged before any file is written, so it is recorded even when a later
            // step throws.
            LogReportGeneratedMetric();

            try
            {
                // These are the systems that every per-controller output skips through its
                // BoundPlatformIfKnown != null filter. Here they are only reported.
                IEnumerable<StorageSystem> systems = scenarioModel.StorageSystems.Where(s => s.BoundPlatformIfKnown == null);
                if (systems.Count() > 0)
                {
                    // Builds text such as "A, B, ". Trim and then Trim(',') turn it into "A, B"
                    // for the message.
                    string systemsName = string.Empty;
                    systems.ToList().ForEach(s => systemsName += s.GetStorageSystemName() + ", ");
                    // MsgBox is modal, so generation waits until the user closes it and then
                    // continues for the systems that do have a platform.
                    Microsoft.VisualBasic.Interaction.MsgBox("Product database lacks details for platform. Hence CLI output could not be generated for the following systems: " + systemsName.Trim().Trim(new char[] { ',' }));
                }

                GenerateFilerOutput();
                GenerateSnapDriveOutput();
                GenerateCronJobOutput();
                GenerateSnapMirrorConfigOutput();
                GenerateSnapMirrorInitOutput();
                GenerateVServerOutput();
                GenerateInfiniteVolumeOutput();
            }
            catch (Exception ex)
            {
                // Any failure leaves the method as an exception, so a return of true means every
                // output method completed. Files written before the failure stay on disk.
                throw ex;
            }

            return true;
        }

        private void GenerateFilerOutput()
        {
            // Writes one <controller>_cmds.txt for each controller of every system with a bound
            // platform. Two controllers with the same name map to one path, and the later one's
            // file replaces the earlier one.
            scenarioModel.StorageSystems.Where(s => s.BoundPlatformIfKnown != null).SelectMany(system => system.Controllers).ToList().ForEach(
                controller =>
                    {
                        string fileName = Path.Combine(folderPath, controller.Name + "_cmds.txt");
                        DeleteFileIfAlreadyExist(fileName);
                        using (StreamWriter sw = new StreamWriter(fileName))
                        {
                            // Imported systems get the comment-line header ahead of every command
                            // block.
                            if (controller.StorageSystem.IsImported)
                            {
                                AddWarningInTheOutputForImportedSystem(sw);
                            }

                            // Blocks are written in this builder order, so the cluster create or
                            // join line comes before ports, aggregates and volumes. A builder with
                            // nothing for this controller returns empty text, and its block is
                            // skipped.
                            AddCommandOutputIfNotNull(sw, new ClusterCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new FCPortCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new PortsetCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new AggregateCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new VolumeCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new QtreeCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new IGroupsCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new LUNCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new IPSpaceCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new VirtualFilerCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new NFSCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new CIFSCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new SnapMirrorCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new SnapVaultCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new ControllerOptionsCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new ControllerLicensesCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new LIFCommand().BuildCommand(controller));
                            AddCommandOutputIfNotNull(sw, new InterfaceGroupCommand().BuildCommand(controller));
                        }
                    });
        }

        private void AddWarningInTheOutputForImportedSystem(StreamWriter sw)
        {
            // Each line starts with '#'. The last line has no line break because the WriteLine in
            // AddCommandOutputIfNotNull ends it.
            string importWarningMessage = "#These command lines were generated by Synergy from the configuration of an existing system.\r\n" +
                                          "#The configuration of the existing system might have been altered since the configuration was imported into Synergy.\r\n" +
                                          "#Please proceed with caution if using these command lines to perform modifications to existing systems.";
            AddCommandOutputIfNotNull(sw, importWarningMessage);
        }

        private void GenerateSnapDriveOutput()
        {
            // Writes one <host>_snapdrive.txt for each host. A host with no matching SnapDrive
            // LUNs ends up with no file because DeleteEmptyFile removes it.
            scenarioModel.Hosts.ToList().ForEach(
                host =>
                {
                    string fileName = Path.Combine(folderPath, host.Name + "_snapdrive.txt");
                    DeleteFileIfAlreadyExist(fileName);
                    using (StreamWriter sw = new StreamWriter(fileName))
                    {
                        AddCommandOutputIfNotNull(sw, new SnapDriveCommand().BuildCommand(host));
                    }

                    // This runs after the using block, so the writer has been flushed and closed
                    // before the file length is read.
                    DeleteEmptyFile(fileName);
                });
        }

        private void GenerateSnapMirrorConfigOutput()
        {
            // Only systems that have a bound platform and are not C-Mode get a
            // <controller>_snapmirror.conf file.
            scenarioModel.StorageSystems.Where(s => s.BoundPlatformIfKnown != null).Where(system => !system.IsCMode).SelectMany(system => system.Controllers).ToList().ForEach(
                controller =>
                    {
                        string fileName = Path.Combine(folderPath, controller.Name + "_snapmirror.conf");
                        DeleteFileIfAlreadyExist(fileName);

                        using (StreamWriter sw = new StreamWriter(fileName))
                        {
                            AddCommandOutputIfNotNull(sw, new SnapMirrorConfCommand().BuildCommand(controller));
                        }

                        DeleteEmptyFile(fileName);
                    });
        }

        private void GenerateSnapMirrorInitOutput()
        {
            scenarioModel.StorageSystems.Where(s => s.BoundPlatformIfKnown != null).SelectMany(system => system.Controllers).ToList().ForEach(
                controller =>
                    {
                        string fileName = Path.Combine(folderPath, controller.Name + "_snapmirror_init.txt");
                        DeleteFileIfAlreadyExist(fileName);

                        using (StreamWriter sw = new StreamWriter(fileName))
                        {
                            AddCommandOutputIfNotNull(sw, new SnapMirrorInitCommand().BuildCommand(controller));
                        }

                        DeleteEmptyFile(fileName);
                    });
        }

        private void GenerateVServerOutput()
        {
            // Clusters with no storage systems are skipped. The rest get <cluster>_vserver.txt
            // when VServerCommand returns text.
            scenarioModel.Clusters.Where(c => c.StorageSystems.Count() > 0).ToList().ForEach(
                cluster =>
                {
                    string fileName = Path.Combine(folderPath, cluster.Name + "_vserver.txt");
                    DeleteFileIfAlreadyExist(fileName);

                    using (StreamWriter sw = new StreamWriter(fileName))
                    {
                        AddCommandOutputIfNotNull(sw, new VServerCommand().BuildCommand(cluster));
                    }

                    DeleteEmptyFile(fileName);
                });
        }

        private void GenerateInfiniteVolumeOutput()
        {
            // Uses the same cluster filter as the vserver output and writes
            // <cluster>_infiniteVolume.txt.
            scenarioModel.Clusters.Where(c => c.StorageSystems.Count() > 0).ToList().ForEach(
                cluster =>
                {
                    string fileName = Path.Combine(folderPath, cluster.Name + "_infiniteVolume.txt");
                    DeleteFileIfAlreadyExist(fileName);

                    using (StreamWriter sw = new StreamWriter(fileName))
                    {
                        AddCommandOutputIfNotNull(sw, new InfiniteVolumeCommand().BuildCommand(cluster));
                    }

                    DeleteEmptyFile(fileName);
                });
        }

        private void GenerateCronJobOutput()
        {
            // There is no storage-system filter here, so an empty cluster keeps its file only if
            // CronJobCommand returns text for it.
            scenarioModel.Clusters.ToList().ForEach(
                cluster =>
                {
                    string fileName = Path.Combine(folderPath, cluster.Name + "_cronjob.txt");
                    DeleteFileIfAlreadyExist(fileName);

                    using (StreamWriter sw = new StreamWriter(fileName))
                    {
                        AddCommandOutputIfNotNull(sw, new CronJobCommand().BuildCommand(cluster));
                    }

                    DeleteEmptyFile(fileName);
                });
        }

        private void AddCommandOutputIfNotNull(StreamWriter sw, string output)
        {
            // Null and empty are treated alike, and not even a blank line is written. This is what
            // lets DeleteEmptyFile find files that got no output.
            if (!string.IsNullOrEmpty(output))
            {
                // WriteLine adds the line break, so each block ends on its own line even though
                // builders trim their trailing newline.
                sw.WriteLine(output);
            }
        }

        private void DeleteFileIfAlreadyExist(string fileName)
        {
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        private void DeleteEmptyFile(string fileName)
        {
            FileInfo info = new FileInfo(fileName);
            // A file that StreamWriter created but that received no text has length zero.
            // FileInfo.Length throws if the path is missing, so this check must follow the write.
            if (info.Length == 0)
            {
                DeleteFileIfAlreadyExist(fileName);
            }
        }

        private bool LogReportGeneratedMetric()
        {
            return Util.LogReportGenerated(ReportGeneratedMetric.ReportType.CLI_SCRIPT, scenarioModel, "com.galdalor.pelnevan.synergy.SynergyApp");
        }
    }
}
