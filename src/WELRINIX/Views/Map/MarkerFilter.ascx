<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string>" %>
<form method="post" action="/Map/LoadMakerWithRangeAndFilter">
    min X <input name="minCoordX" value="10.7" /> Y <input name="minCoordY" value="106.6" /> Z <input name="minCoordZ" value="0" />
    max X <input name="maxCoordX" value="10.9" /> Y <input name="maxCoordY" value="106.8" /> Z <input name="maxCoordZ" value="0" />
    filter <input name="Filter" value="<%= Html.Encode(Model) %>" /> zoom <input name="Zoom" value="13" /> member <input name="idMember" value="0" />
    <input type="submit" value="Load markers" />
</form>
