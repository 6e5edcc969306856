/*
 * Parses CSV text one character at a time and passes each completed row to a callback, together
 * with the row index and the caller's nameData. Commas split fields and LF ends rows. CR is
 * dropped everywhere, including inside quotes. A double quote toggles quoted mode, in which commas
 * and LF are kept as text, and two quotes inside a quoted field give one quote. The same List is
 * cleared and reused for every row, so a callback that keeps the values must copy them.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;

public class fgCSVReader
{
    public delegate void ReadLineDelegate(int line_index, List<string> line, string nameData);

    public static void LoadFromFile(string file_name, ReadLineDelegate line_reader, string nameData)
    {
        // The whole file is read into memory first, then parsed as a string.
        LoadFromString(File.ReadAllText(file_name), line_reader, nameData);
    }
    static public void LoadFromString(string file_contents, ReadLineDelegate line_reader, string nameData)
    {
        int file_length  = file_contents.Length;
        int end_of_field = 0;
        int line_count   = 0;
        List<string> line_strings = new List<string>();
        StringBuilder sb = new StringBuilder("");
        bool is_quoted = false;

        while (end_of_field < file_length)
        {
            char f = file_contents[end_of_field++];

            switch (f)
            {
                case '"':
                    if (!is_quoted)
                    {
                        is_quoted = true;
                    }
                    else 
                    {
                        // A closing quote that is the very last character ends both the field and
                        // the row, so the final flush after the loop adds nothing.
                        if (end_of_field == file_length)
                        {
                            is_quoted = false;
                            line_strings.Add(sb.ToString());
                            sb.Length = 0;
                            line_reader(line_count++, line_strings, nameData);
                            line_strings.Clear();
                        }
                        else if (file_contents[end_of_field]== '"') 
                        {
                            sb.Append("\""); // Two consecutive quotes inside a quoted field give one quote
                            end_of_field++;
                        }
                        else // End of quoted text
                        {
                            is_quoted = false; 
                        }
                    }
                    break;                

                case '\n': // LF - 0x0A
                case ',': // Comma - 0x2C
                    if (is_quoted)
                    {
                        sb.Append(f);
                    }
                    else
                    {
                        line_strings.Add(sb.ToString());
                        sb.Length = 0;

                        // A comma that is the last character also flushes the row: "a,b," gives
                        // the row a, b, while "a,b,\n" gives a, b and an empty third field.
                        if (f == '\n' || end_of_field == file_length)
                        {
                            line_reader(line_count++, line_strings, nameData);
                            line_strings.Clear();
                        }
                    }
                    break;

                case '\r': // CR - 0x0D
                    break;

                default:
                    sb.Append(f);
                    break;
            }

        }

        // Flushes a last row that has no trailing LF; for text ending in "\n" nothing is left
        // over, so no empty row is added.
        if (sb.Length > 0 || line_strings.Count > 0)
        {
            line_strings.Add(sb.ToString());
            line_reader(line_count++, line_strings, nameData);
        }
    }

}
