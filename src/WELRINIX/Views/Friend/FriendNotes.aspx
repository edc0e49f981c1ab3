<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Friends' notes</title></head>
<body>
    <h1>Friends' notes</h1>
    <p><a href="/Friend/FriendList">Friends</a> | <a href="/Friend/FriendNotes">Notes</a> | <a href="/Friend/FriendPhoto">Photos</a> | <a href="/Friend/FriendVideo">Videos</a> | <a href="/Friend/FriendAudio">Audio</a> | <a href="/Invitation/Index">Invitations</a></p>
    <form method="post" action="/Friend/LoadListNotesOfFriend">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        title <input name="searchString" /> <input type="submit" value="Notes" />
    </form>
</body>
</html>
