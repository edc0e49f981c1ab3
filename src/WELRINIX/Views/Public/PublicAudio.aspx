<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member's audio albums</title></head>
<body>
    <h1>Member's audio albums</h1>
    <form method="post" action="/Public/LoadListAlbumPhotosOfFriend">
        <input type="hidden" name="MediaType" value="AUDIO" /> member id <input name="idMember" /> page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Albums" />
    </form>
</body>
</html>
