<%@ Application Codebehind="Global.asax.cs" Inherits="Campaign.MvcApplication" Language="C#" %>
