/*
 * A serializable product record that adds shipping measures (units, volume, weight) and one
 * price-tier row to the brand model. The price-tier row holds item, size, colour, colour image and
 * its order, price range text, price, old price, stock and CID. Every property passes straight
 * through to its private field with no validation or conversion, so any value set is read back
 * unchanged.
 */
namespace peldarel.start
{
    /// <summary>
    /// 模型(实体):ModuleProduct
    /// </summary>
    [System.Serializable]
    public class ModelModuleProduct : ModelModuleBrand
    {
        #region 扩展属性
        /// <summary>
        /// MyGather.GatherEntity sets properties on this type by reflection, looking each one up by
        /// the exact name stored in a gather field's column. Renaming a public property here
        /// therefore breaks any gather rule that names it.
        /// </summary>
        public string Units
        {
            get { return _Units; }
            set { _Units = value; }
        }
        public string Volume
        {
            get { return _Volume; }
            set { _Volume = value; }
        }
        public decimal Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
        #endregion
        #region 价格阶梯表 Public属性
        public string Item
        {
            get { return _Item; }
            set { _Item = value; }
        }
        public string Size
        {
            get { return _Size; }
            set { _Size = value; }
        }
        public string Color
        {
            get { return _Color; }
            set { _Color = value; }
        }
        public string ColorImages
        {
            get { return _ColorImages; }
            set { _ColorImages = value; }
        }
        public int ColorImagesIndex
        {
            get { return _ColorImagesIndex; }
            set { _ColorImagesIndex = value; }
        }
        public string PriceArea
        {
            get { return _PriceArea; }
            set { _PriceArea = value; }
        }
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        public decimal PriceOld
        {
            get { return _PriceOld; }
            set { _PriceOld = value; }
        }
        public int Stock
        {
            get { return _Stock; }
            set { _Stock = value; }
        }
        public int CID
        {
            get { return _CID; }
            set { _CID = value; }
        }
        #endregion
        #region 价格阶梯表 实体定义
        private int _CID = 0;
        private string _Item = string.Empty;
        private string _Size = string.Empty;
        private string _PriceArea = string.Empty;
        private decimal _Price = 0.00M;
        private decimal _PriceOld = 0.00M;
        private int _Stock = 0;
        private string _Color = string.Empty; //颜色分类
        private string _ColorImages = string.Empty; //图片分类
        /// <summary>
        /// Unlike the other numeric defaults this starts at 1, so a new instance already reports
        /// the first position.
        /// </summary>
        private int _ColorImagesIndex = 1; //图片的显示次序
        private decimal _Weight = 0.00M;
        private string _Volume = string.Empty;
        private string _Units = string.Empty;
        #endregion
    }
}
