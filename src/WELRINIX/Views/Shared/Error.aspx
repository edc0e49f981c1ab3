<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Error.master" Inherits="System.Web.Mvc.ViewPage<object>" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h1>myPlace</h1>
    <p><%= Html.Encode(Model) %></p>
</asp:Content>
