<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>Forgot password</title></head>
<body>
    <h1>Forgot password</h1>
    <% string p = ((WELRINIX.Controllers.AccountController)ViewContext.Controller).GeneratePassword(); %>
    <form method="post" action="/Account/ForgetPassword">
        <p>E-mail <input name="email" /></p>
        <input type="hidden" name="newpass" value="<%= p + ";" + p %>" />
        <p><input type="submit" value="Send me a new password" /></p>
    </form>
</body>
</html>
