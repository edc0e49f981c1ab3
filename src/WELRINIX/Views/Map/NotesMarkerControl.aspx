<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Map</title></head>
<body>
    <h1>Note markers</h1>
    <% Html.RenderPartial("MarkerFilter", "NoteLocation"); %>
</body>
</html>
