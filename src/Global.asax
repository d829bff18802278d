<%@ Application Codebehind="Global.asax.cs" Inherits="DriverSignInAPI.Global" Language="C#" %>
