<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Search</title></head>
<body>
    <h1>Search places</h1>
    <form method="post" action="/Search/SearchResult">
        <input name="keyword" /> page <input name="page" value="1" /> rows <input name="rows" value="10" />
        <input type="submit" value="Search" />
    </form>
</body>
</html>
