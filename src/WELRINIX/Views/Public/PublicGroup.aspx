<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Member's groups</title></head>
<body>
    <h1>Member's groups</h1>
</body>
</html>
