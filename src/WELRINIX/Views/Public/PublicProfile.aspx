<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<SNFramework.Net.SNFramework.DomainServices.ExtendObject.AttributeItemOfProfile>" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Profile</title></head>
<body>
    <h1><%= Html.Encode(Model.LastName) %> <%= Html.Encode(Model.FirstName) %></h1>
    <p><img src="<%= Html.Encode(Model.Avatar) %>" alt="avatar" /> Friend: <%= Model.isFriend %></p>
    <ul>
        <li>Birthday: <%= Html.Encode(Model.Birthday) %></li>
        <li>Email: <%= Html.Encode(Model.Email) %></li>
        <li>Status: <%= Html.Encode(Model.StatusMarried) %></li>
        <li>Place: <%= Html.Encode(Model.MyPlace) %> (<%= Model.CoordX %>, <%= Model.CoordY %>, <%= Model.CoordZ %>)</li>
        <li>Job: <%= Html.Encode(Model.CurrentJob) %></li>
        <li>Diploma: <%= Html.Encode(Model.Diploma) %></li>
        <li>Hobby: <%= Html.Encode(Model.Hobby) %></li>
        <li>Yahoo: <%= Html.Encode(Model.IMYH) %> Skype: <%= Html.Encode(Model.IMSKYPE) %> MSN: <%= Html.Encode(Model.IMMNS) %></li>
    </ul>
</body>
</html>
