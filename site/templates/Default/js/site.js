/*
 * site.js - front-end script of the Default / DefaultM templates (plain DOM, no jQuery; DefaultM loads this file too).
 * Field checks, form posts to action_*.aspx, ajax.aspx buttons and the DynamicHtml loader.
 * The server answers the posts with object literals in single quotes ({result:'',href:'',msg:''}),
 * so the replies are evaluated, not parsed as JSON.
 */

/* site root ("http://host/"), taken from the address of this script (templates/<item>/js/site.js) */
function SiteDomain() {
  var list = document.getElementsByTagName("script");
  for (var i = 0; i < list.length; i++) {
    var src = list[i].src || "";
    var k = src.indexOf("templates/");
    if (k > 0 && src.indexOf("js/site.js") > k) return src.substring(0, k);
  }
  return "/";
}

/* evaluate a server reply; an empty reply gives null */
function EvalResult(text) {
  text = (text || "").replace(/^\s+|\s+$/g, "");
  if (text === "") return null;
  try { return eval("(" + text + ")"); }
  catch (e) { return { result: "error", href: "", msg: text }; }
}

/* HTTP request; callback(status, text) */
function Ajax(method, url, data, callback) {
  var x = new XMLHttpRequest();
  x.open(method, url, true);
  if (method === "POST") x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
  x.onreadystatechange = function () {
    if (x.readyState === 4 && callback) callback(x.status, x.responseText);
  };
  x.send(data === undefined ? null : data);
}

/* URL-encoded fields of a form (what a browser would post) */
function FormSerialize(form) {
  var parts = [];
  for (var i = 0; i < form.elements.length; i++) {
    var el = form.elements[i];
    var type = (el.type || "").toLowerCase();
    if (!el.name || el.disabled) continue;
    if (type === "submit" || type === "button" || type === "reset" || type === "file") continue;
    if ((type === "checkbox" || type === "radio") && !el.checked) continue;
    if (el.tagName === "SELECT" && el.multiple) {
      for (var j = 0; j < el.options.length; j++)
        if (el.options[j].selected) parts.push(encodeURIComponent(el.name) + "=" + encodeURIComponent(el.options[j].value));
      continue;
    }
    parts.push(encodeURIComponent(el.name) + "=" + encodeURIComponent(el.value));
  }
  return parts.join("&");
}

/* field checks: every input with attr="{regex:'…',msg:'…'}" must match its regex */
function CheckForm(form) {
  for (var i = 0; i < form.elements.length; i++) {
    var el = form.elements[i];
    var attr = el.getAttribute ? el.getAttribute("attr") : null;
    if (!attr) continue;
    var rule = null;
    try { rule = eval("(" + attr + ")"); } catch (e) { rule = null; }
    if (!rule || !rule.regex) continue;
    if (!new RegExp(rule.regex).test(el.value)) {
      alert(rule.msg ? rule.msg : "请正确填写: " + el.name);
      if (el.type !== "hidden" && el.focus) el.focus();
      return false;
    }
  }
  return true;
}

function FormById(id) {
  var form = document.getElementById(id);
  if (!form) alert("找不到表单: " + id);
  return form;
}

function FieldValue(id) {
  var el = document.getElementById(id);
  return el ? el.value : "";
}

/* value of the checked radio named name inside form */
function CheckedValue(form, name) {
  var list = form.elements[name];
  if (!list) return "";
  if (list.length === undefined) return list.checked || list.type !== "radio" ? list.value : "";
  for (var i = 0; i < list.length; i++) if (list[i].checked) return list[i].value;
  return "";
}

/* post a form to its action, show msg, go to href: used by the member and shop forms */
function SubmitResult(formId) {
  var form = FormById(formId);
  if (!form || !CheckForm(form)) return false;
  Ajax("POST", form.action, FormSerialize(form), function (status, text) {
    if (status !== 200) { alert("提交失败 (" + status + ")"); return; }
    var r = EvalResult(text);
    if (!r) { alert("提交失败"); return; }
    if (r.msg) alert(r.msg);
    else if (r.ajaxmsg) alert(r.ajaxmsg);
    if (r.href) window.location.href = r.href;
  });
  return false;
}

/* post a form whose action answers with an empty body */
function SubmitEmpty(formId, thanks) {
  var form = FormById(formId);
  if (!form || !CheckForm(form)) return false;
  Ajax("POST", form.action, FormSerialize(form), function (status, text) {
    if (status !== 200) { alert("提交失败 (" + status + ")"); return; }
    text = (text || "").replace(/^\s+|\s+$/g, "");
    if (text !== "") { alert(text); return; }
    alert(thanks);
    form.reset();
  });
  return false;
}

/* online message / online order: {cms:form type="onlinemsg|onlineorder"} */
function SubmitOnlineMsg(formId) {
  return SubmitEmpty(formId, "提交成功,谢谢您的留言!");
}

/* job application: {cms:form type="hrbio"} */
function SubmitHrBio() {
  if (FieldValue("BioName") === "") { alert("请填写姓名!"); return false; }
  return SubmitEmpty("formhrbio", "简历提交成功,谢谢!");
}

/* poll: {cms:form type="vote"}, the body holds radios named VoteID */
function SubmitVote() {
  var form = FormById("formvote");
  if (!form) return false;
  if (CheckedValue(form, "VoteID") === "") { alert("请选择投票项!"); return false; }
  Ajax("POST", form.action, FormSerialize(form), function (status, text) {
    if (status !== 200) { alert("投票失败 (" + status + ")"); return; }
    text = (text || "").replace(/^\s+|\s+$/g, "");
    alert(text !== "" ? text : "投票成功,谢谢!");
    window.location.reload();
  });
  return false;
}

/* add to cart: {cms:form type="shopcart"} (onsubmit) */
function SubmitAddCart() {
  return SubmitResult("formshopcart");
}

/* place the order: {cms:form type="shopindent"} (onsubmit) */
function SubmitShopIndent() {
  var form = FormById("formshopindent");
  if (!form) return false;
  if (CheckedValue(form, "PaymentID") === "") { alert("请选择支付方式!"); return false; }
  if (CheckedValue(form, "LogisticsID") === "") { alert("请选择配送方式!"); return false; }
  return SubmitResult("formshopindent");
}

/* [form.copy]: copy the Billing* fields into the Shipping* fields */
function BillingToShopping() {
  var names = ["Name", "Country", "Province", "City", "Address", "Zip", "Tel", "Mobile"];
  for (var i = 0; i < names.length; i++) {
    var from = document.getElementById("Billing" + names[i]);
    var to = document.getElementById("Shipping" + names[i]);
    if (from && to) to.value = from.value;
  }
  return false;
}

function SubmitLogin() {
  return SubmitResult("formlogin");
}

function SubmitRegister() {
  if (FieldValue("RegUserPwd") !== FieldValue("RegUserPwdSure")) { alert("两次密码不一致,请重新输入!"); return false; }
  return SubmitResult("formregister");
}

function SubmitBackPwd() {
  if (FieldValue("UserPwd") !== FieldValue("UserPwdSure")) { alert("两次密码不一致,请重新输入!"); return false; }
  return SubmitResult("formbackpwd");
}

function SubmitMemberEdit() {
  return SubmitResult("formmemberupdateedit");
}

function SubmitMemberPwd() {
  if (FieldValue("NewPwd") !== FieldValue("SurePwd")) { alert("两次密码不一致,请重新输入!"); return false; }
  return SubmitResult("formmemberupdatepwd");
}

function SubmitMemberAddress() {
  return SubmitResult("formmemberupdateaddress");
}

/* ajax.aspx buttons: GET, show msg, then reload (or go to href) */
function AjaxAction(query, confirmText) {
  if (confirmText && !confirm(confirmText)) return false;
  Ajax("GET", SiteDomain() + "ajax.aspx?" + query + "&t=" + new Date().getTime(), null, function (status, text) {
    if (status !== 200) { alert("操作失败 (" + status + ")"); return; }
    var r = EvalResult(text);
    if (r && r.msg) alert(r.msg);
    if (r && r.href) window.location.href = r.href;
    else window.location.reload();
  });
  return false;
}

function ShopCartDelete(id) { return AjaxAction("type=shopcartdelete&id=" + id, "确定删除该商品?"); }
function ShopCartClear() { return AjaxAction("type=shopcartclear", "确定清空购物车?"); }
function ShopCartUpdate(id, number) { return AjaxAction("type=shopcartupdate&id=" + id + "&number=" + encodeURIComponent(number)); }
function ShopAddressDelete(id) { return AjaxAction("type=shopaddressdelete&id=" + id, "确定删除该地址?"); }
function MemberCollectionDelete(id) { return AjaxAction("type=membercollectiondelete&id=" + id, "确定取消收藏?"); }

/* favourite: show the answer only, the page stays */
function MemberCollectionAdd(id) {
  Ajax("GET", SiteDomain() + "ajax.aspx?type=membercollectionadd&id=" + id + "&t=" + new Date().getTime(), null, function (status, text) {
    var r = status === 200 ? EvalResult(text) : null;
    alert(r && r.msg ? r.msg : "操作失败");
  });
  return false;
}

/* {cms:page type="dynamic"}: <div class="DynamicHtml" attr="URL"> gets the HTML of URL */
function DynamicHtmlLoad() {
  var list = document.getElementsByTagName("div");
  for (var i = 0; i < list.length; i++) {
    var div = list[i];
    if ((" " + div.className + " ").indexOf(" DynamicHtml ") < 0) continue;
    var url = div.getAttribute("attr");
    if (!url) continue;
    (function (target, u) {
      Ajax("GET", u + (u.indexOf("?") < 0 ? "?" : "&") + "t=" + new Date().getTime(), null, function (status, text) {
        if (status === 200) target.innerHTML = text;
      });
    })(div, url);
  }
}

if (document.readyState === "loading") document.addEventListener("DOMContentLoaded", DynamicHtmlLoad);
else DynamicHtmlLoad();
