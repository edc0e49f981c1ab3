<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Notes</title></head>
<body>
    <h1>Notes</h1>
    <form method="post" action="/Entry/UploadThumnail" enctype="multipart/form-data"><input type="file" name="fileData" /> <input type="submit" value="Upload thumbnail" /></form>
    <form method="post" action="/Entry/CreateNote">
        note id (to edit) <input name="IDNote" value="0" /> title <input name="Title" /> <textarea name="Content"></textarea> thumbnail <input name="Thumbnail" />
        <% Html.RenderPartial("Place", "PlaceNote"); %>
        <input type="submit" value="Create" /> <input type="submit" formaction="/Entry/EditNote" value="Save" />
    </form>
    <form method="post" action="/Entry/GetListNoteByUser">
        page <input name="page" value="1" /> rows <input name="rows" value="10" /> title <input name="searchString" />
        <input type="submit" value="My notes" /> <input type="submit" formaction="/Entry/LoadNoteDefault" value="Newest" />
    </form>
    <form method="post" action="/Entry/GetContentNote">note id <input name="idNote" /> <input type="submit" value="Read" /></form>
    <% Html.RenderPartial("Feedback"); %>
</body>
</html>
