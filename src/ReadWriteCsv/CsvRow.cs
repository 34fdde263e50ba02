/*
 * A list of string fields plus LineText, the raw line that CsvFileReader reads or CsvFileWriter
 * writes.
 */
using System.Collections.Generic;

namespace ReadWriteCsv{
    public class CsvRow : List<string>
    {
        public string LineText { get; set; }
    }
}
