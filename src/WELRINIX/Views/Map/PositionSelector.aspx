<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Map</title></head>
<body>
    <h1>Choose a position</h1>
    <% foreach (string list in new[] { "getListSuggestSysLocation", "getListSuggestMyLocation" }) { %>
    <form method="get" action="/Map/<%= list %>">
        X <input name="CoordX" value="10.7725" /> Y <input name="CoordY" value="106.698" /> Z <input name="CoordZ" value="0" /> <input type="submit" value="<%= list %>" />
    </form>
    <% } %>
    <form method="get" action="/Map/getListTypeLocation"><input type="submit" value="Types of location" /></form>
    <form method="post" action="/Map/getMACCurrentAccessPoint"><input type="submit" value="Current access point" /></form>
</body>
</html>
