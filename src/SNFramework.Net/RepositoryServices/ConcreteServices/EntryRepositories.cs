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
