/*
 * Reads text from XML nodes and parses it into booleans, doubles, ints and longs with fixed en-US
 * number formatting, through one lazily created shared instance. The readers find a child element
 * by XPath or an attribute by name, and the "Value" variants also strip everything up to the first
 * ": " separator. The typed methods chain a reader into a parser and return true only when parsing
 * succeeds. On failure they leave the caller's ref argument untouched, so callers preset their
 * defaults.
 */
using System;
using System.Xml;
using System.Globalization;

namespace GaldaLor.Synergy.BootStrap
{
    public class XmlParseUtil
    {
        /// <summary>
        /// Null until the first read of Instance creates it; the same object is returned
        /// afterwards.
        /// </summary>
        private static XmlParseUtil instance = null;

        /// <summary>
        /// Guards the null check and creation in Instance so concurrent first callers build only
        /// one object.
        /// </summary>
        private static object objLock       = new Object();

        private const string DefaultLocaleFormat    = "en-US";

        private NumberFormatInfo numberformat       = null;

        private DateTimeFormatInfo dateFormat       = null;

        /// <summary>
        /// Applied by the numeric parsers: allows surrounding whitespace, a sign, a decimal point,
        /// group separators and an exponent, so " -1,234.5 " parses as a double to -1234.5.
        /// </summary>
        private const NumberStyles NumberStyle      = (NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign
            | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent);


        public static XmlParseUtil Instance
        {
            get
            {
                // Every access takes the lock, not just the first, so the check and the creation
                // cannot interleave between threads.
                lock(XmlParseUtil.objLock)
                {
                    if (instance == null)
                    {
                        instance = new XmlParseUtil();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Private, so instances come only through Instance; caches the en-US number and date
        /// formats once for every parse.
        /// </summary>
        private XmlParseUtil()
        {
            CultureInfo enCulture   = CultureInfo.GetCultureInfo(DefaultLocaleFormat);
            this.numberformat       = enCulture.NumberFormat;
            this.dateFormat         = enCulture.DateTimeFormat;
        }

        public string DefaultLocale
        {
            get { return DefaultLocaleFormat; }
        }

        /// <summary>
        /// Fallback used by ParseDouble, ParseInteger and ParseLong whenever the caller passes a
        /// null format.
        /// </summary>
        public NumberFormatInfo DefaultNumberFormat
        {
            get { return numberformat; }
        }

        /// <summary>
        /// Exposed for callers; the parsers in this class use only the number format.
        /// </summary>
        public DateTimeFormatInfo DefaultDateFormat
        {
            get { return dateFormat; }
        }

        public NumberStyles DefaultNumberStyles
        {
            get { return XmlParseUtil.NumberStyle; }
        }


        /// <summary>
        /// Returns the inner text of the first node that the XPath name matches under node, or null
        /// when node or the match is missing. Without isBlankNull an empty element yields an empty
        /// string, which the typed parsers then reject.
        /// </summary>
        public string GetChildElementText(XmlNode node, string name, bool isBlankNull)
        {
            string retResult    = null;

            if (node != null)
            {
                XmlNode childNode   = node.SelectSingleNode(name);

                if (childNode != null)
                {
                    retResult       = childNode.InnerText;
                    if (isBlankNull & retResult.Length < 1)
                        retResult   = null;
                }
            }

            return retResult;
        }

        /// <summary>
        /// Same lookup, keeping only what follows the first ": ", so "Size: 42" becomes "42"; text
        /// without the separator is returned whole.
        /// </summary>
        public string GetChildElementTextValue(XmlNode node, string name, bool isBlankNull)
        {
            string retResult = GetChildElementText(node, name, isBlankNull);

            if (retResult != null)
            {
                int index       = retResult.IndexOf(": ");
                if (index >= 0)
                {
                    // Adding 2 skips the colon and the space; text ending in the separator yields
                    // an empty string, even when isBlankNull was set, because the blank check ran
                    // before stripping.
                    retResult    = retResult.Substring((index + 2));
                }
            }

            return retResult;
        }

        /// <summary>
        /// Any null argument, missing child or missing attribute gives null; otherwise the
        /// attribute text gets the same ": " stripping as the child text.
        /// </summary>
        public string GetChildElementAttributeValue(XmlNode node, string childName, string attributeName)
        {
            string retResult        = null;

            if (node != null && childName != null && attributeName != null)
            {
                XmlNode childNode   = node.SelectSingleNode(childName);

                if (childNode != null)
                {
                    XmlNode attrNode    = childNode.Attributes.GetNamedItem(attributeName);

                    if (attrNode != null)
                    {
                        retResult       = attrNode.InnerText;
                        int index       = retResult.IndexOf(": ");
                        if (index >= 0)
                        {
                            retResult    = retResult.Substring((index + 2));
                        }
                    }
                }
            }

            return retResult;
        }

        /// <summary>
        /// The caller must pass a non-null node, because node.Attributes is read without a check,
        /// unlike the child-element readers.
        /// </summary>
        public string GetElementAttribute(XmlNode node, string name)
        {
            XmlNode attrNode    = node.Attributes.GetNamedItem(name);
            string retResult    = null;

            if (attrNode != null)
                retResult       = attrNode.InnerText;

            return retResult;
        }

        /// <summary>
        /// Strips the ": " prefix as the child variant does, so an attribute "Count: 7" gives "7".
        /// </summary>
        public string GetElementAttributeValue(XmlNode node, string name)
        {
            string retResult = GetElementAttribute(node, name);

            if (retResult != null)
            {
                int index       = retResult.IndexOf(": ");
                if (index >= 0)
                {
                    retResult    = retResult.Substring((index + 2));
                }
            }

            return retResult;
        }

        /// <summary>
        /// Only this attribute path strips the prefix before parsing; the child-element typed
        /// readers parse the raw text, so a child holding "Count: 7" fails to parse.
        /// </summary>
        public bool GetElementAttributeInteger(XmlNode node, string name, ref int result)
        {
            string valueStr     = GetElementAttributeValue(node, name);

            return ParseInteger(valueStr, ref result, null);
        }

        public bool GetChildElementBoolean(XmlNode node, string name, ref bool result)
        {
            string valueStr     = GetChildElementText(node, name, false);

            return ParseBoolean(valueStr, ref result);
        }

        public bool GetChildElementDouble(XmlNode node, string name, ref double result)
        {
            string valueStr     = GetChildElementText(node, name, false);

            return ParseDouble(valueStr, ref result, null);
        }

        public bool GetChildElementInteger(XmlNode node, string name, ref int result)
        {
            string valueStr     = GetChildElementText(node, name, false);

            return ParseInteger(valueStr, ref result, null);
        }

        public bool GetChildElementLong(XmlNode node, string name, ref long result)
        {
            string valueStr     = GetChildElementText(node, name, false);

            return ParseLong(valueStr, ref result, null);
        }

        /// <summary>
        /// Boolean.TryParse accepts only "true" or "false", ignoring case and surrounding
        /// whitespace, so "1" or "yes" return false and leave result unchanged.
        /// </summary>
        public bool ParseBoolean(string value, ref bool result)
        {
            bool parsed         = false;

            if (value != null)
            {
                bool valueFlag = false;
                parsed          = Boolean.TryParse(value, out valueFlag);
                if (parsed)
                {
                    result      = valueFlag;
                }
            }

            return parsed;
        }

        /// <summary>
        /// A null numberFormat falls back to en-US; another culture's format changes which
        /// characters act as the decimal and group separators.
        /// </summary>
        public bool ParseDouble(string value, ref double result, NumberFormatInfo numberFormat)
        {
            bool parsed         = false;

            if (value != null)
            {
                double valueFlag    = -1;
                if (numberFormat == null)
                    numberFormat    = DefaultNumberFormat;

                // The style flags stay fixed even when a custom format is passed; only the
                // separators and symbols come from the format.
                parsed              = Double.TryParse(value, DefaultNumberStyles, numberFormat, out valueFlag);
                if (parsed)
                {
                    result          = valueFlag;
                }
            }

            return parsed;
        }

        /// <summary>
        /// A value with nonzero fractional digits, such as "2.5", or one beyond the Int32 range,
        /// such as "3000000000", fails and leaves result unchanged.
        /// </summary>
        public bool ParseInteger(string value, ref int result, NumberFormatInfo numberFormat)
        {
            bool parsed         = false;

            if (value != null)
            {
                int valueFlag   = -1;
                if(numberFormat == null)
                    numberFormat = DefaultNumberFormat;

                parsed          = Int32.TryParse(value, DefaultNumberStyles, numberFormat, out valueFlag);
                if (parsed)
                {
                    result      = valueFlag;
                }
            }

            return parsed;
        }

        /// <summary>
        /// Same rules as ParseInteger over the Int64 range, so "3000000000", which overflows an
        /// int, parses here.
        /// </summary>
        public bool ParseLong(string value, ref long result, NumberFormatInfo numberFormat)
        {
            bool parsed = false;

            if (value != null)
            {
                long valueFlag  = -1;
                if (numberFormat == null)
                    numberFormat = DefaultNumberFormat;

                parsed          = Int64.TryParse(value, DefaultNumberStyles, numberFormat, out valueFlag);
                if (parsed)
                {
                    // Written only on success, so a default the caller preset survives bad or
                    // missing input.
                    result      = valueFlag;
                }
            }

            return parsed;
        }
    }
}
