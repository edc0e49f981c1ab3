<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Video</title></head>
<body>
    <% Html.RenderPartial("Album", new[] { "VIDEO", "UploadVideo" }); %>
</body>
</html>
