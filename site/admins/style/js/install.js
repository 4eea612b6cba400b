/*
 * 系统安装初始化(install.aspx)与授权控制台(cdkey.aspx)
 * 页面写出 <form id="myformadu"><div id="install"></div></form>，
 * install.aspx 加载后执行 Permit()，cdkey.aspx 加载后执行 Install()。
 * 请求本页面 ?type=...，cdkey.aspx 的每次请求都带上地址栏中的 cdkey。
 * 提交返回 {result:'success|error',href:'',msg:''}，href 不为空时跳转。
 */

//本页面的请求地址
function InstallUrl(type) {
    var url = window.location.pathname + '?type=' + encodeURIComponent(type);
    var cdkey = InstallQuery('cdkey');
    if (cdkey != '') url += '&cdkey=' + encodeURIComponent(cdkey);
    return url;
}

//地址栏参数值
function InstallQuery(name) {
    var match = new RegExp('[?&]' + name + '=([^&#]*)').exec(window.location.search);
    return match ? decodeURIComponent(match[1].replace(/\+/g, ' ')) : '';
}

//显示内容
function InstallShow(html) {
    $('#install').html(html);
}

//请求失败
function InstallError(xhr) {
    alert('请求失败：' + xhr.status + ' ' + xhr.statusText);
}

//读取内容
function InstallGet(type, success) {
    $.ajax({ url: InstallUrl(type), type: 'GET', dataType: 'text', cache: false, success: success, error: InstallError });
}

//检测文件夹权限：返回空为通过，显示授权协议；否则显示返回的内容(无写入权限的文件夹，或系统已安装的提示)
function Permit() {
    InstallGet('permit', function (data) {
        if (data.replace(/^\s+|\s+$/g, '') == '') {
            InstallGet('agreement', InstallShow);
        } else {
            InstallShow(data);
        }
    });
}

//重新检测
function Check() {
    Permit();
}

//网站设置表单
function Install() {
    InstallGet('install', InstallShow);
}

//提交表单
function Submit(type) {
    $.ajax({ url: InstallUrl(type), type: 'POST', data: $('#myformadu').serialize(), dataType: 'text', cache: false, success: InstallResult, error: InstallError });
}

//确认后提交(初始化数据)
function SubmitConfirm(type, msg) {
    if (confirm(msg)) Submit(type);
}

//提交结果：{result,href,msg}；不是提交结果时(如页面已锁定返回的提示)显示返回的内容
function InstallResult(data) {
    var text = data.replace(/^\s+|\s+$/g, '');
    var json = null;
    if (text.charAt(0) == '{') {
        try { json = eval('(' + text + ')'); } catch (e) { json = null; }
    }
    if (json == null || json.result == undefined) {
        if (text != '') InstallShow(text);
        return;
    }
    if (json.msg != '') alert(json.msg);
    if (json.result == 'success' && json.href != '') window.location.href = json.href;
}
