<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Friends of a member</title></head>
<body>
    <h1>Friends of a member</h1>
    <form method="post" action="/Public/PublicFriendList">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        member id <input name="idMember" value="<%= Html.Encode(Request.QueryString["idMember"]) %>" /> <input type="submit" value="Friends" />
    </form>
</body>
</html>
