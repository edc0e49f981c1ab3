<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace</title></head>
<body>
    <h1>myPlace is closed</h1>
    <p>The site is closed for now. Please come back later.</p>
</body>
</html>
