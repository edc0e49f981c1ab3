<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Log in</title></head>
<body>
    <h1>Log in</h1>
    <form method="post" action="/Account/LoginValidate">
        <p>E-mail <input name="username" /></p>
        <p>Password <input type="password" name="password" /></p>
        <p><input type="checkbox" name="savepassword" /> Remember me</p>
        <p><input type="submit" value="Log in" /></p>
    </form>
    <p><a href="/Account/Register">Register</a> | <a href="/Account/ForgetPassword">Forgot your password?</a></p>
</body>
</html>
