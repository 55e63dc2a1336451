<%@ Application Codebehind="Global.asax.cs" Inherits="WebApiElnevel.WebApiApplication" Language="C#" %>
