using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using GaldaLor.Synergy.Common.Properties;

namespace GaldaLor.Synergy.Common.Utility
{
    public static class Util
    {
        /// <summary>
        /// Get the index from the name of the element
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetIndex(string name)
        {
            // Strips a trailing "(n)" only when the brackets hold an integer and "(" is not the
            // first character; name must not be null. Everything from the last "(" on is removed.
            // Example: "Shelf (3)" gives "Shelf " with the space kept; "Shelf (a)" and "(3)" come
            // back unchanged.
            int beginIndex = name.LastIndexOf("(");
            int endIndex = name.LastIndexOf(")");

            if (beginIndex > 0 && endIndex > beginIndex)
            {
                string tempIndex = name.Substring(beginIndex + 1, endIndex - 1 - beginIndex);

                if (!string.IsNullOrEmpty(tempIndex))
                {
                    // Any parse failure, including overflow, leaves name unchanged.
                    try
                    {
                        int index = Int32.Parse(tempIndex);
                        name = name.Remove(beginIndex, name.Length - beginIndex);
                    }
                    catch
                    {
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// Convert String to Enum
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="typeString">Enum Type ToString</param>
        /// <returns>Returns equivalent enum</returns>
        public static T StringToEnum<T>(string typeString)
        {
            // Case-insensitive match on member names. Null, empty or unknown text gives
            // default(T), the zero value, whether or not an enum member has it. T must be an enum
            // type or Enum.GetValues throws.
            if ((!string.IsNullOrEmpty(typeString)))
            {
                T[] enumTypes = (T[])Enum.GetValues(typeof(T));

                foreach (T enumType in enumTypes)
                {
                    if (enumType.ToString().ToLower().Equals(typeString.ToLower()))
                    {
                        return enumType;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Get the index from the name of the element
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetRequirementIndex(string name)
        {
            // The substring keeps the "-", so the tail must parse as a negative integer. Example:
            // "Req-12" gives "Req" (tail "-12"); "Req-A" and names starting with "-" come back
            // unchanged. Parse failures, including overflow, leave name unchanged.
            int beginIndex = name.LastIndexOf("-");

            if (beginIndex > 0)
            {
                string tempIndex = name.Trim().Substring(beginIndex, name.Trim().Length - beginIndex);

                if (!string.IsNullOrEmpty(tempIndex))
                {
                    try
                    {
                        int index = Int32.Parse(tempIndex);
                        name = name.Remove(beginIndex, name.Length - beginIndex);
                    }
                    catch
                    {
                    }
                }
            }

            return name;
        }

        // A handy-dandy helper:
        /*
        * Usage: enumerable.ForEachWithIndex((elem,idx) => Do stuff);
        */
        public static void ForEachWithIndex<T>(this IEnumerable<T> enumerable, Action<T, int> handler)
        {
            // idx starts at 0 and follows enumeration order.
            int idx = 0;
            foreach (var item in enumerable)
                handler(item, idx++);
        }


        /// <summary>
        /// Convert IEnumerable list to DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(this IEnumerable<T> data, string tableName)
        {
            // One column per public property of T, in TypeDescriptor order. Nullable property
            // types use their underlying type, since DataColumn does not take Nullable<T>; null
            // values are stored as DBNull. Empty data gives a table with columns and no rows.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            var table = new DataTable(tableName);
            for (int i = 0; i < properties.Count; i++)
            {
                PropertyDescriptor property = properties[i];
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            var values = new object[properties.Count];

            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = properties[i].GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(values);
            }

            return table;
        }

        /// <summary>
        /// Starts at the parent, so current itself is never returned; null when no visual ancestor
        /// is a T. current must be a Visual or Visual3D, as VisualTreeHelper requires.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject current) where T : class
        {
            var parent = VisualTreeHelper.GetParent(current);
            if (parent == null)
                return null;
            if (parent is T) return parent as T;
            return TryFindParent<T>(parent);
        }

        /// <summary>
        /// Check if the file is locked
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsFileLocked(string path, bool export )
        {
            // An exclusive read-write open decides the result. Any IOException, including a
            // missing file, counts as locked. When locked, a message box is shown; export picks
            // the export wording.
            FileStream stream = null; bool locked = false;
            try
            {
                stream = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);

            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                locked = true;

            }
            catch (UnauthorizedAccessException)
            {
                // Read-write access was denied, so a shared read open decides instead and only an
                // IOException here counts as locked. An UnauthorizedAccessException from this
                // second open is not caught and leaves the method.
                FileStream stream1 = null;
                try
                {
                    //the file is unavailable because it is:
                    //still being written to
                    //or being processed by another thread
                    //or does not exist (has already been processed)
                    stream1 = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (IOException)
                {
                    //the file is unavailable because it is:
                    //still being written to
                    //or being processed by another thread
                    //or does not exist (has already been processed)
                    locked = true;

                }
                finally
                {
                    if (stream1 != null)
                        stream1.Close();
                }
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            if(locked)
            MessageBox.Show(export ? string.Format(Resource.MSG_FILE_IN_USE_EXPORT, Path.GetFileName(path)): string.Format(Resource.MSG_FILE_IN_USE, Path.GetFileName(path)),
                                                    Resource.MSG_FILE_IN_USE_TITLE, MessageBoxButton.OK);

            return locked;
        }

    }
}
