/*
 * Holds the data of one brand record as a serializable entity: it inherits every field of
 * ModelModuleNews and adds brand identifiers, display strings, a sort value, an open flag and a
 * language. All members are plain get/set pairs over backing fields except BrandLanguage, whose
 * getter computes a fallback.
 */
using System.Data.SqlClient;

namespace peldarel.start
{
    /// <summary>
    /// 实体类，用于封装信息
    /// </summary>
    [System.Serializable]
    public class ModelModuleBrand : ModelModuleNews
    {
        #region 编辑事时相同的属性
        /// <summary>
        /// The three identifiers start at 0, so an instance built with the parameterless
        /// constructor carries 0 in each until a caller assigns a value.
        /// </summary>
        private int _BrandAboutID = 0;
        public int BrandAboutID { get { return _BrandAboutID; } set { _BrandAboutID = value; } }
        private int _BrandID = 0;
        public int BrandID { get { return _BrandID; } set { _BrandID = value; } }
        private int _BrandTopID = 0;
        public int BrandTopID { get { return _BrandTopID; } set { _BrandTopID = value; } }

        /// <summary>
        /// String fields start as string.Empty rather than null.
        /// </summary>
        private string _BrandName = string.Empty;
        public string BrandName { get { return _BrandName; } set { _BrandName = value; } }
        private string _BrandImage = string.Empty;
        public string BrandImage { get { return _BrandImage; } set { _BrandImage = value; } }
        private string _BrandImageAdv = string.Empty;
        public string BrandImageAdv { get { return _BrandImageAdv; } set { _BrandImageAdv = value; } }
        private string _BrandRemark = string.Empty;
        public string BrandRemark { get { return _BrandRemark; } set { _BrandRemark = value; } }
        private string _BrandContent = string.Empty;
        public string BrandContent { get { return _BrandContent; } set { _BrandContent = value; } }
        private int _BrandSort = 0;
        public int BrandSort { get { return _BrandSort; } set { _BrandSort = value; } }
        /// <summary>
        /// Unlike the other fields, which start empty or at 0, the open flag starts true, so a new
        /// brand counts as open unless set otherwise.
        /// </summary>
        private bool _BrandOpen = true;
        public bool BrandOpen { get { return _BrandOpen; } set { _BrandOpen = value; } }
        private string _BrandLanguage = string.Empty;
        /// <summary>
        /// When no language is assigned, each read falls back to MyLanguages.AdminGet(), so the
        /// result can change if that lookup's answer changes; assigning an empty string restores
        /// the fallback rather than storing an empty language.
        /// </summary>
        public string BrandLanguage { get { return _BrandLanguage != string.Empty ? _BrandLanguage : MyLanguages.AdminGet(); } set { _BrandLanguage = value; } }
        #endregion

        public ModelModuleBrand()
        { }
    }
}
