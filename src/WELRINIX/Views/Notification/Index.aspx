<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Notifications</title></head>
<body>
    <h1>Notifications</h1>
    <p><a href="/Notification/GetAmountOfNotification">Unread count</a></p>
    <form method="post" action="/Notification/LoadListNotification">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <select name="strAlertType"><option>ALL</option><option>Message</option><option>Friend</option><option>Note</option><option>Photo</option><option>Video</option><option>Audio</option><option>Status</option></select>
        <input type="submit" value="Notifications" />
    </form>
    <form method="post" action="/Notification/UpdateIsReadForAllNotification">
        ids (separated by ;) <input name="arr_idNotification" /> <input type="submit" value="Mark read" />
    </form>
</body>
</html>
