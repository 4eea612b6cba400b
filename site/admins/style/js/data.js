/*
 * data.js - admin data pages (datapage.aspx) and the admin shell (default.aspx). Needs jQuery.
 * Endpoints (all in admins/): datahtml.aspx = AdminDataHtml (fragments html/<path>/<type>.html, path "list" or "info"),
 * dataajax.aspx = AdminDataAjax, datasubmit.aspx = AdminDataSubmitSave.
 * The server answers actions with object literals in single quotes ({result:'success',href:'',msg:''}),
 * so the replies are evaluated, not parsed as JSON.
 */
var CmsData = {
    Url: { Page: "datapage.aspx", Html: "datahtml.aspx", Ajax: "dataajax.aspx", Submit: "datasubmit.aspx" },
    Type: "",        // datapage type
    MenuID: "0",
    CategoryID: "0",
    Key: "",
    Hot: "0",
    Page: 1,         // current list page
    PageSize: 20,
    PageSum: 0,      // record count of the list (0 = no paging)
    EditType: "",    // type of the fragment loaded into #myformadu
    IsList: false,

    //
    // === helpers
    //
    Query: function (name) {
        var m = new RegExp("[?&]" + name + "=([^&#]*)", "i").exec(window.location.search);
        return m ? decodeURIComponent(m[1].replace(/\+/g, " ")) : "";
    },
    Eval: function (text) {
        text = $.trim(text || "");
        if (text === "") return null;
        try { return eval("(" + text + ")"); }
        catch (e) { return { result: "error", href: "", msg: text }; }
    },
    Encode: function (text) {
        return $("<div />").text(text == null ? "" : String(text)).html();
    },
    Split: function (val) {
        var list = [], arr = (val || "").split(",");
        for (var i = 0; i < arr.length; i++) if ($.trim(arr[i]) !== "") list.push($.trim(arr[i]));
        return list;
    },
    // 消息: ok=true 成功, false 失败
    Msg: function (ok, text) {
        var box = $(ok ? "#MsgSuccess" : "#MsgError");
        $("#MsgState").hide();
        if (box.length === 0) { if (text) alert(text); return; }
        $(".message").stop(true, true).hide();
        box.text(text).show();
        setTimeout(function () { box.fadeOut(400); }, ok ? 2500 : 5000);
    },
    State: function (text) {
        if (text) $("#MsgState").text(text).show(); else $("#MsgState").hide();
    },
    // 操作结果 {result,msg}
    Result: function (text, success, error) {
        var r = CmsData.Eval(text);
        if (r && r.result === "success") { CmsData.Msg(true, r.msg || success || "操作成功!"); return true; }
        CmsData.Msg(false, (r && r.msg) || error || "操作失败!");
        return false;
    },
    Get: function (url, data, success, type) {
        return $.ajax({
            type: type || "GET", url: url, data: data, cache: false, dataType: "text", success: success,
            error: function (x) { CmsData.Msg(false, "请求出错: " + x.status + " " + url); }
        });
    },
    // 逐项执行 fn(item, index, next), 完成后 done()
    Queue: function (items, fn, done) {
        var i = 0;
        var next = function () {
            if (i >= items.length) { if (done) done(); return; }
            var k = i++;
            fn(items[k], k, next);
        };
        next();
    },

    //
    // === datapage
    //
    Init: function () {
        this.Type = this.Query("type");
        this.MenuID = this.Query("menuid") || "0";
        this.CategoryID = this.Query("categoryid") || "0";
        this.Key = this.Query("key");
        this.Hot = this.Query("hot") || "0";
        // 表单内的按钮只执行其 onclick
        $("#myformadu").submit(function () { return false; });
        if ($("#DataList").length > 0) {
            this.IsList = true;
            $("#SearchKey").keydown(function (e) { if (e.keyCode === 13) { CmsData.DataList(); return false; } });
            if (this.Query("selects") !== "") this.Selects.Tools();
            this.DataList(1);
        } else {
            this.DataEdit(this.Type, this.Query("id") || 0);
        }
    },
    // 列表查询参数(搜索框优先于页面地址)
    Search: function () {
        var p = { type: this.Type, menuid: this.MenuID, categoryid: this.CategoryID, hot: this.Hot, key: this.Key };
        if ($("#SearchKey").length) p.key = $("#SearchKey").val();
        if ($("#SearchCategoryID").length) p.categoryid = $("#SearchCategoryID").val();
        if ($("#SearchHot").length) p.hot = $("#SearchHot").val();
        if ($("#SearchMenuID").length) p.menuid = $("#SearchMenuID").val();
        return p;
    },
    // 数据列表: 先取总数, 再取当前页
    DataList: function (page) {
        var self = this;
        this.Page = page > 0 ? page : 1;
        var p = this.Search();
        this.State("加载中...");
        this.Get(this.Url.Ajax, $.extend({ stype: "sum" }, p), function (sum) {
            self.PageSum = parseInt($.trim(sum), 10) || 0;
            var pages = Math.max(1, Math.ceil(self.PageSum / self.PageSize));
            if (self.Page > pages) self.Page = pages;
            self.Get(self.Url.Html, $.extend({ path: "list", page: self.Page, pagesize: self.PageSize, pagesum: self.PageSum }, p), function (html) {
                self.State("");
                $("#DataList").html(html);
                self.Pager();
                if (self.Query("selects") !== "") self.Selects.Mark();
            });
        });
    },
    // 分页
    Pager: function () {
        var box = $("#DataPager");
        if (this.PageSum <= 0) { box.html(""); return; }
        var pages = Math.max(1, Math.ceil(this.PageSum / this.PageSize)), p = this.Page, html = [];
        var link = function (n, text) { return "<a href=\"javascript:CmsData.DataList(" + n + ");\">" + text + "</a>"; };
        html.push("<span class=\"info\">共 " + this.PageSum + " 条 第 " + p + "/" + pages + " 页</span>");
        if (p > 1) { html.push(link(1, "首页")); html.push(link(p - 1, "上一页")); }
        for (var i = Math.max(1, p - 4); i <= Math.min(pages, p + 4); i++)
            html.push(i === p ? "<span class=\"on\">" + i + "</span>" : link(i, i));
        if (p < pages) { html.push(link(p + 1, "下一页")); html.push(link(pages, "末页")); }
        box.html(html.join(""));
    },
    // 编辑/添加: type 为空时为当前类型, id=0 为添加
    DataEdit: function (type, id) {
        var self = this;
        type = type || this.Type;
        this.EditType = type;
        this.State("加载中...");
        this.Get(this.Url.Html, { path: "info", type: type, id: id, menuid: this.MenuID, categoryid: this.CategoryID }, function (html) {
            self.State("");
            if (self.IsList) $("#DataTools,#DataList,#DataPager").hide();
            var form = $("#myformadu").show();
            try { form.html(html); }
            catch (e) { self.Msg(false, "页面脚本出错: " + e.message); }
            window.scrollTo(0, 0);
        });
    },
    // 打开其他表单(采集测试/开始采集)
    DataInfo: function (type, id) {
        this.DataEdit(type, id);
    },
    // 返回列表
    DataBack: function () {
        if (!this.IsList) return;
        $("#myformadu").empty().hide();
        $("#DataTools,#DataList,#DataPager").show();
        this.EditType = "";
        this.DataList(this.Page);
    },
    // 编辑器内容
    Editor: function (key) {
        if (!window.UE || !UE.instants) return null;
        for (var k in UE.instants) if (UE.instants[k] && UE.instants[k].key === key) return UE.instants[k];
        return null;
    },
    // 保存表单 #myformadu
    DataSubmit: function (type) {
        var self = this;
        type = type || this.EditType || this.Type;
        $("#myformadu .myEditor").each(function () {
            var ed = self.Editor("myEditor" + this.id);
            this.value = ed ? ed.getContent() : $("#myEditorValue" + this.id).html();
        });
        this.State("正在保存...");
        this.Get(this.Url.Submit + "?type=" + encodeURIComponent(type) + "&menuid=" + encodeURIComponent(this.MenuID),
            $("#myformadu").serialize(), function (text) {
                if (self.Result(text, "保存成功!", "保存失败!")) self.DataBack();
            }, "POST");
    },
    DataCopy: function (id) {
        var self = this;
        this.Get(this.Url.Ajax, { stype: "copy", type: this.Type, ids: id, menuid: this.MenuID }, function (text) {
            if (self.Result(text, "复制成功!", "复制失败!")) self.DataList(self.Page);
        });
    },
    DataDelete: function (id) {
        var self = this;
        if (!confirm("确定删除这条数据吗?")) return;
        this.Get(this.Url.Ajax, { stype: "delete", type: this.Type, ids: id, menuid: this.MenuID }, function (text) {
            if (self.Result(text, "删除成功!", "删除失败!")) self.DataList(self.Page);
        });
    },
    // 批量操作: 选中的 CKRow (排序时同一行的 CKSort)
    DataTools: function () {
        var self = this, v = $("#SelectTools").val(), ids = [], sorts = [];
        if (!v) { this.Msg(false, "请选择批量操作!"); return; }
        $("input[name=CKRow]:checked").each(function () {
            ids.push(this.value);
            var s = $(this).closest("tr").find("input[name=CKSort]");
            sorts.push(s.length ? (parseInt(s.val(), 10) || 0) : 0);
        });
        if (ids.length === 0) { this.Msg(false, "请选择数据!"); return; }
        if (v === "delete" && !confirm("确定删除选中的 " + ids.length + " 条数据吗?")) return;
        var p = this.Search();
        this.Get(this.Url.Ajax, { stype: v, type: this.Type, ids: ids.join(","), sorts: sorts.join(","), hot: p.hot, menuid: p.menuid }, function (text) {
            if (self.Result(text)) self.DataList(self.Page);
        });
    },
    CheckboxRow: function (el) {
        $(el).closest("tr").toggleClass("selected", el.checked);
    },
    CheckboxAll: function (el) {
        $("input[name=CKRow]").each(function () { this.checked = el.checked; CmsData.CheckboxRow(this); });
    },

    //
    // === 关联数据选择 (NewsIDS, FileIDS, ProductIDS, CategoryIDS, Zip, CategoryZip)
    //
    Selects: {
        Open: function (id) {
            $("#SelectsLayer").remove();
            $("body").append("<div id=\"SelectsLayer\"><iframe src=\"" + CmsData.Url.Page + "?type=" + encodeURIComponent(id)
                + "&selects=" + encodeURIComponent(id) + "&menuid=" + encodeURIComponent(CmsData.MenuID) + "\" frameborder=\"0\"></iframe></div>");
        },
        Close: function () {
            $("#SelectsLayer").remove();
        },
        // 显示已选数据
        Success: function (id) {
            var box = $("#" + id + "Show");
            if (box.length === 0) return;
            var val = $("#" + id).val();
            if (CmsData.Split(val).length === 0) { box.html(""); return; }
            CmsData.Get(CmsData.Url.Ajax, { stype: "json", type: id, ids: val }, function (text) {
                var data = CmsData.Eval(text), html = [];
                if (data && data.json) $.each(data.json, function (i, r) {
                    var k = r.ID || r.CategoryID, t = r.Title || r.CategoryName;
                    html.push("<span>" + CmsData.Encode(t) + " <a href=\"javascript:CmsData.Selects.Remove('" + id + "','" + k + "');\">×</a></span>");
                });
                box.html(html.join(""));
            });
        },
        Remove: function (id, k) {
            var list = $.grep(CmsData.Split($("#" + id).val()), function (v) { return v !== String(k); });
            $("#" + id).val(list.join(","));
            this.Success(id);
        },
        // 选择页(框架内): 父页面的字段
        Field: function () {
            var id = CmsData.Query("selects");
            if (!id || !window.parent || window.parent === window) return null;
            var f = $(window.parent.document).find("#" + id);
            return f.length ? f : null;
        },
        Tools: function () {
            $("#DataTools").append("<input type=\"button\" class=\"btnselects\" value=\" 确 定 \" onclick=\"CmsData.Selects.Choose()\" />"
                + "<input type=\"button\" class=\"btnselects btnback\" value=\" 取 消 \" onclick=\"window.parent.CmsData.Selects.Close()\" />");
        },
        // 勾选已选的行
        Mark: function () {
            var f = this.Field();
            if (!f) return;
            var list = CmsData.Split(f.val());
            $("input[name=CKRow]").each(function () {
                this.checked = $.inArray(this.value, list) > -1;
                CmsData.CheckboxRow(this);
            });
        },
        // 本页的勾选结果写回父页面字段
        Choose: function () {
            var f = this.Field();
            if (!f) return;
            var page = [], checked = [];
            $("input[name=CKRow]").each(function () { page.push(this.value); if (this.checked) checked.push(this.value); });
            var list = $.grep(CmsData.Split(f.val()), function (v) { return $.inArray(v, page) === -1; });
            f.val(list.concat(checked).join(","));
            window.parent.CmsData.Selects.Success(CmsData.Query("selects"));
            window.parent.CmsData.Selects.Close();
        }
    },

    //
    // === 文本插入
    //
    Common: {
        InsertAt: function (id, text) {
            var el = document.getElementById(id);
            if (!el) return;
            if (typeof el.selectionStart === "number") {
                var s = el.selectionStart, e = el.selectionEnd;
                el.value = el.value.substring(0, s) + text + el.value.substring(e);
                el.selectionStart = el.selectionEnd = s + text.length;
            } else {
                el.value += text;
            }
            el.focus();
        }
    },

    //
    // === 图片上传框架 (plugs/swfupload/image.aspx, images.aspx) 调用
    //
    Upload: {
        Domain: function (id) {
            return $("#" + id + "Domain").val() || "../upfiles/";
        },
        Url: function (id, path) {
            return /^https?:\/\//i.test(path) ? path : this.Domain(id) + path.replace(/^\//, "");
        },
        // 单张: 上传成功后写入路径(相对 upfiles/)
        Set: function (id, path) {
            if (path === "") CmsData.Tools.ImagesDelete($("#" + id).val());
            $("#" + id).val(path);
            this.Show(id);
        },
        Show: function (id) {
            var val = $.trim($("#" + id).val() || "");
            $("#divimage" + id).html(val === "" ? "" : "<img src=\"" + CmsData.Encode(this.Url(id, val)) + "\" alt=\"\" /> "
                + "<a href=\"javascript:CmsData.Upload.Set('" + id + "','');\">删除</a>");
        },
        // 多张: 追加路径
        Add: function (id, paths) {
            var list = CmsData.Split($("#" + id).val()).concat(CmsData.Split(paths));
            $("#" + id).val(list.join(","));
            this.ShowImages(id);
        },
        ShowImages: function (id) {
            var list = CmsData.Split($("#" + id).val()), index = parseInt($("#" + id + "Index").val(), 10) || 1, html = [];
            for (var i = 0; i < list.length; i++) {
                html.push("<span><img src=\"" + CmsData.Encode(this.Url(id, list[i])) + "\" alt=\"\"" + (i + 1 === index ? " class=\"cover\"" : "") + " /><br />"
                    + (i + 1 === index ? "封面" : "<a href=\"javascript:CmsData.Upload.Cover('" + id + "'," + (i + 1) + ");\">设为封面</a>")
                    + " <a href=\"javascript:CmsData.Upload.RemoveAt('" + id + "'," + i + ");\">删除</a></span>");
            }
            $("#divimages" + id).html(html.join(""));
        },
        Cover: function (id, index) {
            $("#" + id + "Index").val(index);
            this.ShowImages(id);
        },
        RemoveAt: function (id, i) {
            var list = CmsData.Split($("#" + id).val()), index = parseInt($("#" + id + "Index").val(), 10) || 1;
            CmsData.Tools.ImagesDelete(list.splice(i, 1)[0]);
            if (index > i + 1) index--;
            if (index > list.length) index = 1;
            $("#" + id).val(list.join(","));
            $("#" + id + "Index").val(index);
            this.ShowImages(id);
        }
    },

    //
    // === 工具 (htmlcreate, languagecheck, tsql, configemailsmtp 表单)
    //
    Tools: {
        Box: function (html) {
            $("#ToolsResult").html(html);
        },
        HtmlCreate: function () {
            var langs = [];
            $("input[name=Language]:checked").each(function () { langs.push(this.value); });
            if (langs.length === 0) { CmsData.Msg(false, "请选择语言!"); return; }
            var p = { type: "htmlcreate", datatype: "page", languages: langs.join(",") + ",", menuid: $("#MenuID").val() || 0, limit: $("#Limit").val() || 0 };
            this.Box("正在读取页面列表...");
            CmsData.Get(CmsData.Url.Ajax, p, function (text) {
                if (/^Error/i.test($.trim(text))) { CmsData.Tools.Box(CmsData.Encode(text)); return; }
                var items = $.grep(text.split("|"), function (v) { return $.trim(v) !== ""; }), errors = [];
                CmsData.Queue(items, function (item, i, next) {
                    CmsData.Tools.Box("正在生成 " + (i + 1) + "/" + items.length + ": " + CmsData.Encode(item.split(",")[1]) + "<br />" + errors.join(""));
                    CmsData.Get(CmsData.Url.Ajax + "?type=htmlcreate&datatype=create", { url: item }, function (r) {
                        if ($.trim(r) !== "") errors.push(r);
                        next();
                    }, "POST");
                }, function () {
                    CmsData.Tools.Box("生成完成, 共 " + items.length + " 个页面。<br />" + errors.join(""));
                });
            });
        },
        HtmlDelete: function () {
            if (!confirm("确定删除全部生成的静态文件吗?")) return;
            CmsData.Get(CmsData.Url.Ajax, { type: "htmlcreate", datatype: "delete" }, function (text) {
                CmsData.Tools.Box($.trim(text) === "" ? "已删除静态文件。" : CmsData.Encode(text));
            });
        },
        LanguageCheck: function () {
            this.Box("检测中...");
            CmsData.Get(CmsData.Url.Ajax, { type: "languagecheck" }, function (html) { CmsData.Tools.Box(html); });
        },
        LanguageSync: function () {
            if (!confirm("确定同步多语言数据吗?")) return;
            this.Box("同步中...");
            CmsData.Get(CmsData.Url.Ajax, { type: "languagesync" }, function (html) { CmsData.Tools.Box(html); });
        },
        Tsql: function () {
            var sql = $("#TSQL").val();
            if ($.trim(sql || "") === "") { CmsData.Msg(false, "请输入SQL语句!"); return; }
            CmsData.Get(CmsData.Url.Ajax + "?type=tsql", { TSQL: sql }, function (html) { CmsData.Tools.Box(html); }, "POST");
        },
        EmailSmtp: function () {
            var address = $("#EmailAddress").val();
            if ($.trim(address || "") === "") { CmsData.Msg(false, "请输入测试邮箱!"); return; }
            CmsData.Get(CmsData.Url.Ajax, { type: "emailsmtp", address: address }, function (text) {
                if ($.trim(text) === "") CmsData.Msg(true, "测试邮件已发送!"); else CmsData.Msg(false, text);
            });
        },
        ImagesDelete: function (val) {
            CmsData.Get(CmsData.Url.Ajax, { type: "imagesdelete", val: val }, function () { CmsData.Msg(true, "图片已删除!"); });
        }
    },

    //
    // === 采集 (gathertest, gatherexe 表单)
    //
    Gather: {
        Step: function (ctype, data, success) {
            CmsData.Get(CmsData.Url.Ajax + "?type=gather&ctype=" + ctype, data, success, "POST");
        },
        Log: function (html, append) {
            if (append) $("#GatherResult").append(html); else $("#GatherResult").html(html);
        },
        Id: function () {
            var id = $("#GatherID").val();
            if (!id || id === "0") { CmsData.Msg(false, "请选择采集方案!"); return null; }
            return id;
        },
        // 测试: 第一个列表页的第一个详细页
        Test: function () {
            var self = this, id = this.Id();
            if (!id) return;
            this.Log("读取列表地址...<br />");
            this.Step(0, { id: id }, function (text) {
                var lists = CmsData.Split(text);
                if (lists.length === 0) { self.Log("没有列表地址。<br />", true); return; }
                self.Log("列表页: " + CmsData.Encode(lists[0]) + "<br />", true);
                self.Step(1, { id: id, url: lists[0] }, function (text1) {
                    var infos = CmsData.Split(text1);
                    self.Log("详细页地址 " + infos.length + " 个<br />", true);
                    if (infos.length === 0) return;
                    self.Log("详细页: " + CmsData.Encode(infos[0]) + "<br />", true);
                    self.Step(2, { id: id, url: infos[0] }, function (html) { self.Log(html, true); });
                });
            });
        },
        // 采集: 所有列表页的所有详细页
        Exe: function () {
            var self = this, id = this.Id(), count = 0;
            if (!id) return;
            this.Log("读取列表地址...<br />");
            this.Step(0, { id: id }, function (text) {
                var lists = CmsData.Split(text);
                CmsData.Queue(lists, function (list, i, next) {
                    self.Log("列表页 " + (i + 1) + "/" + lists.length + ": " + CmsData.Encode(list) + "<br />", true);
                    self.Step(1, { id: id, url: list }, function (text1) {
                        var infos = CmsData.Split(text1);
                        CmsData.Queue(infos, function (info, j, next1) {
                            self.Step(3, { id: id, url: info }, function () { count++; next1(); });
                        }, next);
                    });
                }, function () {
                    self.Log("采集完成, 共 " + count + " 条。<br />", true);
                });
            });
        }
    },

    //
    // === 后台框架 default.aspx
    //
    Shell: {
        Init: function () {
            this.Menu();
            this.Languages();
        },
        // 菜单: {"json":[{"text","parent","ico","parm","show"}]}
        Menu: function () {
            CmsData.Get(CmsData.Url.Ajax, { stype: "json", type: "sitemaps" }, function (text) {
                var data = CmsData.Eval(text), html = [];
                if (!data || !data.json) { $("#Menu").html("<dt>菜单读取失败</dt>"); return; }
                $.each(data.json, function (i, m) {
                    if (String(m.parent).toLowerCase() === "true") {
                        html.push("<dt class=\"" + CmsData.Encode(m.ico) + "\">" + CmsData.Encode(m.text) + "</dt>");
                    } else {
                        html.push("<dd><a href=\"" + CmsData.Url.Page + "?type=" + CmsData.Encode(m.parm) + "\" target=\"main\">" + CmsData.Encode(m.text) + "</a></dd>");
                    }
                });
                $("#Menu").html(html.join(""));
                $("#Menu dd a").click(function () { $("#Menu dd a").removeClass("on"); $(this).addClass("on"); });
                $("#Menu dt").click(function () { $(this).nextUntil("dt").toggle(); });
                var a = $("#Menu dd a:first");
                if (a.length && $("#MainFrame").attr("src") === "about:blank") { a.addClass("on"); $("#MainFrame").attr("src", a.attr("href")); }
            });
        },
        // 语言: {"json":[{"Key","Value","On"}]}
        Languages: function () {
            CmsData.Get(CmsData.Url.Ajax, { stype: "json", type: "languages" }, function (text) {
                var data = CmsData.Eval(text), html = [];
                if (data && data.json) $.each(data.json, function (i, l) {
                    html.push("<option value=\"" + CmsData.Encode(l.Key) + "\"" + (String(l.On).toLowerCase() === "true" ? " selected=\"selected\"" : "") + ">" + CmsData.Encode(l.Value) + "</option>");
                });
                $("#LanguageSelect").html(html.join("")).toggle(html.length > 1);
            });
        },
        LanguageSet: function (lang) {
            CmsData.Get(CmsData.Url.Ajax, { type: "languageset", lang: lang }, function () {
                CmsData.Shell.Menu();
                var frame = document.getElementById("MainFrame");
                if (frame && frame.contentWindow && frame.src !== "about:blank") frame.contentWindow.location.reload();
            });
        }
    }
};

// 重置会员密码(123456)
function BtnBackpwd(id) {
    if (!confirm("确定将该会员的密码重置为 123456 吗?")) return;
    CmsData.Get(CmsData.Url.Ajax + "?type=backpwd", { id: id }, function () {
        CmsData.Msg(true, "密码已重置为 123456");
    }, "POST");
}

$(document).ready(function () {
    if ($("#Data").length > 0) CmsData.Init();
});
