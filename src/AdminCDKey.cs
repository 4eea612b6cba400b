/*
 * Serves the key-gated setup screen, and this code writes output only when ConfigBase.CDKeyTech()
 * returns true. A request without a "type" query value gets the full shell page, whose startup
 * script calls the client Install function. The form's buttons then send type values that route
 * either to the form builder here or to the save and reset handlers inherited from AdminTrojan.
 * The HTML string that the chosen handler returns is written as the response.
 */
using System;
using System.Text;
using peldarel.start.DAL;

namespace peldarel.start
{
    //后台安装初始化
    public class AdminCDKey : AdminTrojan
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //非回发
            if (!this.IsPostBack)
            {
                //若数据库密匙已通过，则不能再看到密匙文档
                if (ConfigBase.CDKeyTech())
                {
                    string where = string.Empty;
                    string type = UtilsRequest.QueryString("type");
                    // An unrecognised type leaves where empty, and an empty string is written.
                    if (type != string.Empty)
                    {
                        // The values sys, grant, adminuser and xml match the Submit(...) calls,
                        // and init and initdata match the SubmitConfirm(...) calls, in the markup
                        // that Install builds.
                        switch (type)
                        {
                            case "install":
                                where = this.Install();
                                break;
                            case "grant":
                                where = this.Grant();
                                break;
                            case "sys":
                                where = this.SubmitSys();
                                break;
                            case "adminuser":
                                where = this.SubmitAdminUser();
                                break;
                            case "init":
                                where = this.SubmitInit("init");
                                break;
                            case "initdata":
                                where = this.SubmitInit("initdata");
                                break;
                            case "xml":
                                where = this.SubmitXml();
                                break;
                        }
                    }
                    else
                    {
                        where = this.PageHtml("cdkey");
                    }

                    UtilsRequest.Write(where);
                }
            }
        }

        //初始化系统
        string Install()
        {
            // Fields are prefilled from the stored base config, the setting entity and the current
            // admin user, so the form shows saved values, including the saved Host.
            ModelConfigBase eCfg = ConfigBase.Entity;
            ModelConfigSetting eSetting = Config.EntityConfigSetting();
            ModelAdminUser eUser = AdminUser.Entity();
            StringBuilder sb = new StringBuilder();
            // The whole form sits in one installcontent div and one table, split into three
            // thead/tbody pairs.
            sb.Append("<div id=\"installcontent\">\r\n");

            sb.Append("<table class=\"tableinstall\" >\r\n");

            //网站设置
            sb.AppendFormat("<thead><tr><td colspan='2' >{0}</td></tr></thead>", @"网站设置");
            sb.Append("<tbody>\r\n");
            // The host row carries two buttons: one sends the form as "sys", the other requests
            // "grant".
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}{2}{3}</td></tr>\r\n", "网站域名：", MyControls.Text("Host", eCfg.Host, "w300", 100, ""), "<input type=\"button\" class=\"installbtn\" value=\"保存网站设置\" onclick=\"Submit('sys')\" />", "<input type=\"button\" class=\"installbtn\" value=\"授权密钥\" onclick=\"Submit('grant')\" />");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "网站模板：", MyControls.SelectTemplates("TemplatesItem", eCfg.TemplatesItem, true));

            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "多语言模板：", MyControls.RadioOpen("IsTemplatesItem", eCfg.IsTemplatesItem));
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "Url访问路径：", MyControls.SelectUrlType("UrlType", eCfg.UrlType));
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "手机站点：", MyControls.RadioOpen("IsMobile", eCfg.IsMobile));
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "手机域名：", MyControls.Text("MobileHost", eCfg.MobileHost, "w300", 100, ""));
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "手机模板：", MyControls.SelectTemplates("TemplatesMobileItem", eCfg.TemplatesMobileItem, false));

            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "多语言模板：", MyControls.RadioOpen("IsTemplatesMobileItem", eCfg.IsTemplatesMobileItem));

            // This row edits LanguageDef, limited to 20 characters, and the next row edits the
            // Languages list, limited to 100.
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "默认语言：", MyControls.Text("LanguageDef", eSetting.LanguageDef, "w100", 20, ""));
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "默认语言：", MyControls.Text("Languages", eSetting.Languages, "w400", 100, ""));
            sb.Append("</tbody>\r\n");

            //初始管理员
            sb.AppendFormat("<thead><tr><td colspan='2' >{0}</td></tr></thead>", @"初始管理员");
            sb.Append("<tbody>\r\n");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}{2}</td></tr>\r\n", "登录账户：", MyControls.Text("UserAccount", eUser.UserAccount, "w150", 20, ""), "<input type=\"button\" class=\"installbtn\" value=\"更改管理员账户\" onclick=\"Submit('adminuser')\" />");
            // The password box is always rendered empty, and the hint beside it says that a blank
            // password leaves the password unchanged.
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}<span>{2}</span></td></tr>\r\n", "登录密码：", MyControls.Text("UserPwd", "", "w150", 20, ""), "密码放空则不修改密码");
            sb.Append("</tbody>\r\n");

            //其他设置
            sb.AppendFormat("<thead><tr><td colspan='2' >{0}</td></tr></thead>", @"其他设置");
            sb.Append("<tbody>\r\n");
            // Both destructive buttons go through SubmitConfirm with a warning text, while the
            // save buttons use plain Submit.
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}<br /><span>{2}</span></td></tr>\r\n", "数据文件初始化：", "<input type=\"button\" class=\"installbtn\" value=\"一键删除内容数据，新站上线点此\" onclick=\"SubmitConfirm('initdata','确定删除内容数据吗？此操作不可恢复')\" />", "保留模块中心及相关数据（链接导航、广告图片等），删除上传图片，生成文件等，此操作不可恢复。");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}<br /><span>{2}</span></td></tr>\r\n", "", "<input type=\"button\" class=\"installbtn\" value=\"初始化系统，重新建站点此\" onclick=\"SubmitConfirm('init','确定初始化系统吗？此操作不可恢复')\" />", "还原系统到最原始状态，包括清空数据库，删除上传图片，生成文件等，此操作不可恢复，慎用。");
            // The back-office feature list arrives as ready-made markup from ConfigSiteMaps.Edit
            // and is saved later through the "xml" case.
            sb.AppendFormat("<tr><td class=\"tdleft\">{0}</td><td>{1}</td></tr>", "后台功能开放", ConfigSiteMaps.Edit());
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\"></td><td>{0}</td></tr>\r\n", "<input type=\"button\" class=\"installbtn\" value=\"保存设置\" onclick=\"Submit('xml')\" />");
            sb.Append("</tbody>\r\n");

            sb.Append("</table>\r\n");
            sb.Append("</div>\r\n");
            return sb.ToString();
        }

        //授权
        string Grant()
        {
            // Turns the boolean from SaveConfigBase(2) into the matching success or failure
            // message.
            return MyControls.SubmitMessage(Config.SaveConfigBase(2), @"授权成功!", @"授权失败!!");
        }
    }
}
