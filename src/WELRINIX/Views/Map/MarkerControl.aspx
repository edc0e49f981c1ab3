<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Map</title></head>
<body>
    <h1>Markers</h1>
    <% Html.RenderPartial("MarkerFilter", ""); %>
</body>
</html>
