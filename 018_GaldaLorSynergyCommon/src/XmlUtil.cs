using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace GaldaLor.Synergy.Common
{
    /// <summary>Static helpers for loading, saving and reading XML documents and for parsing values.
    /// </summary>
    public static class XmlUtil
    {
        /// <summary>
        /// Nothing in this file reads this constant. It is public, so other code may depend on it.
        /// </summary>
        public const bool SkipNetworkXML = true;

        /// <summary>
        /// Numbers are parsed with en-US rules by default, so "1,234.5" is read the same way
        /// whatever the machine's locale.
        /// </summary>
        private static CultureInfo cultureEnUS = CultureInfo.GetCultureInfo("en-US");
        public const NumberStyles NumberStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent;

        /// <summary>Returns a culture info object bound to US English locale.
        /// </summary>
        public static NumberFormatInfo FmtEnUs { get { return cultureEnUS.NumberFormat; } }
        public static DateTimeFormatInfo FmtDateEnUs { get { return cultureEnUS.DateTimeFormat; } }

        //=============================================  RW Utils  =============================================

        /// <summary>This method loads an XML file into memory, trying it first as a gzip-compressed
        /// document and then as plain XML.  Returns null if neither works.
        /// </summary>
        public static XmlDocument LoadXML(string strFileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = true
            };
            XmlDocument xmlDoc = null;

            try
            {
                // Gzip is tried first. When the file is plain XML, the decompressor throws, and
                // that exception is what sends control on to the plain read below.
                xmlDoc = LoadZippedXML(strFileName);
            }

            catch (Exception)
            {
                // Every failure is swallowed here, including a locked or unreadable file, and the
                // plain read is then attempted.
                xmlDoc = null;
            }

            if (xmlDoc == null)
            {
                try
                {
                    // The reader is closed once the document has been loaded or the load fails.
                    using (XmlReader xr = XmlReader.Create(strFileName, settings))
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(xr);
                    }
                }

                catch (Exception)
                {
                    // A missing or malformed file gives null, not an exception. Callers must check
                    // for null.
                    xmlDoc = null;
                }
            }

            return xmlDoc;
        }

        /// <summary>This method loads an array of bytes that is presumed a gzip-compressed XML document,
        /// and fully materializes it as a decompressed document.
        /// </summary>
        public static XmlDocument LoadZippedXML(byte[] bytes)
        {
            XmlDocument xmlDoc = null;

            if (bytes != null)
            {
                MemoryStream memStream = new MemoryStream(bytes, false);
                GZipStream stream = new GZipStream(memStream, CompressionMode.Decompress);
                xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(stream);

                // If Load throws, these streams are not closed. Only the successful path releases
                // them.
                memStream.Close();
                stream.Close();
            }

            return xmlDoc;
        }

        /// <summary>Loads a known gzip-zipped XML file document by name and returns a valid XmlDocument
        /// instance on success; or null if the name is null or the file does not exist.
        /// </summary>
        public static XmlDocument LoadZippedXML(string fileName)
        {
            XmlDocument xmlDoc = null;

            if (fileName != null)
            {
                if (File.Exists(fileName))
                {
                    // A path that does not exist gives null. Bad gzip data or bad XML makes this
                    // throw instead.
                    using (FileStream srcStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {                        
                        using (GZipStream sourceStream = new GZipStream(srcStream, CompressionMode.Decompress))
                        {
                            xmlDoc = new XmlDocument();
                            xmlDoc.XmlResolver = null;
                            xmlDoc.Load(sourceStream);
                            sourceStream.Close();
                        }               
                    }
                }
            }

            return xmlDoc;
        }

        /// <summary>Saves the provided string to the file given in gzip format.
        /// </summary>
        /// <param name="fileName">Saves using a gzip compression to the path provided by the caller.</param>
        public static void SaveZippedXML(string fileName, string content)
        {
            if((fileName == null) || (content == null))
            {
                return;
            }

            // This waits until the target can be opened exclusively. It gives up after 50 tries of 150 ms,
            // about 7.5 seconds, and then the write is attempted anyway.
            CheckFileAccessibility(fileName);

            // FileMode.Create truncates any existing file. Because of FileShare.None, other
            // readers fail until the stream is closed.
            using (FileStream targetStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (GZipStream compressStream = new GZipStream(targetStream, CompressionMode.Compress))
                {
                    using (StreamWriter writer = new StreamWriter(compressStream))
                    {
                        // WriteLine adds a line break after the content. Disposing the writer
                        // flushes the gzip stream, which is what completes the file.
                        writer.WriteLine(content);
                    }
                }
            }
        }

        /// <summary>Saves the provided XmlDocument object in gzip format to the provided filename path.
        /// </summary>
        /// <param name="fileName">Saves using a gzip compression to the path provided by the caller.</param>
        public static void SaveZippedXML(string fileName, XmlDocument document)
        {
            if ((fileName == null) || (document == null))
            {
                return;
            }

            CheckFileAccessibility(fileName);

            using (FileStream targetStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (GZipStream compressStream = new GZipStream(targetStream, CompressionMode.Compress))
                {                
                    document.Save(compressStream);
                }
            }
        }

        /// <summary>Attempts to trigger writes about a filename to see if the OS will allow this or not.
        /// </summary>
        /// <param name="strFilename">the filename to check</param>
        /// <returns>true if the file is currently in use, false otherwise</returns>
        private static bool IsFileInaccessible(string strFilename)
        {
            try
            {
                FileInfo info = new FileInfo(strFilename);

                // a file that does not exist yet can be created
                if (!info.Exists)
                {
                    return false;
                }

                // caller checks if the file is read-only
                if (info.IsReadOnly)
                {
                    return true;
                }

                // or if this fails
                using (FileStream probe = info.Open(FileMode.Open, FileAccess.Write, FileShare.None))
                {
                }
            }

            catch (Exception)
            {
                return true;
            }
            
            return false;
        }

        private static void CheckFileAccessibility(string strFilename)
        {
            int iTryCount = 0;

            // The loop ends when the file becomes accessible or the retry limit is hit. Neither
            // outcome is reported to the caller.
            while (IsFileInaccessible(strFilename))
            {
                iTryCount++;
                System.Threading.Thread.Sleep(150);

                if (iTryCount == 50)
                {
                    return;
                }
            }
        }


        /// <summary>This method digs into the following XML types of data structures to find out 
        /// if the element passed in contains the name of the child we are attempting to locate.
        /// If located - then we return the contents of the element in text form.
        /// 
        /// XML is expected to be following this rough cut example to get a child element value/text:
        /// <NS1:Verification NS1:Rule="EndDateForUpdatedLease">
        ///     <NS1:Status>
        ///         <NS1:ReturnValue>OK</NS1:ReturnValue>
        ///     </NS1:Status>
        ///     <NS1:Recommended>2020-07-13</NS1:Recommended>
        /// </NS1:Verification>
        ///
        /// So if the XML input is passed in as, say, <NS1:Status> & the name of the child is 
        /// given as "NS1:ReturnValue", then this child element will be isolated and will have 
        /// its Text returned for the caller using the Xml DOM API.
        /// 
        /// <returns>a string containing the child XML element text.  This code can also possibly
        /// return null if several types of failures are detected.</returns>
        /// </summary>
        public static string GetChildElementText(XmlNode node, string name, bool blankIsNull=false)
        {
            string childData = null;

            if (node != null)
            {
                // The name is an XPath expression. A prefixed name such as "NS1:Status" needs a
                // namespace manager, and without one SelectSingleNode throws.
                XmlNode childNode = node.SelectSingleNode(name);

                if (childNode != null)
                {
                    childData = childNode.InnerText;
                    // An empty element gives "" unless blankIsNull is set, in which case it gives
                    // null.
                    if (blankIsNull && childData.Length < 1)
                    {
                        childData = null;
                    }
                }
            }

            return childData;
        }


        /// <summary>The child element text has some decorator added onto its data, so we clean up the response
        /// and send this back to the caller.
        /// </summary>
        /// <returns>string. </returns>
        public static string GetChildElementTextValue(XmlNode node, string name, bool blankIsNull=false)
        {
            string strData = GetChildElementText(node, name, blankIsNull);

            // need to change: <NS1:Recommended>: 2020-07-13</NS1:Recommended>
            //                    :  2020-07-13
            if (strData != null)
            {
                // Everything up to and including the first ": " is dropped. "Recommended:
                // 2020-07-13" becomes "2020-07-13", while text without ": " comes back unchanged.
                int iIndex = strData.IndexOf(": ");

                if (iIndex >= 0)
                {
                    strData = strData.Substring(iIndex + 2);
                }
            }
                
            return strData;
        }

        public static string GetChildElementAttributeValue(XmlNode node, string strChildName, string strAttributeName)
        {
            string strAttributeValue = null;

            if(node != null && strChildName != null && strAttributeName != null)
            {
                XmlNode childItem = node.SelectSingleNode(strChildName);

                if (childItem != null)
                {
                    // Attributes is null for non-element nodes, so passing one of those throws
                    // here.
                    XmlNode childAttribute = childItem.Attributes.GetNamedItem(strAttributeName);
                    if (childAttribute != null)
                    {
                        strAttributeValue = childAttribute.InnerText;

                        int iIndex = strAttributeValue.IndexOf(": ");
                        if(iIndex >= 0)
                        {
                            strAttributeValue = strAttributeValue.Substring(iIndex + 2);
                        }
                    }
                }
            }

            return strAttributeValue;
        }

        public static string GetElementAttribute(XmlNode node, string strName)
        {
            // Unlike the child helpers, this does not check for null. A null node or a node
            // without attributes throws.
            XmlNode attribute = node.Attributes.GetNamedItem(strName);
            string strValue = null;
            
            if (attribute != null)
            {
                strValue = attribute.InnerText;
            }

            return strValue;
        }

        public static string GetElementAttributeValue(XmlNode node, string attName)
        {
           string strData = XmlUtil.GetElementAttribute(node, attName);

            // need to change for "IncludedJobs: 0"
            //                     ___: attrib val
            if (strData != null)
            {
                int iIndex = strData.IndexOf(": ");
                if (iIndex >= 0)
                {
                    strData = strData.Substring(iIndex + 2);
                }
            }

            return strData;
        }

        public static bool GetElementAttributeInteger(XmlNode node, string name, ref int result)
        {
            string strTitle = GetElementAttributeValue(node ,name);

            // A missing attribute gives null, and the parse then returns false, leaving result
            // unchanged.
            return ParseInteger(strTitle, ref result);
        }

        public static bool GetChildElementInteger(XmlNode node, string name, ref int result)
        {
            string childData = GetChildElementText(node, name);

            return ParseInteger(childData, ref result);
        }

        public static bool GetChildElementLong(XmlNode node, string name, ref Int64 result)
        {
            string childData = GetChildElementText(node, name);

            return ParseLong(childData, ref result);
        }

        public static bool GetChildElementDouble(XmlNode node, string name, ref double result)
        {
            string childData = GetChildElementText(node, name);

            return ParseDouble(childData, ref result);
        }

        public static bool GetChildElementBoolean(XmlNode node, string name, ref bool result)
        {
            string childData = GetChildElementText(node, name);

            return ParseBoolean(childData, ref result);
        }

        public static bool ParseInteger(string value, ref int result, NumberFormatInfo fmtLocale=null)
        {
            bool bOk = false;

            if (value != null)
            {
                int iValue = -1;

                if (fmtLocale == null)
                {
                    fmtLocale = XmlUtil.FmtEnUs;
                }

                // Because of AllowDecimalPoint and AllowExponent, "1.0" and "1e3" are accepted,
                // but "1.5" fails since the value must be integral. A value out of range also
                // returns false.
                bOk = int.TryParse(value, NumberStyles.AllowLeadingWhite
                                        | NumberStyles.AllowTrailingWhite
                                        | NumberStyles.AllowLeadingSign
                                        | NumberStyles.AllowDecimalPoint
                                        | NumberStyles.AllowThousands
                                        | NumberStyles.AllowExponent, fmtLocale, out iValue);
                if (bOk)
                {
                    // result is written only on success, so callers can preset it to a default.
                    result = iValue;
                }
            }

            return bOk;
        }

        public static bool ParseLong(string value, ref Int64 result, NumberFormatInfo fmtLocale = null)
        {
            bool bOk = false;

            if (value != null)
            {
                Int64 nValue = -1;
               
                if (fmtLocale == null)
                {
                    fmtLocale = XmlUtil.FmtEnUs;
                }

                bOk = Int64.TryParse(value, NumberStyles.AllowLeadingWhite
                                        | NumberStyles.AllowTrailingWhite
                                        | NumberStyles.AllowLeadingSign
                                        | NumberStyles.AllowDecimalPoint
                                        | NumberStyles.AllowThousands
                                        | NumberStyles.AllowExponent, fmtLocale, out nValue);
                if (bOk)
                {
                    result = nValue;
                }
            }

            return bOk;
        }

        public static bool ParseDouble(string value, ref double result, NumberFormatInfo fmtLocale = null)
        {
            bool bOk = false;

            if (value != null)
            {
                double iValue = -1;

                if (fmtLocale == null)
                {
                    fmtLocale = XmlUtil.FmtEnUs;
                }

                bOk = double.TryParse(value, NumberStyles.AllowLeadingWhite
                                        | NumberStyles.AllowTrailingWhite
                                        | NumberStyles.AllowLeadingSign
                                        | NumberStyles.AllowDecimalPoint
                                        | NumberStyles.AllowThousands
                                        | NumberStyles.AllowExponent, fmtLocale, out iValue);
                if (bOk)
                {
                    result = iValue;
                }
            }

            return bOk;
        }

        public static bool ParseBoolean(string input, ref bool result)
        {
            bool bOk = false;

            if (input != null)
            {
                bool bRet = false;
                
                // Only "True" or "False" are accepted, in any letter case and with surrounding
                // whitespace. "1" and "yes" fail.
                bOk = Boolean.TryParse(input, out bRet);
                if (bOk)
                {
                    result = bRet;
                }
            }

            return bOk;
        }

        public static string GetPageHTML(string url, int timeoutSeconds = 10)
        {
            System.Net.WebRequest pageRequest = null;
            System.Net.WebResponse pageResponse = null;
            Stream responseStream = null;
            Encoding encode = null;
            StreamReader reader = null;
            string responseData = null;

            try
            {
                pageRequest = System.Net.WebRequest.Create(url);
                // The timeout is given in seconds and converted to milliseconds; for example, 10
                // becomes 10000.
                pageRequest.Timeout = timeoutSeconds * 1000;
                pageResponse = pageRequest.GetResponse();
                responseStream = pageResponse.GetResponseStream();
                encode = System.Text.Encoding.GetEncoding("utf-8");
                reader = new StreamReader(responseStream, encode);
                // The body is always decoded as UTF-8, whatever charset the response declares.
                responseData = reader.ReadToEnd();

                if (pageResponse != null)
                    pageResponse.Close();
            }
            
            catch
            {
                // Any failure returns null, whether a network error, a timeout or a bad URL.
                responseData = null;
            }

            finally
            {
                if (reader != null)
                    reader.Close();
                if (pageResponse != null)
                    pageResponse.Close();
            }

            return responseData;
        }
    }
}
