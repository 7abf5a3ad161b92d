// Stand-in for SQL Server: splits a T-SQL batch into statements and turns the few T-SQL forms the
// data classes use into SQLite: TOP n (-> LIMIT n), TRUNCATE TABLE (-> DELETE FROM), @@IDENTITY.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    public static class SqlBatch
    {
        private static readonly Regex s_top = new Regex(@"^\s*select\s+(distinct\s+)?top\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
        private static readonly Regex s_truncate = new Regex(@"^\s*truncate\s+table\s+", RegexOptions.IgnoreCase);
        private static readonly Regex s_identity = new Regex(@"@@identity\b", RegexOptions.IgnoreCase);

        /// <summary>the statements of a batch, split at the semicolons outside quotes, brackets and comments</summary>
        public static List<string> Split(string batch)
        {
            List<string> list = new List<string>();
            StringBuilder current = new StringBuilder();
            int i = 0;
            while (i < batch.Length)
            {
                char c = batch[i];
                int end = SkipQuoted(batch, i);
                if (end > i)
                {
                    current.Append(batch, i, end - i);
                    i = end;
                    continue;
                }
                if (c == ';')
                {
                    Add(list, current);
                    current = new StringBuilder();
                }
                else
                {
                    current.Append(c);
                }
                i++;
            }
            Add(list, current);
            return list;
        }

        private static void Add(List<string> list, StringBuilder statement)
        {
            string s = statement.ToString().Trim();
            if (s.Length > 0)
            {
                list.Add(s);
            }
        }

        /// <summary>if a quoted name, string or comment starts at i, the index after it; else i</summary>
        private static int SkipQuoted(string s, int i)
        {
            char c = s[i];
            char close;
            if (c == '\'') close = '\'';
            else if (c == '"') close = '"';
            else if (c == '[') close = ']';
            else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
            {
                int nl = s.IndexOf('\n', i);
                return nl < 0 ? s.Length : nl;
            }
            else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                return e < 0 ? s.Length : e + 2;
            }
            else return i;
            int j = i + 1;
            while (j < s.Length)
            {
                if (s[j] == close)
                {
                    // a doubled quote stands for itself
                    if (j + 1 < s.Length && s[j + 1] == close && close != ']')
                    {
                        // Inside brackets a doubled ]] is not read as one ]: the name ends at the
                        // first ], unlike SQL Server, which reads ]] as an escaped ].
                        j += 2;
                        continue;
                    }
                    return j + 1;
                }
                j++;
            }
            return s.Length;
        }

        /// <summary>one T-SQL statement as SQLite</summary>
        public static string Translate(string statement)
        {
            string s = s_truncate.Replace(statement, "DELETE FROM ", 1);
            Match top = s_top.Match(s);
            if (top.Success)
            {
                // Only a TOP right after the leading SELECT becomes LIMIT. A TOP in a subquery, or
                // in UPDATE or DELETE, reaches SQLite unchanged.
                s = "select " + top.Groups[1].Value + s.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;
            }
            if (s.IndexOf("@@", StringComparison.Ordinal) >= 0)
            {
                // If no row has been inserted on the connection yet, SQLite's last_insert_rowid()
                // gives 0, while SQL Server's @@IDENTITY gives NULL.
                s = s_identity.Replace(s, "last_insert_rowid()");
            }
            return s;
        }

        /// <summary>the @names a statement uses (outside quotes), each once</summary>
        public static List<string> ParameterNames(string statement)
        {
            List<string> names = new List<string>();
            int i = 0;
            while (i < statement.Length)
            {
                int end = SkipQuoted(statement, i);
                if (end > i)
                {
                    i = end;
                    continue;
                }
                if (statement[i] == '@' && i + 1 < statement.Length && (char.IsLetter(statement[i + 1]) || statement[i + 1] == '_'))
                {
                    int j = i + 1;
                    while (j < statement.Length && (char.IsLetterOrDigit(statement[j]) || statement[j] == '_' || statement[j] == '#' || statement[j] == '$'))
                    {
                        j++;
                    }
                    string name = statement.Substring(i, j - i);
                    if (!names.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                    {
                        names.Add(name);
                    }
                    i = j;
                    continue;
                }
                i++;
            }
            return names;
        }
    }
}
