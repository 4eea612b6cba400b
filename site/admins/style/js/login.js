/*
 * login.js - admin login (login.aspx). Posts UserAccount/UserPwd to login.aspx?type=login:
 * an empty reply means signed in (go to default.aspx), any other text is the error message.
 * Also loaded by the install pages (AdminTrojan), where #LoginForm does not exist.
 */
function AdminLogin() {
    var msg = $("#LoginMsg");
    if ($.trim($("#UserAccount").val()) === "" || $("#UserPwd").val() === "") {
        msg.text("请输入账户和密码!");
        return false;
    }
    msg.text("正在登录...");
    $.ajax({
        type: "POST", url: "login.aspx?type=login", data: $("#LoginForm").serialize(), cache: false, dataType: "text",
        success: function (text) {
            if ($.trim(text) === "") window.location.href = "default.aspx";
            else msg.text(text);
        },
        error: function (x) { msg.text("登录出错: " + x.status); }
    });
    return false;
}
$(document).ready(function () {
    // 后台页面在框架内时, 登录页跳出框架
    if ($("#LoginForm").length > 0 && window.top !== window.self) window.top.location.href = window.location.href;
    $("#LoginForm").submit(AdminLogin);
    $("#UserAccount").focus();
});
