<%@ Application Inherits="WELRINIX.MvcApplication" Language="C#" %>
