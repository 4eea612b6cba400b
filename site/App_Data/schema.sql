-- 数据库结构与初始数据 (SQLite)
-- The OleDb stand-in (stubs/OleDb) builds App_Data/<ConfigBase DataBaseName> from this script when the file is absent.
-- It stands for the site's Access database: key = AutoNumber (INTEGER PRIMARY KEY AUTOINCREMENT),
-- Long = INTEGER, Yes/No = BIT, Currency = MONEY, Text/Memo = TEXT (dates are text: the models keep them as strings).
-- Text compares without case, as in Access.

-- 管理员 (DAL/AdminUser.cs)
CREATE TABLE [AdminUser] (
    [UserID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserAccount] TEXT COLLATE NOCASE DEFAULT '',
    [UserPwd] TEXT COLLATE NOCASE DEFAULT '',
    [UserName] TEXT COLLATE NOCASE DEFAULT '',
    [UserItem] TEXT COLLATE NOCASE DEFAULT '',
    [UserPurview] TEXT COLLATE NOCASE DEFAULT '',
    [UserTime] TEXT COLLATE NOCASE DEFAULT '',
    [UserVip] BIT DEFAULT 0,
    [UserOpen] BIT DEFAULT 1
);

-- 会员 (DAL/Member.cs)
CREATE TABLE [Member] (
    [UserID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserAccount] TEXT COLLATE NOCASE DEFAULT '',
    [UserEmail] TEXT COLLATE NOCASE DEFAULT '',
    [UserMobile] TEXT COLLATE NOCASE DEFAULT '',
    [UserPwd] TEXT COLLATE NOCASE DEFAULT '',
    [UserName] TEXT COLLATE NOCASE DEFAULT '',
    [UserQQ] TEXT COLLATE NOCASE DEFAULT '',
    [UserMSN] TEXT COLLATE NOCASE DEFAULT '',
    [UserTime] TEXT COLLATE NOCASE DEFAULT '',
    [UserIP] TEXT COLLATE NOCASE DEFAULT '',
    [UserOpen] BIT DEFAULT 1,
    [UserTotal] INTEGER DEFAULT 0
);

-- 会员收藏, ID → ModuleProduct.ID (DAL/MemberCollection.cs)
CREATE TABLE [MemberCollection] (
    [CID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserID] INTEGER DEFAULT 0,
    [ID] INTEGER DEFAULT 0
);

-- 系统栏目 (DAL/DALExt.cs ModuleMenu)
CREATE TABLE [ModuleMenu] (
    [MenuID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [MenuName] TEXT COLLATE NOCASE DEFAULT '',
    [MenuShort] TEXT COLLATE NOCASE DEFAULT '',
    [MenuImage] TEXT COLLATE NOCASE DEFAULT '',
    [MenuImageAdv] TEXT COLLATE NOCASE DEFAULT '',
    [MenuRemark] TEXT COLLATE NOCASE DEFAULT '',
    [MenuHtml] TEXT COLLATE NOCASE DEFAULT '',
    [MenuIsRss] BIT DEFAULT 0,
    [MenuModuleName] TEXT COLLATE NOCASE DEFAULT '',
    [MenuModuleShow] TEXT COLLATE NOCASE DEFAULT '',
    [MenuModuleShowText] TEXT COLLATE NOCASE DEFAULT '',
    [MenuModuleShowCategory] TEXT COLLATE NOCASE DEFAULT '',
    [MenuModuleShowCategoryText] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaTitle] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaTitleList] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaTitleInfo] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaTitleSearch] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaKeywords] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaKeywordsList] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaKeywordsInfo] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaKeywordsSearch] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaDescription] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaDescriptionList] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaDescriptionInfo] TEXT COLLATE NOCASE DEFAULT '',
    [MenuMetaDescriptionSearch] TEXT COLLATE NOCASE DEFAULT '',
    [MenuSort] INTEGER DEFAULT 0,
    [MenuOpen] BIT DEFAULT 1
);

-- 类别栏目 (DAL/DALExt.cs ModuleCategory)
CREATE TABLE [ModuleCategory] (
    [CategoryID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CategoryAboutID] INTEGER DEFAULT 0,
    [CategoryLanguage] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [CategoryFileIDS] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryNewsIDS] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryProductIDS] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryZip] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryTopID] INTEGER DEFAULT 0,
    [CategoryName] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryShort] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryTColor] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryImage] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryImageAdv] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryRemark] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryContent] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryHot] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryMetaTitle] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryMetaKeywords] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryMetaDescription] TEXT COLLATE NOCASE DEFAULT '',
    [CategorySort] INTEGER DEFAULT 0,
    [CategoryOpen] BIT DEFAULT 1
);

-- 单篇文章 (DAL/DALExt.cs ModuleArticle)
CREATE TABLE [ModuleArticle] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AboutID] INTEGER DEFAULT 0,
    [Language] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [CategoryID] INTEGER DEFAULT 0,
    [UserID] INTEGER DEFAULT 0,
    [Title] TEXT COLLATE NOCASE DEFAULT '',
    [Short] TEXT COLLATE NOCASE DEFAULT '',
    [Image] TEXT COLLATE NOCASE DEFAULT '',
    [Remark] TEXT COLLATE NOCASE DEFAULT '',
    [Content] TEXT COLLATE NOCASE DEFAULT '',
    [MetaTitle] TEXT COLLATE NOCASE DEFAULT '',
    [MetaKeywords] TEXT COLLATE NOCASE DEFAULT '',
    [MetaDescription] TEXT COLLATE NOCASE DEFAULT '',
    [Hot] TEXT COLLATE NOCASE DEFAULT '',
    [Open] BIT DEFAULT 1
);

-- 新闻图片 (DAL/ModuleNews.cs)
CREATE TABLE [ModuleNews] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AboutID] INTEGER DEFAULT 0,
    [Language] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [UserID] INTEGER DEFAULT 0,
    [Gather] TEXT COLLATE NOCASE DEFAULT '',
    [FileIDS] TEXT COLLATE NOCASE DEFAULT '',
    [NewsIDS] TEXT COLLATE NOCASE DEFAULT '',
    [ProductIDS] TEXT COLLATE NOCASE DEFAULT '',
    [Zip] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryID] INTEGER DEFAULT 0,
    [CategoryIDS] TEXT COLLATE NOCASE DEFAULT '',
    [Title] TEXT COLLATE NOCASE DEFAULT '',
    [TColor] TEXT COLLATE NOCASE DEFAULT '',
    [Short] TEXT COLLATE NOCASE DEFAULT '',
    [Tag] TEXT COLLATE NOCASE DEFAULT '',
    [Author] TEXT COLLATE NOCASE DEFAULT '',
    [Source] TEXT COLLATE NOCASE DEFAULT '',
    [Date] TEXT COLLATE NOCASE DEFAULT '',
    [DateUpdate] TEXT COLLATE NOCASE DEFAULT '',
    [Total] INTEGER DEFAULT 0,
    [Image] TEXT COLLATE NOCASE DEFAULT '',
    [Images] TEXT COLLATE NOCASE DEFAULT '',
    [ImagesIndex] INTEGER DEFAULT 0,
    [Remark] TEXT COLLATE NOCASE DEFAULT '',
    [Content] TEXT COLLATE NOCASE DEFAULT '',
    [MetaTitle] TEXT COLLATE NOCASE DEFAULT '',
    [MetaKeywords] TEXT COLLATE NOCASE DEFAULT '',
    [MetaDescription] TEXT COLLATE NOCASE DEFAULT '',
    [Attr1] TEXT COLLATE NOCASE DEFAULT '',
    [Attr2] TEXT COLLATE NOCASE DEFAULT '',
    [Attr3] TEXT COLLATE NOCASE DEFAULT '',
    [Attr4] TEXT COLLATE NOCASE DEFAULT '',
    [Attr5] TEXT COLLATE NOCASE DEFAULT '',
    [Hot] TEXT COLLATE NOCASE DEFAULT '',
    [Open] BIT DEFAULT 1
);

-- 文件下载 (DAL/ModuleFile.cs)
CREATE TABLE [ModuleFile] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AboutID] INTEGER DEFAULT 0,
    [Language] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [UserID] INTEGER DEFAULT 0,
    [Gather] TEXT COLLATE NOCASE DEFAULT '',
    [FileIDS] TEXT COLLATE NOCASE DEFAULT '',
    [NewsIDS] TEXT COLLATE NOCASE DEFAULT '',
    [ProductIDS] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryID] INTEGER DEFAULT 0,
    [CategoryIDS] TEXT COLLATE NOCASE DEFAULT '',
    [Title] TEXT COLLATE NOCASE DEFAULT '',
    [TColor] TEXT COLLATE NOCASE DEFAULT '',
    [Short] TEXT COLLATE NOCASE DEFAULT '',
    [Tag] TEXT COLLATE NOCASE DEFAULT '',
    [Author] TEXT COLLATE NOCASE DEFAULT '',
    [Source] TEXT COLLATE NOCASE DEFAULT '',
    [Name] TEXT COLLATE NOCASE DEFAULT '',
    [Size] TEXT COLLATE NOCASE DEFAULT '',
    [Url] TEXT COLLATE NOCASE DEFAULT '',
    [Preview] TEXT COLLATE NOCASE DEFAULT '',
    [Total] INTEGER DEFAULT 0,
    [TotalDownload] INTEGER DEFAULT 0,
    [Date] TEXT COLLATE NOCASE DEFAULT '',
    [DateUpdate] TEXT COLLATE NOCASE DEFAULT '',
    [Image] TEXT COLLATE NOCASE DEFAULT '',
    [Images] TEXT COLLATE NOCASE DEFAULT '',
    [ImagesIndex] INTEGER DEFAULT 0,
    [Remark] TEXT COLLATE NOCASE DEFAULT '',
    [Content] TEXT COLLATE NOCASE DEFAULT '',
    [MetaTitle] TEXT COLLATE NOCASE DEFAULT '',
    [MetaKeywords] TEXT COLLATE NOCASE DEFAULT '',
    [MetaDescription] TEXT COLLATE NOCASE DEFAULT '',
    [Attr1] TEXT COLLATE NOCASE DEFAULT '',
    [Attr2] TEXT COLLATE NOCASE DEFAULT '',
    [Attr3] TEXT COLLATE NOCASE DEFAULT '',
    [Attr4] TEXT COLLATE NOCASE DEFAULT '',
    [Attr5] TEXT COLLATE NOCASE DEFAULT '',
    [Hot] TEXT COLLATE NOCASE DEFAULT '',
    [Open] BIT DEFAULT 1
);

-- 产品展示 (DAL/ModuleProduct.cs)
CREATE TABLE [ModuleProduct] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AboutID] INTEGER DEFAULT 0,
    [Language] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [UserID] INTEGER DEFAULT 0,
    [Gather] TEXT COLLATE NOCASE DEFAULT '',
    [FileIDS] TEXT COLLATE NOCASE DEFAULT '',
    [NewsIDS] TEXT COLLATE NOCASE DEFAULT '',
    [ProductIDS] TEXT COLLATE NOCASE DEFAULT '',
    [Zip] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryID] INTEGER DEFAULT 0,
    [BrandID] INTEGER DEFAULT 0,
    [CategoryIDS] TEXT COLLATE NOCASE DEFAULT '',
    [Title] TEXT COLLATE NOCASE DEFAULT '',
    [Short] TEXT COLLATE NOCASE DEFAULT '',
    [TColor] TEXT COLLATE NOCASE DEFAULT '',
    [Tag] TEXT COLLATE NOCASE DEFAULT '',
    [Item] TEXT COLLATE NOCASE DEFAULT '',
    [Author] TEXT COLLATE NOCASE DEFAULT '',
    [Source] TEXT COLLATE NOCASE DEFAULT '',
    [Price] MONEY DEFAULT 0,
    [PriceOld] MONEY DEFAULT 0,
    [Weight] MONEY DEFAULT 0,
    [Volume] TEXT COLLATE NOCASE DEFAULT '',
    [Stock] INTEGER DEFAULT 0,
    [Units] TEXT COLLATE NOCASE DEFAULT '',
    [Size] TEXT COLLATE NOCASE DEFAULT '',
    [Date] TEXT COLLATE NOCASE DEFAULT '',
    [DateUpdate] TEXT COLLATE NOCASE DEFAULT '',
    [Total] INTEGER DEFAULT 0,
    [Hot] TEXT COLLATE NOCASE DEFAULT '',
    [Open] BIT DEFAULT 1,
    [Image] TEXT COLLATE NOCASE DEFAULT '',
    [Images] TEXT COLLATE NOCASE DEFAULT '',
    [ImagesIndex] INTEGER DEFAULT 0,
    [Remark] TEXT COLLATE NOCASE DEFAULT '',
    [Content] TEXT COLLATE NOCASE DEFAULT '',
    [MetaTitle] TEXT COLLATE NOCASE DEFAULT '',
    [MetaKeywords] TEXT COLLATE NOCASE DEFAULT '',
    [MetaDescription] TEXT COLLATE NOCASE DEFAULT '',
    [Color] TEXT COLLATE NOCASE DEFAULT '',
    [ColorImages] TEXT COLLATE NOCASE DEFAULT '',
    [ColorImagesIndex] INTEGER DEFAULT 0,
    [PriceArea] TEXT COLLATE NOCASE DEFAULT '',
    [Attr1] TEXT COLLATE NOCASE DEFAULT '',
    [Attr2] TEXT COLLATE NOCASE DEFAULT '',
    [Attr3] TEXT COLLATE NOCASE DEFAULT '',
    [Attr4] TEXT COLLATE NOCASE DEFAULT '',
    [Attr5] TEXT COLLATE NOCASE DEFAULT ''
);

-- 所属品牌 (DAL/ModuleBrand.cs)
CREATE TABLE [ModuleBrand] (
    [BrandID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [BrandAboutID] INTEGER DEFAULT 0,
    [BrandLanguage] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [BrandTopID] INTEGER DEFAULT 0,
    [BrandName] TEXT COLLATE NOCASE DEFAULT '',
    [BrandImage] TEXT COLLATE NOCASE DEFAULT '',
    [BrandImageAdv] TEXT COLLATE NOCASE DEFAULT '',
    [BrandRemark] TEXT COLLATE NOCASE DEFAULT '',
    [BrandContent] TEXT COLLATE NOCASE DEFAULT '',
    [BrandSort] INTEGER DEFAULT 0,
    [BrandOpen] BIT DEFAULT 1
);

-- 推荐位: HotType article|news|file|product, HotID → 信息ID, HotValue 推荐位 (DAL/ModuleHot.cs)
CREATE TABLE [ModuleHot] (
    [HotKey] INTEGER PRIMARY KEY AUTOINCREMENT,
    [HotType] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [HotID] INTEGER DEFAULT 0,
    [HotValue] INTEGER DEFAULT 0,
    [Sort] INTEGER DEFAULT 0
);

-- 人才招聘 (DAL/ModuleHr.cs)
CREATE TABLE [ModuleHr] (
    [HrID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [HrAboutID] INTEGER DEFAULT 0,
    [HrLanguage] TEXT COLLATE NOCASE DEFAULT '',
    [MenuID] INTEGER DEFAULT 0,
    [HrTitle] TEXT COLLATE NOCASE DEFAULT '',
    [HrNumber] TEXT COLLATE NOCASE DEFAULT '',
    [HrWork] TEXT COLLATE NOCASE DEFAULT '',
    [HrAddress] TEXT COLLATE NOCASE DEFAULT '',
    [HrStartDate] TEXT COLLATE NOCASE DEFAULT '',
    [HrEndDate] TEXT COLLATE NOCASE DEFAULT '',
    [HrDes] TEXT COLLATE NOCASE DEFAULT '',
    [HrAsk] TEXT COLLATE NOCASE DEFAULT '',
    [HrName] TEXT COLLATE NOCASE DEFAULT '',
    [HrEmail] TEXT COLLATE NOCASE DEFAULT '',
    [HrTel] TEXT COLLATE NOCASE DEFAULT '',
    [HrHot] TEXT COLLATE NOCASE DEFAULT '',
    [HrOpen] BIT DEFAULT 1
);

-- 应聘简历, HrID → ModuleHr (DAL/ModuleHrBio.cs)
CREATE TABLE [ModuleHrBio] (
    [BioID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [HrID] INTEGER DEFAULT 0,
    [BioName] TEXT COLLATE NOCASE DEFAULT '',
    [BioSex] TEXT COLLATE NOCASE DEFAULT '',
    [BioBirthday] TEXT COLLATE NOCASE DEFAULT '',
    [BioEducation] TEXT COLLATE NOCASE DEFAULT '',
    [BioProfessional] TEXT COLLATE NOCASE DEFAULT '',
    [BioWorkYear] TEXT COLLATE NOCASE DEFAULT '',
    [BioWorkRemark] TEXT COLLATE NOCASE DEFAULT '',
    [BioTel] TEXT COLLATE NOCASE DEFAULT '',
    [BioEmail] TEXT COLLATE NOCASE DEFAULT '',
    [BioDate] TEXT COLLATE NOCASE DEFAULT '',
    [BioOpen] BIT DEFAULT 1,
    [BioHot] TEXT COLLATE NOCASE DEFAULT '',
    [BioSort] INTEGER DEFAULT 0
);

-- 仅 Sys.InitData 清空
CREATE TABLE [ModuleLeave] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT
);

-- 在线留言 (DAL/ModuleMessage.cs; MsgHot: Common.SqlWhereMessage)
CREATE TABLE [ModuleMessage] (
    [MsgID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [MenuID] INTEGER DEFAULT 0,
    [UserID] INTEGER DEFAULT 0,
    [MsgTopID] INTEGER DEFAULT 0,
    [MsgProduct] TEXT COLLATE NOCASE DEFAULT '',
    [MsgTitle] TEXT COLLATE NOCASE DEFAULT '',
    [MsgContent] TEXT COLLATE NOCASE DEFAULT '',
    [MsgDate] TEXT COLLATE NOCASE DEFAULT '',
    [MsgAnswer] TEXT COLLATE NOCASE DEFAULT '',
    [MsgAnswerDate] TEXT COLLATE NOCASE DEFAULT '',
    [MsgUserName] TEXT COLLATE NOCASE DEFAULT '',
    [MsgCompany] TEXT COLLATE NOCASE DEFAULT '',
    [MsgTel] TEXT COLLATE NOCASE DEFAULT '',
    [MsgEmail] TEXT COLLATE NOCASE DEFAULT '',
    [MsgMode] TEXT COLLATE NOCASE DEFAULT '',
    [MsgHot] TEXT COLLATE NOCASE DEFAULT '',
    [MsgOpen] BIT DEFAULT 1
);

-- 仅 Sys.InitData 清空
CREATE TABLE [ModuleReview] (
    [ReviewID] INTEGER PRIMARY KEY AUTOINCREMENT
);

-- 地址薄 (DAL/ShopAddress.cs)
CREATE TABLE [ShopAddress] (
    [AID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserID] INTEGER DEFAULT 0,
    [IsDef] BIT DEFAULT 0,
    [BillingName] TEXT COLLATE NOCASE DEFAULT '',
    [BillingCountry] TEXT COLLATE NOCASE DEFAULT '',
    [BillingProvince] TEXT COLLATE NOCASE DEFAULT '',
    [BillingCity] TEXT COLLATE NOCASE DEFAULT '',
    [BillingAddress] TEXT COLLATE NOCASE DEFAULT '',
    [BillingZip] TEXT COLLATE NOCASE DEFAULT '',
    [BillingTel] TEXT COLLATE NOCASE DEFAULT '',
    [BillingMobile] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingName] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingCountry] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingProvince] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingCity] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingAddress] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingZip] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingTel] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingMobile] TEXT COLLATE NOCASE DEFAULT ''
);

-- 购物车, ID → ModuleProduct.ID (DAL/ShopCart.cs)
CREATE TABLE [ShopCart] (
    [CartID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [GuidIP] TEXT COLLATE NOCASE DEFAULT '',
    [Guid] TEXT COLLATE NOCASE DEFAULT '',
    [UserID] INTEGER DEFAULT 0,
    [ID] INTEGER DEFAULT 0,
    [CartNumber] INTEGER DEFAULT 0,
    [CartColor] TEXT COLLATE NOCASE DEFAULT '',
    [CartSize] TEXT COLLATE NOCASE DEFAULT '',
    [CartTime] TEXT COLLATE NOCASE DEFAULT '',
    [CartAttr] TEXT COLLATE NOCASE DEFAULT ''
);

-- 国家 (DAL/ShopCountry.cs)
CREATE TABLE [ShopCountry] (
    [CountryID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CountryName] TEXT COLLATE NOCASE DEFAULT '',
    [CountryLogogram] TEXT COLLATE NOCASE DEFAULT '',
    [CountryFreight] MONEY DEFAULT 0,
    [CountryOpen] BIT DEFAULT 1,
    [CountrySort] INTEGER DEFAULT 0
);

-- 货币 (DAL/ShopCurrency.cs)
CREATE TABLE [ShopCurrency] (
    [CurrencyID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CurrencyName] TEXT COLLATE NOCASE DEFAULT '',
    [CurrencyExchangeRate] MONEY DEFAULT 0,
    [CurrencySymbol] TEXT COLLATE NOCASE DEFAULT '',
    [CurrencyImage] TEXT COLLATE NOCASE DEFAULT '',
    [CurrencyType] TEXT COLLATE NOCASE DEFAULT '',
    [CurrencyOpen] BIT DEFAULT 1,
    [CurrencySort] INTEGER DEFAULT 0
);

-- 订单 (DAL/ShopIndent.cs)
CREATE TABLE [ShopIndent] (
    [IndentID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UserID] INTEGER DEFAULT 0,
    [UserEmail] TEXT COLLATE NOCASE DEFAULT '',
    [IndentItem] TEXT COLLATE NOCASE DEFAULT '',
    [IndentState] INTEGER DEFAULT 0,
    [IndentTime] TEXT COLLATE NOCASE DEFAULT '',
    [IndentPaymentTime] TEXT COLLATE NOCASE DEFAULT '',
    [IndentReceivingTime] TEXT COLLATE NOCASE DEFAULT '',
    [IndentIP] TEXT COLLATE NOCASE DEFAULT '',
    [IndentRemark] TEXT COLLATE NOCASE DEFAULT '',
    [IndentBackRemark] TEXT COLLATE NOCASE DEFAULT '',
    [Amount] MONEY DEFAULT 0,
    [AmountFormerly] MONEY DEFAULT 0,
    [AmountProduct] MONEY DEFAULT 0,
    [AmountNumber] INTEGER DEFAULT 0,
    [CargoReceipt] TEXT COLLATE NOCASE DEFAULT '',
    [ProductName] TEXT COLLATE NOCASE DEFAULT '',
    [ProductDesc] TEXT COLLATE NOCASE DEFAULT '',
    [CouponNumber] TEXT COLLATE NOCASE DEFAULT '',
    [CostWeb] MONEY DEFAULT 0,
    [CostCountry] MONEY DEFAULT 0,
    [CostLogistics] MONEY DEFAULT 0,
    [DiscountWeb] MONEY DEFAULT 0,
    [DiscountPayment] MONEY DEFAULT 0,
    [CurrencyID] INTEGER DEFAULT 0,
    [CurrencySymbol] TEXT COLLATE NOCASE DEFAULT '',
    [CurrencyExchangeRate] MONEY DEFAULT 0,
    [LogisticsID] INTEGER DEFAULT 0,
    [LogisticsName] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentID] INTEGER DEFAULT 0,
    [PaymentName] TEXT COLLATE NOCASE DEFAULT '',
    [BillingName] TEXT COLLATE NOCASE DEFAULT '',
    [BillingCountry] TEXT COLLATE NOCASE DEFAULT '',
    [BillingProvince] TEXT COLLATE NOCASE DEFAULT '',
    [BillingCity] TEXT COLLATE NOCASE DEFAULT '',
    [BillingAddress] TEXT COLLATE NOCASE DEFAULT '',
    [BillingZip] TEXT COLLATE NOCASE DEFAULT '',
    [BillingTel] TEXT COLLATE NOCASE DEFAULT '',
    [BillingMobile] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingName] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingCountry] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingProvince] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingCity] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingAddress] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingZip] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingTel] TEXT COLLATE NOCASE DEFAULT '',
    [ShippingMobile] TEXT COLLATE NOCASE DEFAULT ''
);

-- 订单商品, IndentID → ShopIndent, ID → ModuleProduct.ID (DAL/ShopIndentProduct.cs)
CREATE TABLE [ShopIndentProduct] (
    [CartID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [IndentID] INTEGER DEFAULT 0,
    [ID] INTEGER DEFAULT 0,
    [Title] TEXT COLLATE NOCASE DEFAULT '',
    [Item] TEXT COLLATE NOCASE DEFAULT '',
    [Image] TEXT COLLATE NOCASE DEFAULT '',
    [Price] MONEY DEFAULT 0,
    [CartNumber] INTEGER DEFAULT 0,
    [CartColor] TEXT COLLATE NOCASE DEFAULT '',
    [CartSize] TEXT COLLATE NOCASE DEFAULT '',
    [CartAttr] TEXT COLLATE NOCASE DEFAULT '',
    [CartTime] TEXT COLLATE NOCASE DEFAULT ''
);

-- 物流 (DAL/ShopLogistics.cs)
CREATE TABLE [ShopLogistics] (
    [LogisticsID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [LogisticsName] TEXT COLLATE NOCASE DEFAULT '',
    [LogisticsInterface] TEXT COLLATE NOCASE DEFAULT '',
    [LogisticsCost] MONEY DEFAULT 0,
    [LogisticsRemark] TEXT COLLATE NOCASE DEFAULT '',
    [LogisticsImage] TEXT COLLATE NOCASE DEFAULT '',
    [LogisticsOpen] BIT DEFAULT 1,
    [LogisticsSort] INTEGER DEFAULT 0
);

-- 支付方式 (DAL/ShopPayment.cs)
CREATE TABLE [ShopPayment] (
    [PaymentID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [PaymentName] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentInterface] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentAccount] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentUserName] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentPassword] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentRemark] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentImage] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentDiscount] MONEY DEFAULT 0,
    [PaymentContent] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentCurrency] TEXT COLLATE NOCASE DEFAULT '',
    [PaymentOpen] BIT DEFAULT 1,
    [PaymentSort] INTEGER DEFAULT 0
);

-- 广告图片 (DAL/SysAdv.cs)
CREATE TABLE [SysAdv] (
    [AdvID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [AdvAboutID] INTEGER DEFAULT 0,
    [AdvLanguage] TEXT COLLATE NOCASE DEFAULT '',
    [AdvName] TEXT COLLATE NOCASE DEFAULT '',
    [AdvHref] TEXT COLLATE NOCASE DEFAULT '',
    [AdvTarget] TEXT COLLATE NOCASE DEFAULT '',
    [AdvImage] TEXT COLLATE NOCASE DEFAULT '',
    [AdvDate] TEXT COLLATE NOCASE DEFAULT '',
    [AdvMonth] INTEGER DEFAULT 0,
    [AdvRemark] TEXT COLLATE NOCASE DEFAULT '',
    [AdvOpen] BIT DEFAULT 1,
    [AdvSort] INTEGER DEFAULT 0
);

-- 产品尺码/颜色, CategoryType size|color (DAL/SysCategory.cs)
CREATE TABLE [SysCategory] (
    [CategoryID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [CategoryName] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryValue] TEXT COLLATE NOCASE DEFAULT '',
    [CategoryType] TEXT COLLATE NOCASE DEFAULT '',
    [CategorySort] INTEGER DEFAULT 0,
    [CategoryOpen] BIT DEFAULT 1
);

-- 采集 (DAL/SysGather.cs)
CREATE TABLE [SysGather] (
    [GatherID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [MenuID] INTEGER DEFAULT 0,
    [GatherName] TEXT COLLATE NOCASE DEFAULT '',
    [GatherHost] TEXT COLLATE NOCASE DEFAULT '',
    [GatherUrl] TEXT COLLATE NOCASE DEFAULT '',
    [GatherHtmlStart] TEXT COLLATE NOCASE DEFAULT '',
    [GatherHtmlEnd] TEXT COLLATE NOCASE DEFAULT '',
    [GatherHtmlRegex] TEXT COLLATE NOCASE DEFAULT '',
    [GatherConfig] TEXT COLLATE NOCASE DEFAULT '',
    [GatherSort] INTEGER DEFAULT 0,
    [GatherOpen] BIT DEFAULT 1
);

-- 采集字段, GatherID → SysGather (DAL/ToolsGatherInfo.cs)
CREATE TABLE [SysGatherInfo] (
    [GatherInfoID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [GatherID] INTEGER DEFAULT 0,
    [GatherInfoColumn] TEXT COLLATE NOCASE DEFAULT '',
    [GatherInfoName] TEXT COLLATE NOCASE DEFAULT '',
    [GatherInfoHtmlRegex] TEXT COLLATE NOCASE DEFAULT '',
    [GatherInfoValue] TEXT COLLATE NOCASE DEFAULT '',
    [GatherInfoConfig] TEXT COLLATE NOCASE DEFAULT '',
    [GatherInfoSort] INTEGER DEFAULT 0,
    [GatherInfoOpen] BIT DEFAULT 1
);

-- 链接, LinkType 1-11 (MyControls.AdminLinkType) (DAL/SysLink.cs)
CREATE TABLE [SysLink] (
    [LinkID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [LinkAboutID] INTEGER DEFAULT 0,
    [LinkLanguage] TEXT COLLATE NOCASE DEFAULT '',
    [LinkTopID] INTEGER DEFAULT 0,
    [LinkText] TEXT COLLATE NOCASE DEFAULT '',
    [LinkShort] TEXT COLLATE NOCASE DEFAULT '',
    [LinkType] INTEGER DEFAULT 0,
    [LinkHref] TEXT COLLATE NOCASE DEFAULT '',
    [LinkTarget] TEXT COLLATE NOCASE DEFAULT '',
    [LinkImage] TEXT COLLATE NOCASE DEFAULT '',
    [LinkRemark] TEXT COLLATE NOCASE DEFAULT '',
    [LinkOpen] BIT DEFAULT 1,
    [LinkSort] INTEGER DEFAULT 0
);

-- 在线投票, VoteTopID 0 = 主题 (DAL/SysVote.cs)
CREATE TABLE [SysVote] (
    [VoteID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [VoteAboutID] INTEGER DEFAULT 0,
    [VoteLanguage] TEXT COLLATE NOCASE DEFAULT '',
    [VoteTopID] INTEGER DEFAULT 0,
    [VoteName] TEXT COLLATE NOCASE DEFAULT '',
    [VoteTotal] INTEGER DEFAULT 0,
    [VoteSelected] BIT DEFAULT 0,
    [VoteSort] INTEGER DEFAULT 0,
    [VoteOpen] BIT DEFAULT 1
);

-- 初始数据 (默认语言 cn: App_Data/ConfigSetting.config LanguageDef)
-- 管理员 admin / admin888, UserPwd = ConfigBase.CDKey("admin888")
INSERT INTO [AdminUser] ([UserAccount],[UserPwd],[UserName],[UserItem],[UserPurview],[UserTime],[UserVip],[UserOpen]) VALUES ('admin','7b9bad314e4d9270','管理员','','','2024-01-01 00:00:00',1,1);

-- 栏目: MenuID 1 产品(product) 2 新闻(news) 3 文章(article) 4 下载(file) 5 留言(message) 6 招聘(hr)
INSERT INTO [ModuleMenu] ([MenuID],[MenuName],[MenuHtml],[MenuModuleName],[MenuModuleShow],[MenuModuleShowCategory],[MenuIsRss],[MenuMetaTitle],[MenuSort],[MenuOpen]) VALUES (1,'产品展示','product','产品展示','CategoryID,BrandID,CategoryIDS,Title,Short,TColor,Tag,Item,Price,PriceOld,Author,Source,Weight,Volume,Stock,Units,Size,Color,ColorImages,PriceArea,Date,DateUpdate,Total,Hot,Zip,FileIDS,NewsIDS,ProductIDS,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5','CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryHot,CategoryImage,CategoryImageAdv,CategoryZip,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryRemark,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription',1,'产品展示',1,1);
INSERT INTO [ModuleMenu] ([MenuID],[MenuName],[MenuHtml],[MenuModuleName],[MenuModuleShow],[MenuModuleShowCategory],[MenuIsRss],[MenuMetaTitle],[MenuSort],[MenuOpen]) VALUES (2,'新闻中心','news','新闻图片','CategoryID,CategoryIDS,Title,Short,TColor,Tag,Author,Source,Image,Images,Date,DateUpdate,Total,Hot,Zip,FileIDS,NewsIDS,ProductIDS,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5','CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryHot,CategoryImage,CategoryImageAdv,CategoryZip,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryRemark,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription',1,'新闻中心',2,1);
INSERT INTO [ModuleMenu] ([MenuID],[MenuName],[MenuHtml],[MenuModuleName],[MenuModuleShow],[MenuModuleShowCategory],[MenuIsRss],[MenuMetaTitle],[MenuSort],[MenuOpen]) VALUES (3,'关于我们','article','单篇文章','CategoryID,Title,Short,Hot,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription','CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryHot,CategoryImage,CategoryImageAdv,CategoryZip,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryRemark,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription',0,'关于我们',3,1);
INSERT INTO [ModuleMenu] ([MenuID],[MenuName],[MenuHtml],[MenuModuleName],[MenuModuleShow],[MenuModuleShowCategory],[MenuIsRss],[MenuMetaTitle],[MenuSort],[MenuOpen]) VALUES (4,'文件下载','file','文件下载','CategoryID,CategoryIDS,Title,Short,TColor,Tag,Author,Source,Name,Size,Url,Preview,Image,Images,Date,DateUpdate,Total,TotalDownload,Hot,FileIDS,NewsIDS,ProductIDS,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5','CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryHot,CategoryImage,CategoryImageAdv,CategoryZip,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryRemark,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription',1,'文件下载',4,1);
INSERT INTO [ModuleMenu] ([MenuID],[MenuName],[MenuHtml],[MenuModuleName],[MenuModuleShow],[MenuModuleShowCategory],[MenuIsRss],[MenuMetaTitle],[MenuSort],[MenuOpen]) VALUES (5,'在线留言','message','在线留言','MsgProduct,MsgTitle,MsgContent,MsgDate,MsgAnswer,MsgAnswerDate,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode','CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryHot,CategoryImage,CategoryImageAdv,CategoryZip,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryRemark,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription',0,'在线留言',5,1);
INSERT INTO [ModuleMenu] ([MenuID],[MenuName],[MenuHtml],[MenuModuleName],[MenuModuleShow],[MenuModuleShowCategory],[MenuIsRss],[MenuMetaTitle],[MenuSort],[MenuOpen]) VALUES (6,'人才招聘','hr','人才招聘','HrTitle,HrWork,HrAddress,HrNumber,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrTel,HrEmail','HrTitle,BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioWorkRemark,BioTel,BioEmail,BioDate',0,'人才招聘',6,1);

-- 类别: 每个栏目一个, CategoryID = MenuID
INSERT INTO [ModuleCategory] ([CategoryID],[CategoryAboutID],[CategoryLanguage],[MenuID],[CategoryTopID],[CategoryName],[CategorySort],[CategoryOpen]) VALUES (1,0,'cn',1,0,'产品分类',1,1);
INSERT INTO [ModuleCategory] ([CategoryID],[CategoryAboutID],[CategoryLanguage],[MenuID],[CategoryTopID],[CategoryName],[CategorySort],[CategoryOpen]) VALUES (2,0,'cn',2,0,'公司新闻',2,1);
INSERT INTO [ModuleCategory] ([CategoryID],[CategoryAboutID],[CategoryLanguage],[MenuID],[CategoryTopID],[CategoryName],[CategorySort],[CategoryOpen]) VALUES (3,0,'cn',3,0,'公司简介',3,1);
INSERT INTO [ModuleCategory] ([CategoryID],[CategoryAboutID],[CategoryLanguage],[MenuID],[CategoryTopID],[CategoryName],[CategorySort],[CategoryOpen]) VALUES (4,0,'cn',4,0,'资料下载',4,1);
INSERT INTO [ModuleCategory] ([CategoryID],[CategoryAboutID],[CategoryLanguage],[MenuID],[CategoryTopID],[CategoryName],[CategorySort],[CategoryOpen]) VALUES (5,0,'cn',5,0,'客户留言',5,1);
INSERT INTO [ModuleCategory] ([CategoryID],[CategoryAboutID],[CategoryLanguage],[MenuID],[CategoryTopID],[CategoryName],[CategorySort],[CategoryOpen]) VALUES (6,0,'cn',6,0,'招聘职位',6,1);

-- 链接: LinkType 1 顶部导航链接, 2 底部站点链接, 4 文字友情链接; LinkHref 为系统页名称或 MenuHtml|MenuID
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'网站首页',1,'网站首页','_self',1,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'产品展示',1,'product|1','_self',2,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'新闻中心',1,'news|2','_self',3,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'关于我们',1,'article|3','_self',4,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'文件下载',1,'file|4','_self',5,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'在线留言',1,'message|5','_self',6,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'人才招聘',1,'hr|6','_self',7,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'网站首页',2,'网站首页','_self',1,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'站点地图',2,'站点地图','_self',2,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'会员中心',2,'会员中心','_self',3,1);
INSERT INTO [SysLink] ([LinkAboutID],[LinkLanguage],[LinkTopID],[LinkText],[LinkType],[LinkHref],[LinkTarget],[LinkSort],[LinkOpen]) VALUES (0,'cn',0,'Mono',4,'https://www.mono-project.com/','_blank',1,1);
