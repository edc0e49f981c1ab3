<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl<string[]>" %>
<h1><%= Model[0] %> albums</h1>
<form method="post" action="/Entry/<%= Model[1] %>" enctype="multipart/form-data"><input type="file" name="fileData" /> <input type="submit" value="Upload file" /></form>
<form method="post" action="/Entry/UploadThumnail" enctype="multipart/form-data"><input type="file" name="fileData" /> <input type="submit" value="Upload thumbnail" /></form>
<form method="post" action="/Entry/CreateAlbum">
    <input type="hidden" name="MediaType" value="<%= Model[0] %>" /> album id (to edit) <input name="IDAlbum" value="0" />
    title <input name="Title" /> <textarea name="Content"></textarea> thumbnail <input name="Thumbnail" /> files (names joined by ;) <input name="ListFile" />
    <% Html.RenderPartial("Place", "PlaceAlbum"); %>
    <input type="submit" value="Create" /> <input type="submit" formaction="/Entry/EditAlbum" value="Save" />
</form>
<form method="post" action="/Entry/GetListAlbumByUser">
    <input type="hidden" name="MediaType" value="<%= Model[0] %>" /> page <input name="page" value="1" /> rows <input name="rows" value="10" /> title <input name="searchString" />
    <input type="submit" value="My albums" /> <input type="submit" formaction="/Entry/LoadAlbumDefault" value="Newest" />
</form>
<form method="post" action="/Entry/GetContentAlbum">
    album id <input name="idAlbum" /> <input type="submit" value="Open" /> <input type="submit" formaction="/Entry/GetListMediaInAlbum" value="Files" />
</form>
<% Html.RenderPartial("Feedback"); %>
