/*
 * Splits the text in one pass into rows of cells, then pairs each later row's cells with the
 * header row's cells by position. A row shorter than the header leaves its missing keys out, and
 * cells past the header's count are dropped.
 */
using System.Collections.Generic;
using System.Text;

namespace OBTAVEL.Localization
{
    /// <summary>
    /// Reads CSV text into one dictionary per row, keyed by the first row's headers. Quoted cells may
    /// hold commas, line breaks and doubled quotes.
    /// </summary>
    public static class CSVReader
    {
        public static List<Dictionary<string, object>> Read(string file)
        {
            List<List<string>> rows = new List<List<string>> { new List<string>() };
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < file.Length; i++)
            {
                char c = file[i];
                if (quoted)
                {
                    // Inside quotes, two quotes in a row stand for one quote and skip ahead; for
                    // example "a""b" gives a"b.
                    if (c == '"' && i + 1 < file.Length && file[i + 1] == '"')
                        cell.Append(file[++i]);
                    else if (c == '"')
                        quoted = false;
                    else
                        cell.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',' || c == '\n')
                {
                    // Trimming \r lets files with CRLF line ends give clean last cells.
                    rows[rows.Count - 1].Add(cell.ToString().TrimEnd('\r'));
                    cell.Clear();
                    if (c == '\n')
                        rows.Add(new List<string>());
                }
                else
                    cell.Append(c);
            }
            // The last cell is closed here, since the text need not end in a newline.
            rows[rows.Count - 1].Add(cell.ToString().TrimEnd('\r'));

            List<Dictionary<string, object>> table = new List<Dictionary<string, object>>();
            for (int r = 1; r < rows.Count; r++)
            {
                // A row that is one empty cell, such as the one a trailing newline leaves, is
                // skipped.
                if (rows[r].Count == 1 && rows[r][0].Length == 0)
                    continue;
                Dictionary<string, object> entry = new Dictionary<string, object>();
                for (int h = 0; h < rows[0].Count && h < rows[r].Count; h++)
                    entry[rows[0][h]] = rows[r][h];
                table.Add(entry);
            }
            return table;
        }
    }
}
