<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<Profile>" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Profile</title></head>
<body>
    <h1>My profile</h1>
    <p>Profile <%= ViewData["ProfileID"] %> <img src="<%= Html.Encode(Model.Avatar ?? "/images/anonymous_avatar.gif") %>" alt="avatar" /></p>
    <form method="post" action="/Profile/EditProfile">
        <p>MSN <%= Html.TextBox("IMMSN", Model.IMMSN) %> Yahoo <%= Html.TextBox("IMYH", Model.IMYH) %> Skype <%= Html.TextBox("IMSKYPE", Model.IMSKYPE) %></p>
        <p>Signature <%= Html.TextBox("Singature", Model.Singature) %> Hobby <%= Html.TextBox("Hobby", Model.Hobby) %></p>
        <p>Status <%= Html.DropDownList("StatusMarried", (SelectList)ViewData["dsSex"]) %> Job <%= Html.DropDownList("CurrentJob", (SelectList)ViewData["dsJob"]) %>
            Diploma <%= Html.DropDownList("Diploma", (SelectList)ViewData["dsDiploma"]) %></p>
        <p>Place <%= Html.TextBox("MyPlace", Model.MyPlace) %> X <%= Html.TextBox("CoordX", Model.CoordX) %> Y <%= Html.TextBox("CoordY", Model.CoordY) %>
            Z <%= Html.TextBox("CoorZ", Model.CoordZ ?? 0) %></p>
        <p>Location: method <select name="MethodLocation"><option></option><option>NEW</option><option>SYSTEM</option><option>USER</option><option>MAC</option></select>
            id <input name="IDLocation" value="0" /> type <input name="TypeLocation" value="5" /></p>
        <input type="submit" value="Save profile" />
    </form>
    <form method="post" action="/Profile/AjaxUploadAvatar" enctype="multipart/form-data">
        <input type="file" name="fileData" /> <input type="submit" value="Upload avatar" />
    </form>
    <form method="post" action="/Profile/UpdateAvatarProfile">
        <input name="urlAvatar" /> <input type="submit" value="Use as avatar" />
    </form>
    <form method="get" action="/Privacy/Index">
        <input type="hidden" name="profileID" value="<%= ViewData["ProfileID"] %>" />
        <select name="fieldName"><% foreach (string f in new[] { "FirstName", "LastName", "Birthday", "StatusMarried", "MyPlace", "Email", "CurrentJob", "Diploma", "Hobby", "IMYH", "IMSKYPE", "IMMSN" }) { %><option><%= f %></option><% } %></select>
        <input type="submit" value="Privacy" />
    </form>
</body>
</html>
