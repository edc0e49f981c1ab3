<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Friends' audio albums</title></head>
<body>
    <h1>Friends' audio albums</h1>
    <p><a href="/Friend/FriendList">Friends</a> | <a href="/Friend/FriendNotes">Notes</a> | <a href="/Friend/FriendPhoto">Photos</a> | <a href="/Friend/FriendVideo">Videos</a> | <a href="/Friend/FriendAudio">Audio</a> | <a href="/Invitation/Index">Invitations</a></p>
    <form method="post" action="/Friend/LoadListAlbumMediasOfFriend">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="hidden" name="TypeMedia" value="AUDIO" />
        title <input name="searchString" /> <input type="submit" value="Albums" />
    </form>
</body>
</html>
