<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Map</title></head>
<body>
    <h1>Print preview</h1>
    <p><img src="<%= Html.Encode(ViewData["src"]) %>" alt="map" /></p>
    <p>Path length: <%= Html.Encode(ViewData["path"]) %></p>
</body>
</html>
