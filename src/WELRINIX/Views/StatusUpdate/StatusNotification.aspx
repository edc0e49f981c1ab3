<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Status notifications</title></head>
<body>
    <h1>Status notifications</h1>
    <p><a href="/StatusUpdate/Index">Status updates</a></p>
    <form method="post" action="/StatusUpdate/GetListStatus">
        page <input name="page" value="1" /> rows <input name="rows" value="10" /> <input type="submit" value="Statuses" />
    </form>
    <form method="post" action="/StatusUpdate/GetLastestStatusUpdate">member id (0: yours) <input name="UserID" value="0" /> <input type="submit" value="Latest" /></form>
</body>
</html>
