<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace</title></head>
<body>
    <h1>myPlace</h1>
    <% if (!string.IsNullOrEmpty(ViewData["Name"] as string)) { %>
    <p><img src="<%= ViewData["urlAvatar"] %>" alt="avatar" /> <%= Html.Encode(ViewData["Name"]) %> |
        <a href="/Profile/Index">Profile</a> | <a href="/Friend/FriendList">Friends</a> | <a href="/Invitation/Index">Invitations</a> | <a href="/Message/Index">Messages</a> | <a href="/Notification/Index">Notifications</a> | <a href="/Entry/Notes">Notes</a> |
        <a href="/Entry/Photo">Photos</a> | <a href="/Entry/Film">Films</a> | <a href="/Entry/Audio">Audio</a> | <a href="/Entry/Video">Videos</a> | <a href="/Entry/Link">Links</a> | <a href="/StatusUpdate/Index">Status updates</a> |
        <a href="/StatusUpdate/StatusNotification">Status notifications</a> | <a href="/Search/SearchResult">Search</a> | <a href="/Map/MarkerControl">Map</a> | <a href="/Map/Settings">Map settings</a> | <a href="/Group/Index">Groups</a> |
        <a href="/Account/AccountInfo">Account</a> | <a href="/Account/Logout">Log out</a></p>
    <% } else { %>
    <p><a href="/Account/Login">Log in</a> | <a href="/Account/Register">Register</a></p>
    <% } %>
</body>
</html>
