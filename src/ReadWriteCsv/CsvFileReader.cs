using System;
using System.IO;
namespace ReadWriteCsv{
    /// <summary>
    /// Stream reader that fills a CsvRow one line at a time, reusing its existing slots.
    /// </summary>
    public class CsvFileReader : StreamReader
    {
        public CsvFileReader(Stream stream)
            : base(stream)
        {
        }
        public CsvFileReader(string filename)
            : base(filename)
        {
        }

        /// <summary>
        /// Reads a row of data from a CSV file.
        /// Clears out any columns that exist in the List that
        /// do not exist in the csv file.
        /// </summary>
        public bool ReadRow(CsvRow row)
        {
            // A null result at end of stream ends reading with false; a blank line gives an empty row.
            row.LineText = ReadLine();
            if (row.LineText == null)
                return false;

            int pos = 0;
            // Counts fields parsed so far, even though the name says rows.
            int rows = 0;

            while (pos < row.LineText.Length)
            {
                string value;
                // Special handling for quoted field
                if (row.LineText[pos] == '"')
                {
                    // Skip initial quote
                    pos++;
                    // Parse quoted value
                    int start = pos;
                    // A doubled quote stays in the value; a lone quote or the line end closes it.
                    while (pos < row.LineText.Length)
                    {
                        // Test for quote character
                        if (row.LineText[pos] == '"')
                        {
                            // Found one
                            pos++;
                            // If two quotes together, keep one
                            // Otherwise, indicates end of value
                            if (pos >= row.LineText.Length || row.LineText[pos] != '"')
                            {
                                // Steps back onto the closing quote so Substring leaves it out.
                                pos--;
                                break;
                            }
                        }
                        // Also skips the second quote of a doubled pair.
                        pos++;
                    }
                    value = row.LineText.Substring(start, pos - start);
                    // Example: the raw text a""b becomes a"b.
                    value = value.Replace("\"\"", "\"");
                }
                else
                {
                    // Parse unquoted value
                    int start = pos;
                    while (pos < row.LineText.Length && row.LineText[pos] != ',') pos++;
                    value = row.LineText.Substring(start, pos - start);
                }
                // Add field to list
                if (rows < row.Count)
                    row[rows] = value;
                else
                    row.Add(value);
                // Text between a closing quote and the next comma is dropped.
                rows++;
                // Eat up to and including next comma
                while (pos < row.LineText.Length && row.LineText[pos] != ',') pos++;
                // A trailing comma is consumed and adds an empty last field, so "a," gives
                // two fields.
                if (pos < row.LineText.Length)
                {
                    pos++;
                    if (pos == row.LineText.Length)
                    {
                        if (rows < row.Count)
                            row[rows] = "";
                        else
                            row.Add("");
                        rows++;
                    }
                }
            }
            // Delete any unused items
            while (row.Count > rows)
                row.RemoveAt(rows);
            // Return true since a line was read
            return true;
        }
    }
}
