<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Friends</title></head>
<body>
    <h1>Friends</h1>
    <p><a href="/Friend/FriendList">Friends</a> | <a href="/Friend/FriendNotes">Notes</a> | <a href="/Friend/FriendPhoto">Photos</a> | <a href="/Friend/FriendVideo">Videos</a> | <a href="/Friend/FriendAudio">Audio</a> | <a href="/Invitation/Index">Invitations</a></p>
    <form method="post" action="/Friend/FriendList">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        name <input name="searchString" /> <input type="submit" value="My friends" />
    </form>
    <form method="post" action="/Friend/AddFriend">
        invitation code <input name="GUID" /> <input type="submit" value="Accept" />
    </form>
    <form method="post" action="/Friend/MemberAtPosition">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        CoordX <input name="CoordX" /> CoordY <input name="CoordY" /> CoordZ <input name="CoordZ" value="0" />
        <input type="submit" value="Members near" />
    </form>
    <form method="post" action="/Friend/GetListEntryOfFriendOnMyPageOnMap">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <select name="TypeNode"><option>note</option><option>photo</option><option>video</option><option>audio</option></select>
        CoordX <input name="CoordX" /> CoordY <input name="CoordY" /> CoordZ <input name="CoordZ" value="0" />
        <input type="submit" value="Friends' entries near" />
    </form>
    <form method="post" action="/Friend/GetListFriendFromYourFriend"><input type="submit" value="Friends from your friends" /></form>
</body>
</html>
