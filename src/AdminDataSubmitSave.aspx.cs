/*
 * Saves the admin add/edit forms. Only a first-load POST is accepted, and the "type" query value
 * picks which entity or config section to save. For entities, GetEntityForm fills a model from the
 * listed form field names. IsTopID and IsItem can then veto the save and leave a reason in msgtxt.
 * IsTag and IsContent rewrite the posted text into the model before the data layer saves it. The
 * resulting bool and msgtxt go through SubmitMessage and are written once. Any exception is
 * reported as a failure carrying its message.
 */
using System;
using System.Web.UI;

namespace peldarel.start
{
    /// <summary>
    /// 系统添加修改页
    /// </summary>
    public class AdminDataSubmitSave : AdminIsLogin
    {
        /// <summary>
        /// Final response text, built from submit and msgtxt once the chosen branch has run.
        /// </summary>
        protected string msg = string.Empty;
        /// <summary>
        /// Stays false unless a branch assigns it, so unknown types, "importexcel" and vetoed saves
        /// all report failure.
        /// </summary>
        protected bool submit = false;
        /// <summary>
        /// Set only by IsTopID or IsItem when they refuse a save, and passed as both message
        /// arguments to SubmitMessage.
        /// </summary>
        protected string msgtxt = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    // A GET to this page saves nothing and gets the "非法提交!!" failure message.
                    if (UtilsRequest.IsPost())
                    {
                        switch (UtilsRequest.QueryString("type"))
                        {
                            case "menu":
                                // Each field list ends with the record's key. GetEntityForm binds
                                // only the names listed, so a form field left out of the list is
                                // not saved.
                                ModelModuleMenu menu = UtilsData.GetEntityForm<ModelModuleMenu>("MenuName,MenuShort,MenuImage,MenuImageAdv,MenuRemark,MenuHtml,MenuIsRss,MenuModuleName,MenuModuleShow,MenuModuleShowText,MenuModuleShowCategory,MenuModuleShowCategoryText,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,MenuID");
                                // Refuses to save a menu whose posted MenuTopID equals its own
                                // MenuID.
                                if (IsTopID("Menu", menu.MenuID)) submit = DAL.ModuleMenu.Save(menu);
                                break;
                            case "category":
                                ModelModuleCategory category = UtilsData.GetEntityForm<ModelModuleCategory>("MenuID,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryZip,CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryImage,CategoryImageAdv,CategoryRemark,CategoryContent,CategoryHot,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription,CategorySort,CategoryID");
                                if (IsTopID("Category", category.CategoryID))
                                {
                                    // The "Category" prefix makes IsContent read CategoryContent,
                                    // CategoryRemark and CategoryImage, in line with the bound
                                    // field names.
                                    this.IsContent<ModelModuleCategory>(category, "Category");
                                    submit = DAL.ModuleCategory.Save(category);
                                }
                                break;
                            case "article":
                                ModelModuleArticle article = UtilsData.GetEntityForm<ModelModuleArticle>("MenuID,CategoryID,UserID,Title,Short,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Hot,ID");
                                // An empty prefix makes IsContent work on the plain Content,
                                // Remark and Image fields.
                                this.IsContent<ModelModuleArticle>(article, "");
                                submit = DAL.ModuleArticle.Save(article);
                                break;
                            case "news":
                                ModelModuleNews news = UtilsData.GetEntityForm<ModelModuleNews>("MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Date,DateUpdate,Total,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot,ID");
                                // Tags are normalised before content processing, and both write
                                // back into the model before Save.
                                this.IsTag<ModelModuleNews>(news, "Tag");
                                this.IsContent<ModelModuleNews>(news, "");
                                submit = DAL.ModuleNews.Save(news);
                                break;
                            case "file":
                                ModelModuleFile file = UtilsData.GetEntityForm<ModelModuleFile>("MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Name,Size,Url,Preview,Total,TotalDownload,Date,DateUpdate,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot,ID");
                                this.IsTag<ModelModuleFile>(file, "Tag");
                                this.IsContent<ModelModuleFile>(file, "");
                                submit = DAL.ModuleFile.Save(file);
                                break;
                            case "product":
                                ModelModuleProduct product = UtilsData.GetEntityForm<ModelModuleProduct>("MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,BrandID,CategoryIDS,Title,Short,TColor,Tag,Item,Author,Source,Price,PriceOld,Weight,Volume,Stock,Units,Size,Date,DateUpdate,Total,Hot,Open,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Color,ColorImages,ColorImagesIndex,PriceArea,Attr1,Attr2,Attr3,Attr4,Attr5,ID");
                                // The duplicate item-number check runs first, so a rejected
                                // product is never normalised or saved.
                                if (IsItem(product))
                                {
                                    this.IsTag<ModelModuleProduct>(product, "Tag");
                                    this.IsContent<ModelModuleProduct>(product, "");
                                    submit = DAL.ModuleProduct.Save(product);
                                }
                                break;
                            case "brand":
                                ModelModuleBrand brand = UtilsData.GetEntityForm<ModelModuleBrand>("MenuID,BrandTopID,BrandName,BrandImage,BrandImageAdv,BrandRemark,BrandContent,BrandSort,BrandOpen,BrandID");
                                if (IsTopID("Brand", brand.BrandID))
                                {
                                    this.IsContent<ModelModuleBrand>(brand, "Brand");
                                    submit = DAL.ModuleBrand.Save(brand);
                                }
                                break;
                            case "message":
                                ModelModuleMessage message = UtilsData.GetEntityForm<ModelModuleMessage>("MenuID,UserID,MsgTopID,MsgProduct,MsgTitle,MsgContent,MsgDate,MsgAnswer,MsgAnswerDate,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode,MsgOpen,MsgID");
                                submit = DAL.ModuleMessage.Save(message);
                                break;
                            case "hr":
                                ModelModuleHr hr = UtilsData.GetEntityForm<ModelModuleHr>("MenuID,HrTitle,HrNumber,HrWork,HrAddress,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrEmail,HrTel,HrHot,HrOpen,HrID");
                                submit = DAL.ModuleHr.Save(hr);
                                break;
                            case "hrbio":
                                ModelModuleHrBio hrbio = UtilsData.GetEntityForm<ModelModuleHrBio>("HrID,BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioWorkRemark,BioTel,BioEmail,BioDate,BioOpen,BioHot,BioID");
                                submit = DAL.ModuleHrBio.Save(hrbio);
                                break;
                            case "gather":
                                ModelToolsGather gather = UtilsData.GetEntityForm<ModelToolsGather>("MenuID,GatherName,GatherHost,GatherUrl,GatherHtmlStart,GatherHtmlEnd,GatherHtmlRegex,GatherConfig,GatherID");
                                submit = DAL.SysGather.Save(gather);
                                break;
                            case "gatherinfo":
                                ModelToolsGatherInfo gatherinfo = UtilsData.GetEntityForm<ModelToolsGatherInfo>("GatherID,GatherInfoColumn,GatherInfoName,GatherInfoHtmlRegex,GatherInfoValue,GatherInfoConfig,GatherInfoID");
                                submit = DAL.ToolsGatherInfo.Save(gatherinfo);
                                break;
                            case "syslink":
                                ModelSysLink link = UtilsData.GetEntityForm<ModelSysLink>("LinkTopID,LinkText,LinkShort,LinkType,LinkHref,LinkTarget,LinkImage,LinkRemark,LinkOpen,LinkID");
                                if (IsTopID("Link", link.LinkID)) submit = DAL.SysLink.Save(link);
                                break;
                            case "sysvote":
                                ModelSysVote vote = UtilsData.GetEntityForm<ModelSysVote>("VoteTopID,VoteName,VoteTotal,VoteSelected,VoteSort,VoteOpen,VoteID");
                                // The prefix here is lower-case, so the parent id is read from the
                                // form field "voteTopID".
                                if (IsTopID("vote", vote.VoteID)) submit = DAL.SysVote.Save(vote);
                                break;
                            case "sysadv":
                                ModelSysAdv adv = UtilsData.GetEntityForm<ModelSysAdv>("AdvName,AdvHref,AdvTarget,AdvImage,AdvDate,AdvMonth,AdvRemark,AdvOpen,AdvID");
                                submit = DAL.SysAdv.Save(adv);
                                break;
                            case "syscategory":
                                submit = DAL.SysCategory.Save(UtilsData.GetEntityForm<ModelSysCategory>("CategoryName,CategoryValue,CategoryType,CategorySort,CategoryOpen,CategoryID"));
                                break;
                            case "adminuser":
                                ModelAdminUser ausermodel = UtilsData.GetEntityForm<ModelAdminUser>("UserTime,UserVip,UserPwd,UserAccount,UserName,UserItem,UserPurview,UserID");
                                // Only new users (UserID 0) have the posted password passed
                                // through CDKey, the same transform used at login. On edit the
                                // posted value is saved as given.
                                if (ausermodel.UserID == 0) ausermodel.UserPwd = ConfigBase.CDKey(ausermodel.UserPwd); //新增时密码与登录一样加密
                                submit = DAL.AdminUser.Save(ausermodel);
                                break;
                            case "adminuserpwd":
                                // Changes the logged-in admin's own password, so the data call can
                                // check the old password before storing the new one.
                                submit = DAL.AdminUser.UpdatePwd(UserLogin.AdminID, UtilsRequest.FormString("OldPwd"), UtilsRequest.FormString("NewPwd"));
                                break;
                            case "shopcountry":
                                submit = DAL.ShopCountry.Save(UtilsData.GetEntityForm<ModelShopCountry>("CountryName,CountryLogogram,CountryFreight,CountryOpen,CountrySort,CountryID"));
                                break;
                            case "shopcurrency":
                                submit = DAL.ShopCurrency.Save(UtilsData.GetEntityForm<ModelShopCurrency>("CurrencyName,CurrencyExchangeRate,CurrencySymbol,CurrencyImage,CurrencyType,CurrencyOpen,CurrencyID"));
                                break;
                            case "shoplogistics":
                                submit = DAL.ShopLogistics.Save(UtilsData.GetEntityForm<ModelShopLogistics>("LogisticsName,LogisticsInterface,LogisticsCost,LogisticsRemark,LogisticsImage,LogisticsOpen,LogisticsID"));
                                break;
                            case "shoppayment":
                                submit = DAL.ShopPayment.Save(UtilsData.GetEntityForm<ModelShopPayment>("PaymentName,PaymentInterface,PaymentAccount,PaymentUserName,PaymentPassword,PaymentRemark,PaymentImage,PaymentDiscount,PaymentContent,PaymentCurrency,PaymentOpen,PaymentID"));
                                break;
                            case "shopindent":
                                // Orders use Update rather than Save, so this form edits existing
                                // orders and does not create them.
                                submit = DAL.ShopIndent.Update(UtilsData.GetEntityForm<ModelShopIndent>("IndentState,IndentBackRemark,Amount,CargoReceipt,ProductName,ProductDesc,CouponNumber,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile,IndentID"));
                                break;
                            case "shopcost":
                                submit = ConfigShopCost.SaveConfigShopCost();
                                break;
                            case "member":
                                ModelMember member = UtilsData.GetEntityForm<ModelMember>("UserAccount,UserEmail,UserMobile,UserPwd,UserName,UserQQ,UserMSN,UserTime,UserIP,UserOpen,UserTotal,UserID");
                                if (member.UserID == 0) member.UserPwd = ConfigBase.CDKey(member.UserPwd); //新增时密码与登录一样加密
                                submit = DAL.Member.Save(member);
                                break;
                            case "memberaddress":
                                submit = DAL.ShopAddress.Update(UtilsData.GetEntityForm<ModelShopAddress>("IsDef,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile,AID"));
                                break;
                            case "configsystem":
                                submit = Config.SaveConfigSystem(1);
                                break;
                            case "configseo":
                                submit = Config.SaveConfigSystem(2);
                                // robots.txt is rewritten from the "Robots" field whatever the
                                // config save returned, and submit reflects only the config save.
                                UtilsFile.HtmlCodeWrite(UtilsRequest.MapPath("~/robots.txt"), UtilsRequest.FormString("Robots"));
                                break;
                            case "configmobile":
                                // The system-level mobile settings are saved only after the
                                // base-level save succeeds. Otherwise the whole request reports
                                // failure.
                                if (Config.SaveConfigBase(5))
                                {
                                    submit = Config.SaveConfigSystem(3); // 手机版
                                }
                                else
                                {
                                    submit = false;
                                }
                                break;
                            case "configip":
                                submit = Config.SaveConfigBase(1);
                                break;
                            case "configfile":
                                submit = Config.SaveConfigFile();
                                break;
                            case "configpager":
                                submit = Config.SaveConfigPager();
                                break;
                            case "configservice":
                                submit = Config.SaveConfigService();
                                break;
                            case "configemailsmtp":
                                submit = ConfigEmailSmtp.SaveConfigEmailSmtp();
                                break;
                            case "templates":
                                submit = MyTemplates.Update();
                                break;
                            case "language":
                                submit = Config.SaveConfigSetting(1);
                                break;
                            // Accepted as a type but does nothing, so it always reports failure.
                            case "importexcel":
                                break;
                            default:
                                break;
                        }
                        // msgtxt is empty unless a validation helper refused the save, in which
                        // case it carries the refusal reason.
                        msg = MyControls.SubmitMessage(submit, msgtxt, msgtxt);
                    }
                    else
                    {
                        msg = MyControls.SubmitMessage(false, "", "非法提交!!");
                    }
                }
                catch (Exception x)
                {
                    // Errors from binding or saving become a failure message carrying the
                    // exception text, rather than an error page.
                    msg = MyControls.SubmitMessage(false, "", x.Message);
                }
                // Written once, whether the save worked, was refused, was not a POST, or threw.
                UtilsRequest.Write(msg);
            }
        }

        //
        // === 类型不可选择自己
        //
        private bool IsTopID(string tablePrefix, int id)
        {
            // Reads the parent field named prefix + "TopID". For example, editing category 7 with
            // CategoryTopID 7 returns false, sets msgtxt and skips the save. A parent of 0 (none)
            // always passes.
            int topId = UtilsRequest.FormInt(tablePrefix + "TopID");
            if (topId != 0 && topId == id)
            {
                msgtxt = "不能选择当前对象为所属对象!!";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 不允许重复产品编号
        /// </summary>
        /// <returns></returns>
        private bool IsItem(ModelModuleProduct product)
        {
            // ExistsItem receives the whole product, so the check can take the product's own ID
            // into account when editing.
            if (DAL.ModuleProduct.ExistsItem(product))
            {
                msgtxt = "产品编号已存在，请勿重复";
                return false;
            }
            return true;
        }

        //
        // === Tag
        //
        private void IsTag<T>(T model, string tag)
        {
            // The form field and the model property share the name given in tag.
            string val = UtilsRequest.FormString(tag);
            if (val != string.Empty)
            {
                // Full-width Chinese commas and semicolons become ASCII ones, so "a，b" is stored
                // as "a,b" and tags split the same way whichever input method was used.
                val = val.Replace("，", ",");
                val = val.Replace("；", ";");
            }
            // Runs even when the value is empty, so a blank tag field clears the property.
            UtilsData.SetEntity<T>(model, tag, val);
        }

        //
        // === Content
        //
        private void IsContent<T>(T model, string tablePrefix)
        {
            // Field names are built from the prefix, so "Brand" gives BrandContent, BrandRemark
            // and BrandImage. The editor option flags are read from form fields named after the
            // content field plus a suffix, for example "ContentEditorStyle".
            string content = tablePrefix + "Content";
            string remark = tablePrefix + "Remark";
            string image = tablePrefix + "Image";
            // When the content field is empty, nothing runs and the model keeps whatever
            // GetEntityForm bound.
            string val = UtilsRequest.FormString(content);
            if (val != string.Empty)
            {
                // Links written with the upload domain become site-relative: a quoted src of the
                // upload domain followed by "/a.jpg" becomes "/upfiles/a.jpg". The optional steps
                // below then run in order, and image download runs before the remark and
                // title-image steps, so those see the downloaded local paths.
                val = val.Replace("\"" + ConfigBase.UpfilesDomain() + "/", "\"/upfiles/");
                //删除Style
                if (UtilsRequest.FormBoolean(content + "EditorStyle")) val = UtilsRegex.EditorDeleteTagStyle(val);
                //删除A连接
                if (UtilsRequest.FormBoolean(content + "EditorA")) val = UtilsRegex.EditorDeleteTagA(val, ConfigBase.Domain);
                //下载图片
                if (UtilsRequest.FormBoolean(content + "EditorImageDown")) val = UtilsRegex.EditorDownImage(val, ConfigBase.Domain, EditorUploader.ImageSavePath + "/" + EditorUploader.ImageDirRole() + "/", true);
                //简单摘要
                if (UtilsRequest.FormBoolean(content + "EditorRemark") && UtilsRequest.FormString(remark) == string.Empty) UtilsData.SetEntity<T>(model, remark, UtilsString.SubString(UtilsRegex.EditorDeleteTag(val), 200, string.Empty));
                //编辑器中提取主题图片
                if (UtilsRequest.FormBoolean(content + "EditorImage") && UtilsRequest.FormBoolean(content + "EditorImageDown") && UtilsRequest.FormString(image) == string.Empty)
                {
                    // Reached only when extraction and download are both requested and no image
                    // was posted. The first editor image found is lower-cased before it is stored.
                    string img = UtilsRegex.EditorImage(val).ToLower();
                    if (img != string.Empty)
                    {
                        // Strips the "/ImageSavePath/" part, so the stored image path is relative
                        // to the image save directory.
                        if (img.IndexOf("/" + EditorUploader.ImageSavePath + "/") > -1) img = img.Replace("/" + EditorUploader.ImageSavePath + "/", "");
                        UtilsData.SetEntity<T>(model, image, img);
                    }
                }
                //保存值
                UtilsData.SetEntity<T>(model, content, val);
            }
        }
    }
}
