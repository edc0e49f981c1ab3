<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<SNFramework.Net.SNFramework.DomainServices.Account>" %>
<!DOCTYPE html>
<html>
<head><title>Account</title></head>
<body>
    <h1>Account of <%= Html.Encode(Model.Username) %></h1>
    <form method="post" action="/Account/AccountInfo">
        <p>First name <input name="firstname" value="<%= Html.Encode(Model.FirstName) %>" /></p>
        <p>Last name <input name="lastname" value="<%= Html.Encode(Model.LastName) %>" /></p>
        <p>Birthday <input name="birthday" value="<%= Model.BirthDate == null ? "" : Model.BirthDate.Value.ToString("yyyy-MM-dd") %>" /></p>
        <p>E-mail <input name="email" value="<%= Html.Encode(Model.Email) %>" /></p>
        <p><input type="submit" value="Save" /></p>
    </form>
    <h2>Change password</h2>
    <form method="post" action="/Account/ChangePassword">
        <p>Old password <input type="password" name="oldpassword" /></p>
        <p>New password <input type="password" name="newpassword" /></p>
        <p><input type="submit" value="Change" /></p>
    </form>
</body>
</html>
