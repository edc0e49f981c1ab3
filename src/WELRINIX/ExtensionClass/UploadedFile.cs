using System.IO;
using System.Linq;
using System.Web;

namespace WELRINIX.ExtensionClass
{
    // Uploads are saved under the web root, so only the extensions of their kind are kept: never a page or script the server would run.
    public static class UploadedFile
    {
        public static readonly string[] Images = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
        public static readonly string[] Videos = { ".mp4", ".flv", ".wmv", ".avi", ".mov" };
        public static readonly string[] Audios = { ".mp3", ".wav", ".wma", ".ogg" };

        // The uploaded file's extension when it is one of the allowed ones, else the given default.
        public static string AllowedExtension(this HttpPostedFileBase fileData, string defaultExtension, string[] allowed)
        {
            // Lowercasing makes the match case-insensitive: "Photo.JPG" yields ".jpg". A name
            // without an extension falls back to the default.
            string extension = Path.GetExtension(fileData.FileName).ToLowerInvariant();
            return allowed.Contains(extension) ? extension : defaultExtension;
        }
    }
}
