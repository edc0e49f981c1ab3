<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member</title></head>
<body>
    <h1>Member <%= ViewData["idMember"] %></h1>
    <p>Friend: <%= ViewData["IsFriend"] %></p>
    <p><a href="/Public/PublicProfile?idMember=<%= ViewData["idMember"] %>">Profile</a> |
        <a href="/Public/PublicNavigatorLeft?idMember=<%= ViewData["idMember"] %>">Avatar</a> |
        <a href="/Public/PublicLogo?idMember=<%= ViewData["idMember"] %>">Logo</a></p>
</body>
</html>
