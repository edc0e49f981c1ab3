<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace</title></head>
<body>
    <h1>Welcome to myPlace</h1>
    <p><a href="/Account/Login">Log in</a> | <a href="/Account/Register">Register</a></p>
</body>
</html>
