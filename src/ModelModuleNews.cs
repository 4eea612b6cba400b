/*
 * Holds the shared fields of a news-style record as a serializable entity, adding colour, tag,
 * author, source, count, date, image, attribute, linked-ID and zip strings to what
 * ModelModuleArticle provides. Each property is a plain get/set over its backing field except
 * DateUpdate, whose getter substitutes the current time. Strings start empty and integers at 0,
 * with the exceptions noted on Date and ImagesIndex.
 */
using System;
using System.Data.SqlClient;

namespace peldarel.start
{
    /// <summary>
    /// 实体类，用于封装信息
    /// </summary>
    [Serializable]
    public class ModelModuleNews : ModelModuleArticle
    {
        #region 编辑事时相同的属性
        private string _tcolor = string.Empty;
        public string TColor
        {
            get { return _tcolor; }
            set { _tcolor = value; }
        }
        private string _tag = string.Empty;
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        private string _author = string.Empty;
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }
        private string _source = string.Empty;
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }
        private int _total = 0;
        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }
        /// <summary>
        /// The field initializer runs once per construction, so Date holds the creation time as
        /// text formatted by DateTime.ToString() under the current culture, and keeps it until
        /// assigned.
        /// </summary>
        private string _date = DateTime.Now.ToString();
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        private string _dateupdate = string.Empty;
        public string DateUpdate
        {
            // Unlike Date, an unassigned or empty DateUpdate is not fixed: every read returns a
            // fresh current-time string, so two reads can differ, and assigning string.Empty
            // brings this fallback back.
            get { return _dateupdate == string.Empty ? DateTime.Now.ToString() : _dateupdate; }
            set { _dateupdate = value; }
        }

        private string _Images = string.Empty;
        public string Images { get { return _Images; } set { _Images = value; } }
        /// <summary>
        /// ImagesIndex starts at 1 rather than at 0 like Total.
        /// </summary>
        private int _ImagesIndex = 1;
        public int ImagesIndex { get { return _ImagesIndex; } set { _ImagesIndex = value; } }

        private string _Attr1 = string.Empty;
        public string Attr1 { get { return _Attr1; } set { _Attr1 = value; } }
        private string _Attr2 = string.Empty;
        public string Attr2 { get { return _Attr2; } set { _Attr2 = value; } }
        private string _Attr3 = string.Empty;
        public string Attr3 { get { return _Attr3; } set { _Attr3 = value; } }
        private string _Attr4 = string.Empty;
        public string Attr4 { get { return _Attr4; } set { _Attr4 = value; } }
        private string _Attr5 = string.Empty;
        public string Attr5 { get { return _Attr5; } set { _Attr5 = value; } }
        private string _FileIDS = string.Empty;
        public string FileIDS { get { return _FileIDS; } set { _FileIDS = value; } }

        private string _NewsIDS = string.Empty;
        public string NewsIDS { get { return _NewsIDS; } set { _NewsIDS = value; } }
        private string _ProductIDS = string.Empty;
        public string ProductIDS { get { return _ProductIDS; } set { _ProductIDS = value; } }
        private string _Zip = string.Empty;
        public string Zip { get { return _Zip; } set { _Zip = value; } }
        #endregion

        public ModelModuleNews()
        { }
    }
}
