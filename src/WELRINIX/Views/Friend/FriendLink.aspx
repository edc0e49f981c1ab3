<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Friends' links</title></head>
<body>
    <h1>Friends' links</h1>
    <p><a href="/Friend/FriendList">Friends</a> | <a href="/Friend/FriendNotes">Notes</a> | <a href="/Friend/FriendPhoto">Photos</a> | <a href="/Friend/FriendVideo">Videos</a> | <a href="/Friend/FriendAudio">Audio</a> | <a href="/Invitation/Index">Invitations</a></p>
</body>
</html>
