/*
 * Extracts type, id, about and val from a {cms:column} tag. When the tag gives no val, the value
 * is read from the data-row column named by id.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
namespace peldarel.start
{
    /// <summary>
    /// 表格参数
    /// </summary>
    public class TagColumns
    {
        public string _type = string.Empty;
        public string _id = string.Empty;
        public string _val = string.Empty;
        public string _about = string.Empty;

        public TagColumns(string htmlcode, DataRow dr)
        {
            _type = Regex.Match(htmlcode, "(?is)(?<={cms:column[^}]*\\stype=[\"]).*?(?=\")").Value;
            _id = Regex.Match(htmlcode, "(?is)(?<={cms:column[^}]*\\sid=[\"]).*?(?=\")").Value;
            _about = Regex.Match(htmlcode, "(?is)(?<={cms:column[^}]*\\sabout=[\"]).*?(?=\")").Value;

            _val = Regex.Match(htmlcode, "(?is)(?<={cms:column[^}]*\\sval=[\"]).*?(?=\")").Value;
            // All four checks must pass before the row is read. A missing row, an empty id or an
            // unknown column leaves _val empty, and a DBNull cell becomes an empty string.
            if (_val == string.Empty && _id != string.Empty && dr != null && dr.Table.Columns.Contains(_id))
                _val = dr[_id].ToString();
        }
    }
}
