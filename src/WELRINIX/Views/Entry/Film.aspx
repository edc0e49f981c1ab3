<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Film</title></head>
<body>
    <% Html.RenderPartial("Album", new[] { "VIDEO", "UploadVideo" }); %>
</body>
</html>
