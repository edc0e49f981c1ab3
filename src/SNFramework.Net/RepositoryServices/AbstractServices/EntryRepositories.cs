using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IPhotoFileNameRepository
    {
    }

    public interface IAlbumFileRepository
    {
        List<AlbumFile> getListByAccounts(IEnumerable<int> accountIDs, MediaParameterTypes type);
    }

    public interface IFileRepository
    {
    }

    public interface ILikeRepository
    {
    }

    public interface ICommentRepository
    {
    }
}
