<%@ Application Inherits="com.zaltania.work.UI.MvcApplication" Language="C#" %>
