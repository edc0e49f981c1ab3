<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Map</title></head>
<body>
    <h1>Video markers</h1>
    <% Html.RenderPartial("MarkerFilter", "VideoLocation"); %>
</body>
</html>
