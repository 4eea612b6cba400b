/*
 * Drives the first-run install screens. A plain request gets the shell page, whose script starts
 * the flow by calling the client Permit function. Later requests carry a "type" value that selects
 * one HTML fragment or save action. The buttons wire the sequence as permission check, licence
 * text, settings form, individual saves and finally locking. Once the setting IsInstall is true,
 * any typed request gets an information page instead, unless a logged-in VIP admin makes it.
 */
using System;
using System.Text;
using peldarel.start.DAL;

namespace peldarel.start
{
    //后台安装初始化
    public class AdminInstall : AdminTrojan
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //非回发
            if (!this.IsPostBack)
            {
                // Runs on every non-postback request, including the plain shell request, before
                // the type is examined.
                CDKeyInstall();

                string where = string.Empty;
                string type = UtilsRequest.QueryString("type");
                // Without a type the gate below is skipped, so the shell page is served even on an
                // installed site.
                if (type != string.Empty)
                {
                    //若数据库已安装，必须管理员登录后且VIP管理员才能可操作
                    if (!Config.EntityConfigSetting().IsInstall || Config.EntityConfigSetting().IsInstall && UserLogin.IsLoginAdmin() && UserLogin.AdminIsVip)
                    {
                        // Type values that match no case leave an empty string to be written.
                        switch (type)
                        {
                            // permit and agreement return the opening screens; the other cases
                            // come from buttons in Install's form or from the locking button in
                            // its footer.
                            case "permit":
                                where = this.Permit();
                                break;
                            case "agreement":
                                where = this.Agreement();
                                break;
                            case "install":
                                where = this.Install();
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
                            case "cdkey":
                                where = this.SubmitCDKey();
                                break;
                            case "xml":
                                where = this.SubmitXml();
                                break;
                            case "locking":
                                where = this.SubmitLocking();
                                break;
                        }
                    }
                    else
                    {
                        where = this.Information();
                    }
                }
                else
                {
                    where = this.PageHtml("install");
                }
                // Writes either the full shell page or the fragment or message produced for the
                // type.
                UtilsRequest.Write(where);
            }
        }

        //信息提示
        string Information()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"installcontent\">\r\n");
            //标题
            sb.AppendFormat("<h2>欢迎使用{0}</h2>\r\n", Copyright.AssemblyProduct());
            sb.AppendFormat("<p><strong>{0}， 保留所有权利。 </strong></p>\r\n", Copyright.AssemblyCopyright());

            sb.Append("<p><span>系统已安装使用中，勿重复安装初始化</span></p>\r\n");
            sb.Append("<p>如需重新安装初始化，请执行以下操作：</p>\r\n");
            sb.Append("<p>1、请修改网站目录 App_Data/ConfigSetting.config 文件的节点 IsInstall 值为 false</p>");
            sb.Append("<p>2、使用系统初始管理员账户登录后台，再访问本页面</p>");

            sb.Append("<p><span>更多支持：</span><br />");
            sb.AppendFormat("{0}网址：<a href=\"{1}\" target=\"_blank\">{1}</a><br />", Copyright.AssemblyCompany(), Copyright.AssemblyWeb());
            sb.AppendFormat("{0}网址：<a href=\"{1}\" target=\"_blank\">{1}</a><br />", "程序发布更新", Copyright.AssemblyWeb());
            sb.Append("</p>");

            sb.Append("<p><input type=\"button\" class=\"installbtn\" value=\"重新检测\" onclick=\"Permit()\" /></p>\r\n");
            sb.Append("</div>");
            return sb.ToString();
        }

        //检测文件权限
        #region string Permit()
        string Permit()
        {
            // Collects one HTML line per failing folder, so an empty value means all three passed.
            string folderlist = string.Empty;

            //检测文件夹权限
            string[] direlist = { "App_Data", "templates", "upfiles" };
            foreach (string dirName in direlist)
            {
                // Each name is mapped from the site root, so ~/upfiles/ becomes its physical
                // folder.
                string Judgepath = UtilsRequest.MapPath("~/" + dirName + "/");
                try
                {
                    // Writability is tested by actually creating, closing and deleting a.txt. A
                    // missing folder or denied access throws, and any exception adds the folder to
                    // the list.
                    System.IO.FileStream fs = new System.IO.FileStream(Judgepath + "\\a.txt", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                    fs.Close();
                    UtilsFile.DeleteFile(Judgepath + "\\a.txt");
                }
                catch
                {
                    folderlist += string.Format("<label>/{0}/</label> 文件夹不存在或没有写入权限.<br />", dirName);
                }
            }

            //如果没有错误项则返回空
            if (folderlist == string.Empty)
            {
                // An empty response means every folder is writable; only failures produce markup.
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"installcontent\">\r\n");
            //标题
            sb.AppendFormat("<h2>欢迎使用{0}</h2>\r\n", Copyright.AssemblyProduct());
            sb.AppendFormat("<p><strong>{0}， 保留所有权利。 </strong></p>\r\n", Copyright.AssemblyCopyright());
            sb.Append("<p><span>以下文件需要用户修改权限：</span></p>\r\n");
            sb.Append(folderlist);
            // The retry button on the failure list calls the client Check() function.
            sb.Append("<p><input id=\"BtnInstall\" type=\"button\" class=\"installbtn\" value=\"重新检测\" onclick=\"Check()\" /></p>\r\n");
            sb.Append("</div>");
            return sb.ToString();
        }
        #endregion

        //授权协议
        string Agreement()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"installcontent\">\r\n");
            //标题
            sb.AppendFormat("<h2>欢迎使用{0}</h2>\r\n", Copyright.AssemblyProduct());
            sb.AppendFormat("<p><strong>{0}， 保留所有权利。 </strong></p>\r\n", Copyright.AssemblyCopyright());

            sb.AppendFormat("<p><span>{0}代码使用协议</span></p>\r\n", Copyright.AssemblyCompany());

            // The list items are fixed text, and only the company and product names are inserted.
            sb.Append("<p><strong>协议许可的权利</strong><ul>");
            sb.Append("<li>1) 您可以在完全遵守本最终用户授权协议的基础上，将本软件应用于非商业用途，而不必支付费用。 </li>");
            sb.Append("<li>2) 您可以在协议规定的约束和限制范围内修改源代码(如果被提供的话)或界面风格以适应您的网站要求。 </li>");
            sb.Append("<li>3) 您拥有使用本程序构建的网站中全部数据资料及相关信息的所有权，并独立承担与文章内容的相关法律义务。 </li>");
            sb.Append("<li>4) 获得商业授权之后，您可以将本程序应用于商业用途，自购买时刻起，在技术支持期限内拥有通过指定的方式获得指定范围内的技术支持服务。商业授权用户享有反映和提出意见的权力，相关意见将被作为首要考虑，但没有一定被采纳的承诺或保证。</li>");
            sb.Append("</ul><strong>协议规定的约束和限制</strong><ul>");
            sb.Append("<li>1) 未获商业授权之前，不得将本程序用于商业用途（包括但不限于企业网站、经营性网站、以营利为目或实现盈利的网站）。 </li>");
            sb.Append("<li>2) 不得对本软件或与之关联的商业授权进行出租、出售、抵押或发放子许可证。 </li>");
            sb.AppendFormat("<li>3) 无论如何，即无论用途如何、是否经过修改或美化、修改程度如何，只要使用本程序的整体或任何部分，未经书面许可，{0}的版权信息不能清除或修改。</li>", Copyright.AssemblyCompany());
            sb.AppendFormat("<li>4) 禁止在本程序的整体或任何部分基础上以发展任何派生版本、修改版本或第三方版本用于重新分发。 与其它条款无抵触的前提下，允许以自用为目的的进行进行二次开发或整合，但同样受前文第3项约束和限制，即保留{0}的版权信息。</li>", Copyright.AssemblyCompany());
            sb.Append("<li>5) 如果您未能遵守本协议的条款，您的授权将被终止，所被许可的权利将被收回，并承担相应法律责任。</li>");
            sb.Append("</ul><strong>有限担保和免责声明</strong><ul>");
            sb.Append("<li>1) 用户出于自愿而使用本程序，您必须了解使用本程序的风险，在尚未购买产品技术服务之前，我们不承诺提供任何形式的技术支持、使用担保，也不承担任何因使用本程序而产生问题的相关责任。 </li>");
            sb.AppendFormat("<li>2) {0}不对使用本程序构建的网站中的文章或信息承担责任。 </li>", Copyright.AssemblyCompany());
            sb.Append("</ul>");
            sb.AppendFormat("<strong>本授权协议适用于 {0}，{1}拥有对本授权协议的最终解释权。 </strong>", Copyright.AssemblyProduct(), Copyright.AssemblyCompany());
            sb.Append("您一旦开始安装程序，即被视为完全理解并接受本协议的各项条款，在享有上述条款授予的权力的同时，受到相关的约束和限制。协议许可范围以外的行为，将直接违反本授权协议并构成侵权，我们有权随时终止授权，责令停止损害，并保留追究相关责任的权力。");

            sb.Append("</p><p><span>附：</span><br />");
            sb.AppendFormat("{0}网址：<a href=\"{1}\" target=\"_blank\">{1}</a><br />", Copyright.AssemblyCompany(), Copyright.AssemblyWeb());
            sb.AppendFormat("{0}网址：<a href=\"{1}\" target=\"_blank\">{1}</a><br />", "程序发布更新", Copyright.AssemblyWeb());
            sb.Append("</p>");

            sb.Append("</div>\r\n");
            //底部
            sb.Append("<div id=\"installbottom\">");
            sb.Append("<input id=\"BtnInstall\" type=\"button\" class=\"installbtn\" value=\"同意协议，开始安装\" onclick=\"Install()\" />");
            sb.Append("</div>");
            return sb.ToString();
        }

        //初始化系统
        string Install()
        {
            // The Host box is prefilled from the current request's host via UtilsRequest.Host(),
            // while template and URL type come from the saved base config.
            ModelConfigBase eCfg = ConfigBase.Entity;
            ModelAdminUser eUser = AdminUser.Entity();
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"installcontent\">\r\n");
            // The notice asks the user to lock or delete the page after setup and says that data
            // initialisation needs Access macros enabled.
            sb.Append("<div class='divmsg' >请注意阅读：为了网站安全性考虑，设置完成后，请单击 [设置完成，锁定本页面] 按钮或手动删除本页面。<br />数据文件初始化操作涉及重置编号，需要Access开启宏。Access文件-选项-信任中心-信任中心设置-宏设置-启用所有-重新启动Access</div>");

            sb.Append("<table class=\"tableinstall\" >\r\n");

            //网站设置
            sb.AppendFormat("<thead><tr><td colspan='2' >{0}</td></tr></thead>", @"网站设置");
            sb.Append("<tbody>\r\n");
            // This save button sends "sys", which the inherited SubmitSys handles by writing both
            // config stores.
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}{2}</td></tr>\r\n", "网站域名：", MyControls.Text("Host", UtilsRequest.Host(), "w300", 100, ""), "<input type=\"button\" class=\"installbtn\" value=\"保存网站设置\" onclick=\"Submit('sys')\" />");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "网站模板：", MyControls.SelectTemplates("TemplatesItem", eCfg.TemplatesItem, true));
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}</td></tr>\r\n", "Url访问路径：", MyControls.SelectUrlType("UrlType", eCfg.UrlType));
            sb.Append("</tbody>\r\n");

            //初始管理员
            sb.AppendFormat("<thead><tr><td colspan='2' >{0}</td></tr></thead>", @"初始管理员");
            sb.Append("<tbody>\r\n");
            // The account box shows the current admin account, and "adminuser" sends both boxes to
            // AdminUser.VipInit.
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}{2}</td></tr>\r\n", "登录账户：", MyControls.Text("UserAccount", eUser.UserAccount, "w150", 20, ""), "<input type=\"button\" class=\"installbtn\" value=\"更改管理员账户\" onclick=\"Submit('adminuser')\" />");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}<span>{2}</span></td></tr>\r\n", "登录密码：", MyControls.Text("UserPwd", "", "w150", 20, ""), "密码放空则不修改密码");
            sb.Append("</tbody>\r\n");

            //其他设置
            sb.AppendFormat("<thead><tr><td colspan='2' >{0}</td></tr></thead>", @"其他设置");
            sb.Append("<tbody>\r\n");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}<br /><span>{2}</span></td></tr>\r\n", "数据文件初始化：", "<input type=\"button\" class=\"installbtn\" value=\"一键删除内容数据，新站上线点此\" onclick=\"SubmitConfirm('initdata','确定删除内容数据吗？此操作不可恢复')\" />", "保留模块中心及相关数据（链接导航、广告图片等），删除上传图片，生成文件等，此操作不可恢复。");
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\">{0}</td><td>{1}<br /><span>{2}</span></td></tr>\r\n", "", "<input type=\"button\" class=\"installbtn\" value=\"初始化系统，重新建站点此\" onclick=\"SubmitConfirm('init','确定初始化系统吗？此操作不可恢复')\" />", "还原系统到最原始状态，包括清空数据库，删除上传图片，生成文件等，此操作不可恢复，慎用。");
            // The feature-opening editor comes from ConfigSiteMaps.Edit, and the "xml" button
            // saves it through ConfigSiteMaps.Save.
            sb.AppendFormat("<tr><td class=\"tdleft\">{0}</td><td>{1}</td></tr>", "后台功能开放", ConfigSiteMaps.Edit());
            sb.AppendFormat("<tr valign=\"top\"><td class=\"tdleft\"></td><td>{0}</td></tr>\r\n", "<input type=\"button\" class=\"installbtn\" value=\"保存设置\" onclick=\"Submit('xml')\" />");
            sb.Append("</tbody>\r\n");

            sb.Append("</table>\r\n");
            sb.Append("</div>\r\n");
            //底部
            sb.Append("<div id=\"installbottom\">");
            // The footer button sends "locking", which saves configuration through SubmitLocking.
            sb.Append("<input type=\"button\" class=\"installbtn\" value=\"设置完成，锁定本页面\" onclick=\"Submit('locking')\" />");
            sb.Append("</div>");
            return sb.ToString();
        }

        //保存授权密匙
        string SubmitCDKey()
        {
            // Only POST requests are handled; any other method gets the invalid-submission failure
            // message.
            if (UtilsRequest.IsPost())
            {
                // The key is saved first and then checked. A successful save still reports failure
                // if CDKeyValidate rejects the stored key, and a failed save reports failure
                // directly.
                if (Config.SaveConfigBase(8))
                {
                    return MyControls.SubmitMessage(ConfigBase.CDKeyValidate(), @"保存授权密匙成功!", @"保存授权密匙失败，非法密匙!!");
                }
                else
                {
                    return MyControls.SubmitMessage(false, @"保存授权密匙成功!", @"保存授权密匙失败!!");
                }
            }
            else
            {
                return MyControls.SubmitMessage(false, "", @"非法提交!!");
            }
        }

        //保存设置并锁定本页面
        string SubmitLocking()
        {
            if (UtilsRequest.IsPost())
            {
                // SubmitMessage gets default.aspx as an extra argument alongside the success and
                // failure texts.
                return MyControls.SubmitMessage(Config.SaveConfigBase(7), @"页面锁定成功!", @"页面锁定失败!!", "default.aspx");
            }
            else
            {
                return MyControls.SubmitMessage(false, "", @"非法提交!!");
            }
        }

        //授权密钥通过时保存配置
        void CDKeyInstall()
        {
            // Saves the setting only when CDKeyTech() is true; otherwise nothing happens.
            if (ConfigBase.CDKeyTech())
            {
                Config.SaveConfigSetting(3);
            }
        }
    }
}
