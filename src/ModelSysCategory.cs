/*
 * Holds one category row as plain get/set properties over private fields: an integer ID and sort
 * value, string name, type and value, and an open flag.
 */
using System.Data.SqlClient;

namespace peldarel.start
{
    /// <summary>
    /// 实体类，用于封装类别
    /// </summary>
    public class ModelSysCategory
    {
        private int _categoryid = 0;
        private string _categoryname = string.Empty;
        private string _categorytype = string.Empty;
        private string _categoryvalue = string.Empty;
        private int _categorysort = 0;
        /// <summary>
        /// The open flag starts true while the integers start at 0 and the strings empty, so a new
        /// category is open until set otherwise.
        /// </summary>
        private bool _categoryopen = true;

        public int CategoryID { get { return _categoryid; } set { _categoryid = value; } }
        public string CategoryType { get { return _categorytype; } set { _categorytype = value; } }
        public string CategoryValue { get { return _categoryvalue; } set { _categoryvalue = value; } }
        public string CategoryName { get { return _categoryname; } set { _categoryname = value; } }

        public int CategorySort { get { return _categorysort; } set { _categorysort = value; } }
        public bool CategoryOpen { get { return _categoryopen; } set { _categoryopen = value; } }
    }
}
