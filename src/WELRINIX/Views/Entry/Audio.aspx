<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Audio</title></head>
<body>
    <% Html.RenderPartial("Album", new[] { "AUDIO", "UploadAudio" }); %>
</body>
</html>
