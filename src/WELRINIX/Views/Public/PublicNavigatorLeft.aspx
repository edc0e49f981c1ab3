<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member</title></head>
<body>
    <h1>Member</h1>
    <p><img src="<%= Html.Encode(ViewData["urlAvatarMember"]) %>" alt="avatar" /></p>
</body>
</html>
