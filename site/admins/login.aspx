<%@ Page Language="C#" AutoEventWireup="true" Inherits="peldarel.start.AdminLogin" %><% if (Request.QueryString["type"] != "login") { %><!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>后台登录</title>
<link href="style/css/common.css" rel="stylesheet" type="text/css" />
<script type="text/javascript" src="style/js/jquery-1.8.2.min.js"></script>
<script type="text/javascript" src="style/js/login.js"></script>
</head>
<body id="loginBody">
<div class="loginTop"></div>
<form id="LoginForm" class="loginbox" method="post" action="login.aspx?type=login">
  <h2>后台管理登录</h2>
  <p><label for="UserAccount">账 户：</label><input type="text" id="UserAccount" name="UserAccount" maxlength="20" class="inputtext" /></p>
  <p><label for="UserPwd">密 码：</label><input type="password" id="UserPwd" name="UserPwd" maxlength="30" class="inputtext" /></p>
  <p id="LoginMsg"></p>
  <p style="text-align:center;"><input type="submit" class="installbtn" value=" 登 录 " /></p>
</form>
<div id="cloudBody">
<div id="cloud1" class="cloud"></div>
<div id="cloud2" class="cloud"></div>
<div id="cloud3" class="cloud"></div>
</div>
</body>
</html>
<% } %>