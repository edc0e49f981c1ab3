using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class PhotoFileNameRepository : RepositoryBase, IPhotoFileNameRepository
    {
    }

    public class AlbumFileRepository : RepositoryBase, IAlbumFileRepository
    {
        // The entries of these accounts of one kind (Note, Photo, Video, Audio), newest first.
        public List<AlbumFile> getListByAccounts(IEnumerable<int> accountIDs, MediaParameterTypes type)
        {
            return Query<AlbumFile>("SELECT * FROM AlbumFiles WHERE AccountID IN @accountIDs AND MediaType = @type ORDER BY AlbumFileID DESC",
                new { accountIDs, type = (int)type });
        }
    }

    public class FileRepository : RepositoryBase, IFileRepository
    {
    }

    public class LikeRepository : RepositoryBase, ILikeRepository
    {
    }

    public class CommentRepository : RepositoryBase, ICommentRepository
    {
    }
}
