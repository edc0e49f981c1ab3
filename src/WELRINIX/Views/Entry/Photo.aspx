<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Photo</title></head>
<body>
    <% Html.RenderPartial("Album", new[] { "PHOTO", "UploadPhoTo" }); %>
</body>
</html>
