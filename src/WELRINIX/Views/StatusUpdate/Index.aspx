<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<!DOCTYPE html>
<html>
<head><title>myPlace - Status updates</title></head>
<body>
    <h1>Status updates</h1>
    <form method="post" action="/StatusUpdate/AddNewStatus">
        <textarea name="SummaryContentStatus"></textarea> video url <input name="AttachVideoUrl" /> content url <input name="AttachContentUrl" />
        place (x, y, z all 0: profile's place) <select name="MethodLocation"><option>SYSTEM</option><option>USER</option><option>MAC</option><option>NEW</option></select>
        location id <input name="LocationID" value="0" /> type <input name="TypeLocation" value="0" /> name <input name="Placed" />
        x <input name="CoordX" value="0" /> y <input name="CoordY" value="0" /> z <input name="CoordZ" value="0" /> <input type="submit" value="Post" />
    </form>
    <form method="post" action="/StatusUpdate/GetListStatus">
        page <input name="page" value="1" /> rows <input name="rows" value="10" /> x <input name="CoordX" value="0" /> y <input name="CoordY" value="0" /> z <input name="CoordZ" value="0" />
        <input type="submit" value="Statuses" /> <input type="submit" formaction="/StatusUpdate/GetListStatusAtPosition" value="Near the point" />
    </form>
    <form method="post" action="/StatusUpdate/AddCommentOnStatus">
        status id <input name="StatusID" /> comment <input name="CommentBody" /> <input type="submit" value="Comment" />
        <input type="submit" formaction="/StatusUpdate/LikeOnStatus" value="Like" /> <input type="submit" formaction="/StatusUpdate/DeleteStatus" value="Delete" />
    </form>
    <form method="get" action="/StatusUpdate/GetListCommentOnStatus">
        status id <input name="idRowStatus" /> page <input name="page" value="1" /> rows <input name="rows" value="10" /> <input type="submit" value="Comments" />
    </form>
    <form method="post" action="/StatusUpdate/DeleteComment">comment id <input name="CommentID" /> <input type="submit" value="Delete comment" /></form>
    <form method="post" action="/StatusUpdate/GetLastestStatusUpdate">member id (0: yours) <input name="UserID" value="0" /> <input type="submit" value="Latest" /></form>
</body>
</html>
