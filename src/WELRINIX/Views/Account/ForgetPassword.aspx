<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Forgot password</title></head>
<body>
    <h1>Forgot password</h1>
    <form method="post" action="/Account/ForgetPassword">
        <p>E-mail <input name="email" /></p>
        <p><input type="submit" value="Send me a new password" /></p>
    </form>
</body>
</html>
