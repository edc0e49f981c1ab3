<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace</title></head>
<body>
    <h1>myPlace of <%= Html.Encode(ViewData["Name"]) %></h1>
</body>
</html>
