<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member's notes</title></head>
<body>
    <h1>Member's notes</h1>
    <form method="post" action="/Public/LoadListNotesOfFriend">
        member id <input name="idMember" /> page <input name="page" value="1" /> rows <input name="rows" value="10" /> <input type="submit" value="Notes" />
    </form>
</body>
</html>
