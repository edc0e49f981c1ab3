<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Messages</title></head>
<body>
    <h1>Messages</h1>
    <form method="post" action="/Message/CreateMessage">
        to (e-mails separated by ;) <input name="TO" /> subject <input name="Subject" /> <textarea name="Body"></textarea>
        <input type="submit" value="Send" />
    </form>
    <form method="post" action="/Message/GetListRecieveMessage">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Inbox" />
    </form>
    <form method="post" action="/Message/GetListSentMessage">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Sent" />
    </form>
    <form method="post" action="/Message/GetMessage">
        message id <input name="MessageID" /> <input type="submit" value="Read" />
    </form>
</body>
</html>
