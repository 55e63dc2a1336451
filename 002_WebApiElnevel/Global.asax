<%@ Application Codebehind="src/Global.asax.cs" Inherits="WebApiElnevel.WebApiApplication" Language="C#" %>
