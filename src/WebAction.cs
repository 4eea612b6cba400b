/*
 * Handles the site's form posts. The rewrite rules send /action_<type> pages here, and Page_Load
 * picks a case from the type query value. Each case reads form values, calls the data layer and
 * sets msg. After the switch, the response is cleared and msg becomes the whole body, usually a
 * single-quoted object with result, href and msg fields. A few cases redirect or send a file
 * instead, and a type with no case gives an empty body.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    using System.Collections.Generic;
    #endregion

    public class WebAction : WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // type comes from the query string produced by the action rewrite rule; each case
                // then reads its own form fields.
                string request_type = UtilsRequest.QueryString("type");
                string msg = string.Empty;
                switch (request_type)
                {
                    case "search":
                    case "mobilesearch":
                        string key = UtilsRequest.FormString("SearchKey");
                        // An untouched search box posts its placeholder text, which is treated as
                        // no keyword, so the search runs with an empty key.
                        if (key == "请输入搜索关键词") key = string.Empty;//搜索框的默认信息
                        ModelModuleMenu menu = DAL.ModuleMenu.Entity(UtilsRequest.FormInt("menuid"));
                        // The menu must exist (MenuID above zero) and its <MenuHtml>search.html
                        // template must exist in the current language's template folder. Otherwise
                        // nothing is redirected and the error text is returned. Results always
                        // start at page 1.
                        if (menu.MenuID > 0 && UtilsFile.ExistsFile(MyTemplates.TemplatesPathLanguage(true) + menu.MenuHtml + "search.html"))
                        {
                            // search and mobilesearch differ only in which URL builder forms the
                            // target. Response.Redirect ends the response, so the writes after the
                            // switch are not reached.
                            if (request_type == "search")
                                Response.Redirect(TagUrl.UrlSearch(menu.MenuHtml, menu.MenuID, UtilsRequest.FormInt("SearchCategoryID"), key, 1));
                            else
                                Response.Redirect(TagUrl.UrlMobileSearch(menu.MenuHtml, menu.MenuID, UtilsRequest.FormInt("SearchCategoryID"), key, 1));
                        }
                        else
                        {
                            msg = "错误的路径,请检查是否指定menuid或模板文件是否存在";
                        }
                        break;
                    case "shopcart":
                        //获取系统配置里面是否新加购物车需要登录
                        bool user_login = ConfigShopCost.Entity.IsLogin ? UserLogin.IsLoginMember() : true;
                        if (user_login)
                        {
                            // The cart row ties the item to the member id, the client IP and a
                            // Guid from DAL.ShopCart.Guid(). Quantity and options come straight
                            // from the form.
                            ModelShopCart model = new ModelShopCart();
                            model.UserID = UserLogin.UserID;
                            model.GuidIP = UtilsRequest.IP();
                            model.Guid = DAL.ShopCart.Guid();
                            model.ID = UtilsRequest.FormInt("ID");//产品参数表的ID,非产品主表的ID
                            model.CartNumber = UtilsRequest.FormInt("CartNumber");
                            model.CartSize = UtilsRequest.FormString("CartSize");
                            model.CartColor = UtilsRequest.FormString("CartColor");
                            model.CartAttr = UtilsRequest.FormString("CartAttr");
                            model.CartTime = System.DateTime.Now.ToString();
                            if (DAL.ShopCart.Add(model)) msg = "{result:'success',href:'" + TagUrl.UrlPage("shopcart") + "',msg:'',ajaxmsg:'已成功添加购物车'}";
                            else msg = "{result:'error',href:'',msg:'添加购物车失败'}";
                        }
                        else
                        {
                            // The href is the login page URL built with the posted ReturnUrl.
                            msg = "{result:'error',href:'" + TagUrl.UrlLogin(UtilsRequest.FormString("ReturnUrl")) + "',msg:'请先登录再购物!'}";
                        }
                        break;
                    case "shopindent":

                        // An empty cart stops the order with error 0 before any record is written.
                        IList<ModelShopCart> list = DAL.ShopCart.List();//获取购物车信息
                        if (list.Count > 0)
                        {
                            ModelShopPayment payment = DAL.ShopPayment.Entity(UtilsRequest.FormInt("PaymentID"));
                            ModelShopLogistics logistics = DAL.ShopLogistics.Entity(UtilsRequest.FormInt("LogisticsID"));
                            ModelShopCurrency currency = DAL.ShopCurrency.Entity(ConfigShopCost.Entity.CurrencyID);
                            // GetEntityForm fills only the listed address, contact and remark
                            // fields. Amounts are not taken from the form; the code below sets
                            // them.
                            ModelShopIndent model = UtilsData.GetEntityForm<ModelShopIndent>("IndentRemark,CouponNumber,UserEmail,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile");//传入表单中的字段
                            // The order number is a date-time string, and each new order starts in
                            // state 1.
                            model.IndentItem = UtilsString.DateYearMonthDayHourMinuteSecond();
                            model.IndentState = 1;
                            model.IndentIP = UtilsRequest.IP();
                            model.IndentTime = System.DateTime.Now.ToString();
                            // Payment, logistics and currency names and rates are copied onto the
                            // order record rather than referenced by id alone.
                            model.PaymentID = payment.PaymentID;
                            model.PaymentName = payment.PaymentName;
                            model.LogisticsID = logistics.LogisticsID;
                            model.LogisticsName = logistics.LogisticsName;
                            model.CurrencyID = currency.CurrencyID;
                            model.CurrencySymbol = currency.CurrencySymbol;
                            model.CurrencyExchangeRate = currency.CurrencyExchangeRate;
                            model.UserID = UserLogin.UserID;
                            // Product total and item count come from the cart rows. Site cost and
                            // discount are worked out from those two values.
                            model.AmountProduct = DAL.ShopCart.Amount(list);
                            model.AmountNumber = DAL.ShopCart.Number(list);
                            model.CostWeb = MyShopping.CalculateCost(model.AmountProduct, model.AmountNumber);
                            model.DiscountWeb = MyShopping.CalculateDiscount(model.AmountProduct, model.AmountNumber);
                            model.CostCountry = 0.00m;
                            model.CostLogistics = logistics.LogisticsCost;
                            model.DiscountPayment = payment.PaymentDiscount;
                            // ProductName summarises only the first cart row. For example, item
                            // Shirt, colour Red and size L give Shirt Red L followed by the fixed
                            // note.
                            model.ProductName = list[0].Item + " " + list[0].CartColor + " " + list[0].CartSize + " ...(请登录后查询详细)";
                            model.ProductDesc = string.Empty;
                            // CalculateIndent receives the whole model after every cost and
                            // discount field is set, and Amount starts equal to this original
                            // total.
                            model.AmountFormerly = MyShopping.CalculateIndent(model);
                            model.Amount = model.AmountFormerly;
                            // Add returns the new order id; zero or less counts as failure and
                            // gives error 1.
                            int IndentID = DAL.ShopIndent.Add(model);
                            if (IndentID > 0)
                            {
                                // The cart is read again and its rows are saved as the order's
                                // products. Only on success is the cart emptied and the payment
                                // page for the new id returned. Otherwise error 2 is reported and
                                // the cart stays.
                                if (DAL.ShopIndentProduct.Add(DAL.ShopCart.List(), IndentID))
                                {
                                    DAL.ShopCart.Delete();
                                    msg = "{result:'success',href:'" + TagUrl.UrlPayment(IndentID) + "',msg:''}";
                                }
                                else
                                {
                                    msg = "{result:'error',href:'',msg:'下单失败,error 2'}";
                                }
                            }
                            else
                            {
                                msg = "{result:'error',href:'',msg:'下单失败,error 1'}";
                            }
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'下单失败,error 0'}";
                        }
                        break;
                    case "onlinemsg":
                    case "onlineorder":
                        // Both message types share this handler. The listed fields come from the
                        // form, the content is HTML-encoded and the message is saved with MsgOpen
                        // false. msg stays empty whatever Save returns.
                        ModelModuleMessage onlineorderAdd=UtilsData.GetEntityForm<ModelModuleMessage>("MenuID,MsgProduct,MsgTitle,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode");
                        onlineorderAdd.MsgContent = UtilsRequest.HtmlEncode(UtilsRequest.FormString("MsgContent"));
                        onlineorderAdd.MsgDate = System.DateTime.Now.ToString();
                        onlineorderAdd.MsgOpen = false;
                        DAL.ModuleMessage.Save(onlineorderAdd);
                        break;
                    case "hrbio":
                        // A job application follows the same pattern: listed fields from the form,
                        // the work remark HTML-encoded, saved with BioOpen false and an empty
                        // reply.
                        ModelModuleHrBio hrbioAdd = UtilsData.GetEntityForm<ModelModuleHrBio>("HrID,BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioTel,BioEmail");
                        hrbioAdd.BioWorkRemark = UtilsRequest.HtmlEncode(UtilsRequest.FormString("BioWorkRemark"));
                        hrbioAdd.BioDate = System.DateTime.Now.ToString();
                        hrbioAdd.BioOpen = false;
                        DAL.ModuleHrBio.Save(hrbioAdd);
                        break;
                    case "vote":
                        int votetopid = UtilsRequest.FormInt("VoteTopID");
                        // The guard cookie is keyed by the vote topic, not the option; for
                        // example, VoteTopID 7 gives cookie Vote7. The cookie is set only when the
                        // count update succeeds, and success returns an empty body.
                        if (UtilsCookie.Exists("Vote" + votetopid.ToString()))
                        {
                            msg = "对不起,您已经投过票了,请勿重复投票";
                        }
                        else
                        {
                            if (DAL.SysVote.UpdateTotal(UtilsRequest.FormInt("VoteID")))
                                UtilsCookie.Add("Vote" + votetopid.ToString(), votetopid.ToString(), 0);
                        }
                        break;
                    case "file":
                        // The file id is read from the query string, not the form. A missing
                        // record leaves msg empty.
                        ModelModuleFile modelFile = DAL.ModuleFile.Entity(UtilsRequest.QueryInt("id"));
                        if (modelFile.ID > 0)
                        {
                            //内容是不是链接字段
                            if (modelFile.Url != string.Empty)
                            {
                                // The download count is raised before either the redirect or the
                                // file download.
                                DAL.ModuleFile.UpdateTotal(modelFile.ID);
                                //判断用户是下载文件还是跳转到连接地址
                                if (UtilsRequest.IsHttp(modelFile.Url))
                                {
                                    Response.Redirect(modelFile.Url);
                                }
                                else
                                {
                                    //用户是下载文件
                                    UtilsFile.FileDown(ConfigBase.UpfilesDir() + modelFile.Url, modelFile.Name);
                                }
                            }
                            else
                            {
                                msg = "找不到文件下载路径";
                            }
                        }
                        break;
                    case "register":
                        ModelMember modelMember = new ModelMember();
                        modelMember.UserID = 0;
                        modelMember.UserAccount = UtilsRequest.FormString("RegUserAccount");
                        modelMember.UserEmail = UtilsRequest.FormString("RegUserEmail");
                        modelMember.UserMobile = UtilsRequest.FormString("RegUserMobile");
                        // Only the CDKey-transformed password is stored, while the login right
                        // after saving receives the plain posted password.
                        modelMember.UserPwd = ConfigBase.CDKey(UtilsRequest.FormString("RegUserPwd"));
                        modelMember.UserName = UtilsRequest.FormString("RegUserName");
                        modelMember.UserQQ = UtilsRequest.FormString("RegUserQQ");
                        modelMember.UserMSN = UtilsRequest.FormString("RegUserMSN");
                        modelMember.UserTime = System.DateTime.Now.ToString();
                        modelMember.UserIP = UtilsRequest.IP();
                        modelMember.UserOpen = true;
                        // On success the new member is logged in at once and sent to the member
                        // centre.
                        if (DAL.Member.Save(modelMember))
                        {
                            UserLogin.MemberLogin(modelMember.UserAccount,UtilsRequest.FormString("RegUserPwd"));
                            msg = "{result:'success',href:'" + TagUrl.UrlMember("") + "',msg:'注册成功!'}";
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'注册失败'}";
                        }
                        break;
                    case "login":
                        bool isLogin=UserLogin.MemberLogin(UtilsRequest.FormString("UserAccount"), UtilsRequest.FormString("Userpwd"));
                        if (isLogin)
                        {
                            // A posted ReturnUrl is prefixed with ConfigBase.Domain, so
                            // /member/index.html becomes Domain followed by /member/index.html.
                            // With no ReturnUrl, the member centre is used.
                            string url = UtilsRequest.FormString("ReturnUrl");
                            if (url != string.Empty)
                            {
                                url = ConfigBase.Domain + url;
                            }
                            else
                            {
                                url = TagUrl.UrlMember("");
                            }
                            msg = "{result:'success',href:'" + url + "',msg:''}";
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'登录失败，请校验账户密码'}";
                        }
                        break;
                    case "backpwd":
                        // Email, account and new password go to UpdatePwd. Success links to the
                        // login page; failure asks the user to check account and email.
                        if (DAL.Member.UpdatePwd(UtilsRequest.FormString("UserEmail"), UtilsRequest.FormString("UserAccount"), UtilsRequest.FormString("UserPwd")))
                        {
                            msg = "{result:'success',href:'" + TagUrl.UrlPage("login") + "',msg:'密码重置成功，请牢记新密码!'}";
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'找回密码失败，请核对账户与邮箱'}";
                        }
                        break;
                    // Nothing happens here and the body stays empty; WebMember performs the logout
                    // when s is logout.
                    case "logout":
                        break;
                    case "memberupdateedit":
                        // Loads the logged-in member's record. A UserID of 0 means no login or no
                        // record, so the post is rejected. Only the five contact fields are
                        // replaced; the rest of the loaded record is saved as it was.
                        ModelMember modelMemberUpdate = DAL.Member.Entity(UserLogin.UserID);
                        if (modelMemberUpdate.UserID > 0)
                        {
                            modelMemberUpdate.UserEmail = UtilsRequest.FormString("UserEmail");
                            modelMemberUpdate.UserMobile = UtilsRequest.FormString("UserMobile");
                            modelMemberUpdate.UserName = UtilsRequest.FormString("UserName");
                            modelMemberUpdate.UserQQ = UtilsRequest.FormString("UserQQ");
                            modelMemberUpdate.UserMSN = UtilsRequest.FormString("UserMSN");
                            if (DAL.Member.Save(modelMemberUpdate))
                            {
                                msg = "{result:'success',href:'',msg:'修改成功!'}";
                            }
                            else
                            {
                                msg = "{result:'error',href:'',msg:'修改失败'}";
                            }
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'无效提交'}";
                        }
                        break;
                    case "memberupdatepwd":
                        // Requires a logged-in member. UpdatePwd also receives the old password,
                        // and a false result is reported as a wrong old password.
                        if (UserLogin.UserID > 0)
                        {
                            string oldpwd = UtilsRequest.FormString("OldPwd");
                            string newpwd = UtilsRequest.FormString("NewPwd");
                            if (DAL.Member.UpdatePwd(UserLogin.UserID, oldpwd, newpwd))
                            {
                                msg = "{result:'success',href:'',msg:'修改成功,请牢记新密码!'}";
                            }
                            else
                            {
                                msg = "{result:'error',href:'',msg:'修改失败,请核对旧密码是否正确!'}";
                            }
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'无效提交'}";
                        }
                        break;
                    case "memberupdateaddress":
                        ModelShopAddress addressModel=UtilsData.GetEntityForm<ModelShopAddress>("AID,IsDef,BillingName,BillingCountry,BillingProvince,BillingCity,BillingAddress,BillingZip,BillingTel,BillingMobile,ShippingName,ShippingCountry,ShippingProvince,ShippingCity,ShippingAddress,ShippingZip,ShippingTel,ShippingMobile");
                        // UserID is not among the form fields; it is always set from the current
                        // login.
                        addressModel.UserID = UserLogin.UserID;
                        // For a default address, UpdateIsDef runs before Save, so its change is
                        // made before this address is written.
                        if (addressModel.IsDef) DAL.ShopAddress.UpdateIsDef();
                        if (DAL.ShopAddress.Save(addressModel))
                        {
                            // AID 0 gives the added message and any other AID the modified one.
                            // The href goes to the member address page.
                            msg = "{result:'success',href:'" + TagUrl.UrlMember("shopaddress") + "',msg:'" + (addressModel.AID == 0 ? "添加成功!" : "修改成功!") + "'}";
                        }
                        else
                        {
                            msg = "{result:'error',href:'',msg:'修改失败'}";
                        }
                        break;
                }
                // Clear drops any buffered output so the body is exactly msg, possibly empty, and
                // End stops the page so nothing else is rendered.
                Response.Clear();
                Response.Write(msg);
                Response.End();
            }
        }
    }
}
