<%-- Stands in for the outside GIS SOAP web service (GISWebService.asmx) that WELRINIX's web reference calls; its code is in App_Code/GISWebService.cs. --%>
<%@ WebService Language="C#" Class="GISWebService" %>
