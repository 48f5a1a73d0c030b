/*
 * Turns the server's reply to a metrics post into an object, after checking the reply's signature.
 * The reply is XML whose root holds a Hash child and a Data child. CreateFromXML checks the
 * URL-decoded hash against the Data text through Crypto, and only then does ParseData URL-decode
 * Data into a second XML document and read the user, entitlement, key, status and time fields from
 * it. Loading runs CreateFromDefaultFile, CreateFromFile, CreateFromString, CreateFromXML and
 * ParseData in turn, and a failure anywhere along the way ends as a null result rather than an
 * exception. The full reply text is kept, and SaveToDefaultFile writes it back unchanged, so a
 * reload repeats the hash check.
 */
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;

namespace GaldaLor.Synergy.Metrics
{
    /// <summary>
    /// HashValue compares to Doc/Data xml pair
    /// ActivationKey matches unencrypted ActivationKey
    /// UserName matches user (UserAccountLogin)
    /// Entitlements
    /// StatusCode is OK or ERROR
    /// StatusMessage any kind of message
    /// TimeStamp
    /// </summary>
    public class SynergyMetricsResponse
    {
        /// <summary>
        /// The same file name is used in both the current and the old data directory.
        /// </summary>
        private const string ResponseFileName = "SynergyMetricsResponse.dat";

        private SynergyMetricsResponse()
        {

        }

        /// <summary>
        /// The whole reply as received, hash included; SaveToDefaultFile writes it out as it is.
        /// </summary>
        private string encodedData; // encoded as posted
        private string hashValue;
        /// <summary>
        /// ParseData replaces these empty defaults with whatever GetXmlNodeText returns, which is
        /// null for a missing element.
        /// </summary>
        private string activationKey = string.Empty;
        private string userName = string.Empty;
        private string loginName = string.Empty;
        private string userType = string.Empty;
        private List<string> entitlements = new List<string>();
        private string envDump = string.Empty;
        private List<string> licenseKeys = new List<string>();
        private List<string> revokedKeys = new List<string>();
        private string statusCode = string.Empty;
        private string statusMessage = string.Empty;
        /// <summary>
        /// Tick zero, the minimum DateTime, remains when the reply's TimeStamp does not parse.
        /// </summary>
        private DateTime dateTimeStamp = new DateTime(0);

        public string HashValue { get { return hashValue; } }
        public string ActivationKey { get { return activationKey; } }
        public string UserName { get { return userName; } }
        public string LoginName { get { return loginName; } }
        public string UserType { get { return userType; } }
        public string EnvDump { get { return envDump; } }
        /// <summary>
        /// Returns the live list, so a caller's changes to it change this object.
        /// </summary>
        public List<string> Entitlements { get { return entitlements; } }
        public List<string> LicenseKeys { get { return licenseKeys; } }
        public List<string> RevokedKeys { get { return revokedKeys; } }
        public string StatusCode { get { return statusCode; } }
        public string StatusMessage { get { return statusMessage; } }
        public DateTime TimeStamp { get { return dateTimeStamp; } }

        /// <summary>
        /// Set by ParseData: true only when TimeStamp parsed as an integer, and left false when
        /// Data was empty.
        /// </summary>
        public bool SynergyResponseOkay { get; private set; }

        public void OverwriteEntitlements(IEnumerable<String> newEntitlements)
        {
            // ToList makes a new list, so lists obtained earlier from Entitlements keep their old
            // contents.
            entitlements = newEntitlements.ToList();
        }

        public static string DefaultFileName
        {
            get
            {
                SynergySettings ss = SynergySettings.Instance;
                string fullpath = Path.Combine(ss.DataDirectory, ResponseFileName);
                return fullpath;
            }
        }

        public static void DeleteDefaultFile()
        {
            string fullpath = SynergyMetricsResponse.DefaultFileName;
            // The file is replaced by an empty one rather than removed. An existing file stops
            // CreateFromDefaultFile from falling back to the old directory, and the empty content
            // then fails to parse, giving null.
            if (File.Exists(fullpath))
            {
                try
                {
                    File.Delete(fullpath);
                    File.Create(fullpath).Close();
                }
                catch (Exception exc)
                {
                    Trace(String.Format("DeleteDefaultFile Exception {0} caused by {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "none"));
                }
            }
        }

        public static SynergyMetricsResponse CreateFromDefaultFile()
        {
            string fullpath = SynergyMetricsResponse.DefaultFileName;
            if (!File.Exists(fullpath))
            {
                SynergySettings ss = SynergySettings.Instance;
                string old_fullpath = Path.Combine(ss.OldDataDirectory, ResponseFileName);
                // The old file is deleted only once the copy is seen in the new location; if the
                // copy failed, the old file is read directly instead.
                if (File.Exists(old_fullpath))
                {
                    try
                    {
                        File.Copy(old_fullpath, fullpath);
                        if (File.Exists(fullpath))
                        {
                            File.Delete(old_fullpath);
                        }
                    }
                    catch (Exception exc)
                    {
                        Trace(String.Format("CreateFromDefaultFile Exception {0} caused by {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "none"));
                    }
                    if (!File.Exists(fullpath))
                    {
                        fullpath = old_fullpath;
                    }
                }
            }
            // When neither file exists, this path names a missing file; CreateFromFile catches the
            // open failure and the result is null.
            return CreateFromFile(fullpath);
        }

        public static SynergyMetricsResponse CreateFromFile(String fileName)
        {
            SynergyMetricsResponse instance = null;

            // A null name returns null without touching the file system.
            if (fileName != null)
            {
                try
                {
                    FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    StreamReader sr = new StreamReader(fs);
                    String cleanResponseData = sr.ReadToEnd();
                    sr.Close();

                    instance = CreateFromString(cleanResponseData);

                }
                catch (Exception exc)
                {
                    Trace(String.Format("CreateFromFile Exception {0} caused by {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "none"));

                    // original fix suggestion was to create default response, but with no data will not have good choice for using
                    // alternative mirror (file content changes or is corrupt, recover with online connectivity next time)
                    instance = null;
                }
            }

            return instance;
        }

        public static SynergyMetricsResponse CreateFromString(string data)
        {
            SynergyMetricsResponse instance = null;

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced in the reply are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(data);
                instance = CreateFromXML(xmlDoc);
                if (instance != null)
                {
                    // Only a reply that passed the hash check keeps its text for saving.
                    instance.encodedData = data;
                }
            }
            catch (Exception exc)
            {
                // Malformed or empty XML, and any exception thrown by ParseData, land here, so the
                // caller sees null.
                Trace(String.Format( "CreateFromString Exception {0} caused by {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "none"));
                // success == false
            }

            return instance;
        }

        private static SynergyMetricsResponse CreateFromXML(XmlDocument xmlDoc)
        {
            SynergyMetricsResponse instance = null;

            if (xmlDoc != null)
            {
                XmlNode xnDoc = xmlDoc.DocumentElement;

                // Both are looked up as direct children of the root element, whatever the root is
                // named.
                string hv = GetXmlNodeText(xnDoc, "Hash");
                string dv = GetXmlNodeText(xnDoc, "Data");

                if (hv != null && dv != null)
                {
                    byte[] hashb = HttpUtility.UrlDecodeToBytes(hv);
                    // The hash is checked against the Data text exactly as received, before it is
                    // URL-decoded.
                    if (Crypto.Instance.ValidateHashFromCCL(dv, hashb))
                    {
                        instance = new SynergyMetricsResponse();
                        instance.ParseData(dv);
                    }
                    else
                    {
                        Trace("CreateFromXML Hash mismatch");
                    }
                }
                else
                {
                    Trace("CreateFromXML Missing Hash or Data node");
                }
            }
            else
            {
                Trace("CreateFromXML Missing xmlDoc");
            }

            return instance;
        }

        public void SaveToDefaultFile()
        {
            SynergySettings ss = SynergySettings.Instance;
            // This is the same path that DefaultFileName computes; FileMode.Create overwrites any
            // earlier reply.
            string fullpath = Path.Combine(ss.DataDirectory, ResponseFileName);
            using (FileStream fs = new FileStream(fullpath, FileMode.Create, FileAccess.Write, FileShare.None))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.Write(encodedData);
                sw.Close();
            }
        }

        private void ParseData(string encryptedData)
        {
            // Null or empty Data leaves every field at its default and SynergyResponseOkay false.
            if (!string.IsNullOrEmpty(encryptedData))
            {
                string data = HttpUtility.UrlDecode(encryptedData);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(data);
                XmlNode xnDoc = xmlDoc.DocumentElement;

                activationKey = GetXmlNodeText(xnDoc, "ActivationKey");
                userName = GetXmlNodeText(xnDoc, "UserName");
                loginName = GetXmlNodeText(xnDoc, "LoginName");
                userType = GetXmlNodeText(xnDoc, "UserType");

                envDump = GetXmlNodeText(xnDoc, "EnvDump");
                try
                {
                    // EnvDump gets a second URL decode of its own; if that fails, the once-decoded
                    // text is kept.
                    envDump = HttpUtility.UrlDecode(envDump);
                }
                catch (Exception exc)
                {
                    Trace(String.Format("ParseData Exception {0} caused by {1}", exc.Message, (exc.InnerException != null) ? exc.InnerException.Message : "none"));
                    // envDump stays encoded
                }

                // Entitlement elements sit under one Entitlements element, while LicenseKey and
                // RevokedKey below repeat directly under the root; in all three, the text is
                // trimmed and blank entries are dropped.
                XmlNodeList xnlItems = xnDoc.SelectNodes("Entitlements/Entitlement");
                entitlements.Clear();
                foreach (XmlNode item in xnlItems)
                {
                    string entitlement = item.InnerText.Trim();
                    if (entitlement.Length > 0)
                    {
                        entitlements.Add(entitlement);
                    }
                }

                xnlItems = xnDoc.SelectNodes("LicenseKey");
                licenseKeys.Clear();
                foreach (XmlNode item in xnlItems)
                {
                    string lic = item.InnerText.Trim();
                    if (lic.Length > 0)
                    {
                        licenseKeys.Add(lic);
                    }
                }

                xnlItems = xnDoc.SelectNodes("RevokedKey");
                revokedKeys.Clear();
                foreach (XmlNode item in xnlItems)
                {
                    string rev = item.InnerText.Trim();
                    if (rev.Length > 0)
                    {
                        revokedKeys.Add(rev);
                    }
                }

                statusCode = GetXmlNodeText(xnDoc, "StatusCode");
                statusMessage = GetXmlNodeText(xnDoc, "StatusMessage");

                string timestamp = GetXmlNodeText(xnDoc, "TimeStamp");
                int javaTimestamp = 0;
                // TimeStamp is whole seconds since the Unix epoch in UTC, so "86400" gives the
                // epoch plus one day. Text that is missing, not numeric or beyond the int range
                // fails TryParse.
                if (int.TryParse(timestamp, out javaTimestamp))
                {
                    DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    dateTimeStamp = unixEpoch.AddSeconds(javaTimestamp);
                    this.SynergyResponseOkay = true;
                }
                else
                {
                    this.SynergyResponseOkay = false;
                    // Reported through System.Diagnostics, not through this class's Trace helper.
                    System.Diagnostics.Trace.TraceError("Failed to parse TimeStamp");
                }
            }
        }

        private static string GetXmlNodeText(XmlNode node, string key)
        {
            if (node != null)
            {
                // The key is an XPath expression evaluated from node, and InnerText joins the text
                // of all its descendants.
                XmlNode xnResult = node.SelectSingleNode(key);
                if (xnResult != null)
                {
                    return xnResult.InnerText;
                }
            }

            // Null when the node or the child is missing, which callers can tell apart from an
            // empty element's empty string.
            return null;
        }

        private static void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Metrics.SynergyMetricsResponse", Tracing.TraceLevel.Verbose);
        }

    }
}
