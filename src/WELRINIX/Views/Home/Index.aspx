<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace</title></head>
<body>
    <h1>myPlace</h1>
    <% if (!string.IsNullOrEmpty(ViewData["Name"] as string)) { %>
    <p><img src="<%= ViewData["urlAvatar"] %>" alt="avatar" /> <%= Html.Encode(ViewData["Name"]) %> | <a href="/Account/AccountInfo">Account</a> | <a href="/Account/Logout">Log out</a></p>
    <% } else { %>
    <p><a href="/Account/Login">Log in</a> | <a href="/Account/Register">Register</a></p>
    <% } %>
</body>
</html>
