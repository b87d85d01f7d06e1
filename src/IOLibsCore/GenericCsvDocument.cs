/*
 * Collects CSV fields in memory row by row, then writes them to a file in one go. AddField appends
 * to the last row, AddNewLine starts a new one, and WriteDataToFile joins rows with "\n", ending
 * every field, including the last, with the separator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IOLibs
{
    public class GenericCsvDocument
    {
        /// <summary>
        /// Starts with one empty row so AddField works before any AddNewLine.
        /// </summary>
        private readonly List<List<string>> _lines = new List<List<string>> { new List<string>() };

        public void AddField(string field)
        {
            _lines.Last().Add(field);
        }

        public void AddNewLine()
        {
            _lines.Add(new List<string>());
        }

        public void WriteDataToFile(string fileName, char separator, bool useDoubleQuotaPadding, bool overwriteFile)
        {
            if (!overwriteFile && File.Exists(fileName))
            {
                throw new CsvException($"The file '{fileName}' already exists.");
            }

            var text = string.Join("\n", _lines.Select(line =>
                string.Concat(line.Select(field => (useDoubleQuotaPadding ? Pad(field, separator) : field) + separator))));

            try
            {
                // Creates any missing parent folders before writing.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                File.WriteAllText(fileName, text);
            }
            catch (Exception e)
            {
                throw new CsvException($"Could not write the file '{fileName}': {e.Message}", e);
            }
        }

        private static string Pad(string field, char separator)
        {
            // A field already wrapped in quotes is returned as is, without doubling inner quotes.
            if (field.Length > 1 && field.StartsWith('"') && field.EndsWith('"'))
            {
                return field;
            }

            var escaped = field.Replace("\"", "\"\"");
            // Example: Says "hello" becomes "Says ""hello""" because it holds a space, while Doe
            // stays Doe.
            return field.Any(c => c == separator || char.IsWhiteSpace(c)) ? $"\"{escaped}\"" : escaped;
        }
    }
}
