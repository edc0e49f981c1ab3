<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Groups</title></head>
<body>
    <h1>Groups</h1>
    <p>No groups yet.</p>
</body>
</html>
