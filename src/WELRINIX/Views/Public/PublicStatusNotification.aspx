<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member's status updates</title></head>
<body>
    <h1>Member's status updates</h1>
    <form method="post" action="/Public/PublicStatusNotification">
        member id <input name="idMember" /> page <input name="page" value="1" /> rows <input name="rows" value="10" /> <input type="submit" value="Statuses" />
    </form>
</body>
</html>
