<%@ Page Language="C#" AutoEventWireup="true" Inherits="peldarel.start.AdminDefault" %><!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>后台管理</title>
<link href="style/css/common.css" rel="stylesheet" type="text/css" />
<script type="text/javascript" src="style/js/jquery-1.8.2.min.js"></script>
<script type="text/javascript" src="style/js/data.js"></script>
<script type="text/javascript">$(document).ready(function () { CmsData.Shell.Init(); });</script>
</head>
<body>
<div id="Top">
  <h1>后台管理</h1>
  <span class="topright">
    语言：<select id="LanguageSelect" onchange="CmsData.Shell.LanguageSet(this.value)"></select>
    <a href="../" target="_blank">网站首页</a>
    <a href="login.aspx?type=logout">退出登录</a>
  </span>
</div>
<dl id="Menu"></dl>
<div id="Main"><iframe id="MainFrame" name="main" src="about:blank" frameborder="0"></iframe></div>
</body>
</html>
