<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Map</title></head>
<body>
    <h1>Draw a path</h1>
</body>
</html>
