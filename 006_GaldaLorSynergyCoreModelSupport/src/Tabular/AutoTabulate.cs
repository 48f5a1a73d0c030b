/*
 * Converts objects to and from tab-separated text by way of JsonObject. Writing saves each object
 * into a JsonObject, either through its own IPopulateJsonObject code or through AutoJson. It may
 * expand that object into several rows via an array under the _stab_use_this_array key, and writes
 * a header line whenever the key set changes, followed by the cells. Reading takes the first line
 * as headers and lazily loads one new object from each later line. Both directions share settings
 * that exclude children and select tabular output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualBasic.FileIO;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Core.ModelSupport.Tabular
{
    public static class AutoTabulate
    {
        /// <summary>
        /// A null sequence gives null, not an empty string.
        /// </summary>
        public static string ConvertToTSV(IEnumerable objects, bool needHorizontalLineSpacer = true)
        {
            if (objects == null)
            {
                return null;
            }

            using (var writer = new StringWriter())
            {
                WriteTSV(writer, objects, needHorizontalLineSpacer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Blank text gives null; otherwise parsing runs lazily, only as the result is enumerated.
        /// </summary>
        public static IEnumerable<T> ConvertFromTSV<T>(string table, Func<T> creator = null) where T : new()
        {
            if (String.IsNullOrWhiteSpace(table))
            {
                return null;
            }

            var reader = new StringReader(table);
            return ReadTSV(reader, creator);
        }

        public static void WriteTSV(
            TextWriter writer,
            IEnumerable objects,
            bool needHorizontalLineSpacer = true)
        {
            // The last header line persists across objects, so a later object whose first row has
            // the same keys does not repeat its header.
            string[] lastHeaders = null;
            string lastHeaderString = null;
            int index = 0;

            var suppressionSettings = new ChildAndMetadataSuppressionSettings();

            foreach (object obj in objects)
            {
                index++;

                var json = new JsonObject();
                if (obj is IPopulateJsonObject)
                {
                    ((IPopulateJsonObject) obj).SaveStateToJsonObject(json, suppressionSettings);
                }
                else
                {
                    AutoJson.SaveStateToJsonObject(obj, json, suppressionSettings);
                }

                // Objects after the first are preceded by a blank line and, when asked, a ruler
                // line.
                if (index > 1)
                {
                    writer.WriteLine(String.Empty);
                    if (needHorizontalLineSpacer)
                    {
                        writer.WriteLine("==================================================================");
                    }
                }

                IEnumerable rows = CheckForObjectExpansion(json);
                var rowIndex = 0;

                foreach (var row in rows)
                {
                    var rowObj = (JsonObject) row;
                    // Column order follows the JsonObject's key order.
                    lastHeaders = rowObj.Keys.ToArray();

                    string headerString = string.Join("\t", lastHeaders);
                    if (!headerString.Equals(lastHeaderString))
                    {
                        // rowIndex restarts for each object, so the first row of a later object
                        // gets no extra blank line beyond its separator.
                        if (rowIndex > 0)
                        {
                            writer.WriteLine(String.Empty);
                        }

                        writer.WriteLine(headerString);
                        lastHeaderString = headerString;
                    }

                    IEnumerable<string> cells = lastHeaders.Select(name => GetCellValueString(rowObj, name)
                        .Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '));
                    writer.WriteLine(string.Join("\t", cells));
                    ++rowIndex;
                }
            }
        }

        /// <summary>
        /// Without the special key the object itself is the only row; a null object gives null.
        /// </summary>
        public static IEnumerable CheckForObjectExpansion(JsonObject obj)
        {
            if (obj != null)
            {
                var expandableObjects = new List<object>();
                IEnumerable<object> arraySubItem = ScanJsonObjectForArrayKey(obj, "_stab_use_this_array");
                if (arraySubItem.Count() > 0)
                {
                    foreach (object subObj in arraySubItem)
                    {
                        // Only arrays under the key are expanded; a JsonObject found there adds no
                        // rows.
                        if (subObj is JsonArray)
                        {
                            var jsonArray = (JsonArray) subObj;

                            // One level of nesting is flattened: [[r1, r2], r3] yields rows r1,
                            // r2, r3. WriteTSV casts each row to JsonObject, so every element must
                            // be one.
                            foreach (object arrayItem in jsonArray.AsEnumerable())
                                if (arrayItem is JsonArray)
                                {
                                    var arrayIterms = (JsonArray)arrayItem;
                                    expandableObjects.AddRange(arrayIterms.AsEnumerable());
                                }
                                else
                                    expandableObjects.Add(arrayItem);
                        }
                    }
                }
                else
                {
                    expandableObjects.Add(obj);
                }

                return expandableObjects;
            }

            return null;
        }

        /// <summary>
        /// Searches nested JsonObjects depth first, matching keys case-insensitively. A matched
        /// value is not searched further, and arrays are never searched inside.
        /// </summary>
        private static IEnumerable<object> ScanJsonObjectForArrayKey(JsonObject obj, string searchKey)
        {
            var foundItems = new List<object>();

            foreach (string key in obj.Keys)
            {
                if (obj[key] is JsonObject || obj[key] is JsonArray)
                {
                    if (key.ToLowerInvariant().Equals(searchKey.ToLowerInvariant()))
                    {
                        var newObject = obj[key];
                        foundItems.Add(newObject);
                        continue;
                    }

                    if (obj[key] is JsonObject)
                        foundItems.AddRange(ScanJsonObjectForArrayKey((JsonObject)obj[key], searchKey));
                }
            }

            return foundItems;
        }

        /// <summary>
        /// A missing key or a null value gives an empty cell; any other value is written through
        /// ToString.
        /// </summary>
        public static string GetCellValueString(JsonObject json, string fieldName)
        {
            if (!json.ContainsKey(fieldName))
            {
                return string.Empty;
            }

            object val = json[fieldName];
            if (val == null)
            {
                return string.Empty;
            }

            return val.ToString();
        }

        /// <summary>
        /// Excludes every child type, reports not top-level, and selects TabularJson output.
        /// </summary>
        public class ChildAndMetadataSuppressionSettings : IJsonPopulationSettings
        {
            bool IJsonPopulationSettings.ShouldIncludeChildrenOfType<T>()
            {
                return false;
            }

            bool IJsonPopulationSettings.IsTopLevelObject
            {
                get { return false; }
            }

            OutputMode IJsonPopulationSettings.TargetOutputMode
            {
                get { return OutputMode.TabularJson; }
            }
        }
    
        /// <summary>
        /// Only the first line is headers; every later line becomes one object. Being an iterator,
        /// it opens the parser on the first MoveNext and disposes it when enumeration ends.
        /// </summary>
        public static IEnumerable<T> ReadTSV<T>(
            TextReader reader,
            Func<T> creator = null) where T : new()
        {
            var suppressionSettings = new ChildAndMetadataSuppressionSettings();
            Func<T> defaultCreator = () => new T();

            creator = creator ?? defaultCreator;

            using (var parser = new TextFieldParser(reader))
            {
                parser.Delimiters = new[] {"\t"};
                // Quotes are not special, so every field is taken literally between tabs.
                parser.HasFieldsEnclosedInQuotes = false;
                parser.TextFieldType = FieldType.Delimited;

                string[] headers = parser.ReadFields();
                Func<string, string, Tuple<string, string>> zippy = (head, body) => Tuple.Create(head, body);

                while (parser.EndOfData == false)
                {
                    string[] values = parser.ReadFields();
                    var jsonObject = new JsonObject();
                    foreach (var tuple in headers.Zip(values, zippy))
                    {
                        // Empty cells are left out, so the key is absent rather than empty; every
                        // stored value is a string.
                        if (string.IsNullOrEmpty(tuple.Item2) == false)
                        {
                            jsonObject[tuple.Item1] = tuple.Item2;
                        }
                    }

                    T newObject = creator();

                    if (newObject is IPopulateJsonObject)
                    {
                        ((IPopulateJsonObject) newObject).LoadStateFromJsonObject(jsonObject, suppressionSettings);
                    }
                    else
                    {
                        AutoJson.LoadStateFromJsonObject(newObject, jsonObject, suppressionSettings);
                    }

                    yield return newObject;
                } // end while parser has data
            } // end using parser
        }
    }
}
