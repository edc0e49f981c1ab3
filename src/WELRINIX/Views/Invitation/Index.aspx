<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Invitations</title></head>
<body>
    <h1>Invitations</h1>
    <p><a href="/Friend/FriendList">Friends</a> | <a href="/Friend/FriendNotes">Notes</a> | <a href="/Friend/FriendPhoto">Photos</a> | <a href="/Friend/FriendVideo">Videos</a> | <a href="/Friend/FriendAudio">Audio</a> | <a href="/Invitation/Index">Invitations</a></p>
    <form method="post" action="/Invitation/InviteFriend">
        e-mails (separated by ;) <input name="str_email" /> message <textarea name="message"></textarea> <input type="submit" value="Invite" />
    </form>
    <form method="post" action="/Invitation/InviteFriendByID">
        member id <input name="idMember" /> <input type="submit" value="Invite member" />
    </form>
    <form method="post" action="/Invitation/FriendListRequest">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Invitations to me" />
    </form>
    <form method="post" action="/Friend/AddFriend">
        invitation code <input name="GUID" /> <input type="submit" value="Accept" />
    </form>
    <form method="post" action="/Invitation/GetListSuggestFriend">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Suggested friends" />
    </form>
    <form method="post" action="/Invitation/GetListContactFromEmailAuto">
        page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <select name="typeIM"><option>YAHOO</option><option>LIVE</option><option>GMAIL</option></select>
        user <input name="uname" /> password <input type="password" name="upass" /> <input type="submit" value="Import contacts" />
    </form>
</body>
</html>
