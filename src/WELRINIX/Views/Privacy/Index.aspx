<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<PrivacyFlag>" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Privacy</title></head>
<body>
    <h1>Privacy of <%= Html.Encode(Request["fieldName"]) %></h1>
    <p id="<%= Html.Encode(ViewData["idTag"]) %>">Flag <%= Model.PrivacyFlagID %> (type <%= Model.PrivacyFlagTypeID %>): <%= Html.Encode(ViewData["visibleLevelName"]) %></p>
    <form method="post" action="/Privacy/SetPrivacy">
        <input type="hidden" name="FieldName" value="<%= Html.Encode(Request["fieldName"]) %>" />
        <select name="VisibilityLevelID"><option value="1">Public</option><option value="2">Friends</option><option value="3">Private</option></select>
        <input type="submit" value="Set" />
    </form>
</body>
</html>
