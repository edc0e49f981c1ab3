<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
place <select name="MethodLocation"><option value="">profile's place</option><option>SYSTEM</option><option>USER</option><option>MAC</option><option>NEW</option></select>
location id <input name="IDLocation" value="0" /> type <input name="TypeLocation" value="0" />
x <input name="XCoord" value="0" /> y <input name="YCoord" value="0" /> z <input name="ZCoord" value="0" /> name <input name="<%= Model %>" />
