<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member's photo albums</title></head>
<body>
    <h1>Member's photo albums</h1>
    <form method="post" action="/Public/LoadListAlbumPhotosOfFriend">
        <input type="hidden" name="MediaType" value="PHOTO" /> member id <input name="idMember" /> page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Albums" />
    </form>
</body>
</html>
