<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<form method="post" action="/Entry/AddLike">
    entry id <input name="idEntry" /> comment <input name="bodyComment" /> page <input name="page" value="1" /> rows <input name="rows" value="10" />
    <input type="submit" value="Like" /> <input type="submit" formaction="/Entry/CreateComment" value="Comment" />
    <input type="submit" formaction="/Entry/GetListComment" value="Comments" /> <input type="submit" formaction="/Entry/GetComment" value="Newest comment" />
</form>
<form method="post" action="/Entry/DeleteMedia">entry id <input name="idAlbum" /> <input type="submit" value="Delete" /></form>
