/*
 * Holds one job application as a serializable data object: applicant details, contact fields,
 * submission time, a visibility flag, comma-separated recommendation slots and a sort value, on
 * top of the posting fields inherited from ModelModuleHr. Every member is a plain get/set pair
 * over a private field with a default. Nothing is validated or derived here, so an unset instance
 * carries empty strings, a zero ID, zero sort and an open state.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model应聘简历(HrID、HrTitle取自所应聘的招聘)
    /// </summary>
    [Serializable]
    public class ModelModuleHrBio : ModelModuleHr
    {
        #region BioID
        /// <summary>
        /// Stays 0 until assigned, and the property accepts any int, including negatives, without
        /// checks.
        /// </summary>
        private int _BioID = 0;
        /// <summary>
        /// 简历ID
        /// </summary>
        public int BioID
        {
            set { _BioID = value; }
            get { return _BioID; }
        }
        #endregion

        #region BioName
        private string _BioName = string.Empty;
        /// <summary>
        /// 姓名
        /// </summary>
        public string BioName
        {
            set { _BioName = value; }
            get { return _BioName; }
        }
        #endregion

        #region BioSex
        private string _BioSex = string.Empty;
        /// <summary>
        /// 性别
        /// </summary>
        public string BioSex
        {
            set { _BioSex = value; }
            get { return _BioSex; }
        }
        #endregion

        #region BioBirthday
        /// <summary>
        /// The birth date is kept as free text, not a DateTime, so its format is whatever the
        /// writer supplies and no parsing or range check happens here.
        /// </summary>
        private string _BioBirthday = string.Empty;
        /// <summary>
        /// 出生年月
        /// </summary>
        public string BioBirthday
        {
            set { _BioBirthday = value; }
            get { return _BioBirthday; }
        }
        #endregion

        #region BioEducation
        private string _BioEducation = string.Empty;
        /// <summary>
        /// 学历
        /// </summary>
        public string BioEducation
        {
            set { _BioEducation = value; }
            get { return _BioEducation; }
        }
        #endregion

        #region BioProfessional
        private string _BioProfessional = string.Empty;
        /// <summary>
        /// 专业
        /// </summary>
        public string BioProfessional
        {
            set { _BioProfessional = value; }
            get { return _BioProfessional; }
        }
        #endregion

        #region BioWorkYear
        /// <summary>
        /// Work experience is also a string, so a value such as "3" or "3 years" is stored exactly
        /// as given.
        /// </summary>
        private string _BioWorkYear = string.Empty;
        /// <summary>
        /// 工作经验
        /// </summary>
        public string BioWorkYear
        {
            set { _BioWorkYear = value; }
            get { return _BioWorkYear; }
        }
        #endregion

        #region BioWorkRemark
        private string _BioWorkRemark = string.Empty;
        /// <summary>
        /// 自我描述
        /// </summary>
        public string BioWorkRemark
        {
            set { _BioWorkRemark = value; }
            get { return _BioWorkRemark; }
        }
        #endregion

        #region BioTel
        private string _BioTel = string.Empty;
        /// <summary>
        /// 电话
        /// </summary>
        public string BioTel
        {
            set { _BioTel = value; }
            get { return _BioTel; }
        }
        #endregion

        #region BioEmail
        private string _BioEmail = string.Empty;
        /// <summary>
        /// 邮箱
        /// </summary>
        public string BioEmail
        {
            set { _BioEmail = value; }
            get { return _BioEmail; }
        }
        #endregion

        #region BioDate
        /// <summary>
        /// Initialised with DateTime.Now.ToString() when the instance is created, so a new object
        /// already carries its creation time formatted by the current culture; assigning BioDate
        /// replaces that text.
        /// </summary>
        private string _BioDate = DateTime.Now.ToString();
        /// <summary>
        /// 投递时间
        /// </summary>
        public string BioDate
        {
            set { _BioDate = value; }
            get { return _BioDate; }
        }
        #endregion

        #region BioOpen
        /// <summary>
        /// Defaults to true, so a newly built application counts as shown until it is set
        /// otherwise.
        /// </summary>
        private bool _BioOpen = true;
        /// <summary>
        /// 是否显示(已审阅)
        /// </summary>
        public bool BioOpen
        {
            set { _BioOpen = value; }
            get { return _BioOpen; }
        }
        #endregion

        #region BioHot
        /// <summary>
        /// Stored as one comma-joined string; splitting it into individual slots is left to
        /// whatever reads it.
        /// </summary>
        private string _BioHot = string.Empty;
        /// <summary>
        /// 推荐位(逗号分隔)
        /// </summary>
        public string BioHot
        {
            set { _BioHot = value; }
            get { return _BioHot; }
        }
        #endregion

        #region BioSort
        /// <summary>
        /// The sort key defaults to 0, so entries that were never ordered tie at zero.
        /// </summary>
        private int _BioSort = 0;
        /// <summary>
        /// 排序
        /// </summary>
        public int BioSort
        {
            set { _BioSort = value; }
            get { return _BioSort; }
        }
        #endregion
    }
}
