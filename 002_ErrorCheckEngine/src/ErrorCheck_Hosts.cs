/*
 * Checks host settings in two passes over the Host table and appends Error rows to the shared
 * ErrorList. The first pass requires a service account on every host using SnapDrive for Windows
 * 5. It also collects the distinct, non-empty cluster group names of hosts whose OS starts with
 * Windows. The second pass visits each collected group and requires all of its hosts to share one
 * SnapDrive service account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using SDS_Utils;
using Utility = SDS_Utils.ASPEN_Util;
using g = SDS_Utils.SDS_Globals;

namespace ErrorCheckEngine
{
    internal static class ErrorCheck_Hosts
    {
        internal static void Check_Hosts(FilerDataSet FilerDS, ref ErrorList ErrDS)
        {
            // Holds each cluster group name once, in the order it was first seen.
            List<string> ClusterGroups = new List<string>();
            ClusterGroups.Clear();

            //Find Cluster Groups
            foreach (FilerDataSet.HostRow HostRow in FilerDS.Host)
            {
                //Check if Host is Windows?
                if ((LikeOperator.LikeString(HostRow.OS, "Windows*", Microsoft.VisualBasic.CompareMethod.Binary)))
                {
                    //Need to check for ClusterGroup flag
                    if ((!HostRow.IsClusterGroupNull()) && !(Operators.CompareString(HostRow.ClusterGroup, "", false) == 0) && !ClusterGroups.Contains(HostRow.ClusterGroup))
                    {
                        ClusterGroups.Add(HostRow.ClusterGroup);
                    }
                }

                //Check if Host is Windows?
                if (HostRow.IsSnapDriveNull() == false && Operators.CompareString(HostRow.SnapDrive, "SnapDrive for Windows 5", false) == 0)
                {
                    //Check to make sure a Service Account Name was entered.
                    if ((HostRow.IsSnapDriveSvcAccountNull() || Operators.CompareString(HostRow.SnapDriveSvcAccount, "", false) == 0))
                    {
                        string Error = "Host " + HostRow.Hostname + " SnapDrive Service Account is not defined. ";
                        ErrDS.List.AddListRow(HostRow.HostID.ToString(), Error, HostRow.Hostname, "Host", HostRow.Hostname, "Error");
                    }
                }

            }

            string Error_;
            string Rule = "Host";

            long iHostCount;
            string sSnapDriveServiceAccount = null;
            //Check for rule violations for each HostRow
            //Need to check each cluster group
            foreach (string ClusterGroup in ClusterGroups)
            {
                sSnapDriveServiceAccount = null;
                iHostCount = 0;

                //Check each Host in Cluster Group
                foreach (FilerDataSet.HostRow HostRow in FilerDS.Host.Select("ClusterGroup = '" + ClusterGroup.Replace("'", "''") + "'"))
                {
                    iHostCount += 1;
                    // Each host is compared with the host before it, and the first host only sets
                    // the baseline: accounts X, X, Y flag the third host, while X, Y, X flag the
                    // second and the third.
                    string sHostSvcAccount = HostRow.IsSnapDriveSvcAccountNull() ? null : HostRow.SnapDriveSvcAccount;
                    if (iHostCount > 1 && Operators.CompareString(sSnapDriveServiceAccount, sHostSvcAccount, false) != 0)
                    {
                        Error_ = "Host " + HostRow.Hostname + " in Cluster Group " + ClusterGroup + " has a different SnapDrive Service Account than other members of the ClusterGroup.";
                        ErrDS.List.AddListRow(HostRow.HostID.ToString(), Error_, HostRow.Hostname, Rule, HostRow.Hostname, "Error");
                    }
                    sSnapDriveServiceAccount = sHostSvcAccount;


                }
            }


        }


    }
}
