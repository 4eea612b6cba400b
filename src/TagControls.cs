/*
 * Parses a {cms:control} form-control tag into public fields. Text attributes stay raw strings,
 * while max, tab and index go through UtilsAs.AsInt. When the tag omits val, it is taken from the
 * data-row column named by id.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
namespace peldarel.start
{
    /// <summary>
    /// 表单控件参数
    /// </summary>
    public class TagControls
    {
        public string _type = string.Empty;
        public string _id = string.Empty;
        public string _about = string.Empty;
        public string _val = string.Empty;
        public string _attr = string.Empty;
        public string _class = string.Empty;
        public string _click = string.Empty;
        public int _max = 0;
        public int _tab = 0;
        public int _index = 1;

        public TagControls(string htmlcode, DataRow dr)
        {
            _type = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\stype=[\"]).*?(?=\")").Value;
            _id = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sid=[\"]).*?(?=\")").Value;
            _about = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sabout=[\"]).*?(?=\")").Value;
            _attr = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sattr=[\"]).*?(?=\")").Value;
            _class = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sclass=[\"]).*?(?=\")").Value;
            _click = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sclick=[\"]).*?(?=\")").Value;
            _max = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\smax=[\"]).*?(?=\")").Value, 0);
            _tab = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\stab=[\"]).*?(?=\")").Value, 0);
            // Index is paired with 1, matching its initializer, while max and tab are paired with
            // 0.
            _index = UtilsAs.AsInt(Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sindex=[\"]).*?(?=\")").Value, 1);

            _val = Regex.Match(htmlcode, "(?is)(?<={cms:control[^}]*\\sval=[\"]).*?(?=\")").Value;
            // Unlike TagColumns, this step does not check that _id is non-empty. The row is read
            // only when dr is non-null and its table has a column named _id, and the cell's
            // ToString result replaces the empty value.
            if (_val == string.Empty && dr != null && dr.Table.Columns.Contains(_id))
                _val = dr[_id].ToString();
        }
    }
}
