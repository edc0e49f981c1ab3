<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Register</title></head>
<body>
    <h1>Register</h1>
    <form method="post" action="/Account/Register">
        <p>E-mail <input name="Email" /></p>
        <p>Password <input type="password" name="Password" /></p>
        <p>First name <input name="FirstName" /></p>
        <p>Last name <input name="LastName" /></p>
        <p>Birth date <input name="BirthDate" /></p>
        <p><input type="submit" value="Register" /></p>
    </form>
</body>
</html>
