/*
 * Data-access contracts for album entries and their dependent rows: stored file names, likes and
 * comments, all keyed by the album file's ID. IPhotoFileNameRepository creates one row per call
 * and returns an int.
 */
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IPhotoFileNameRepository
    {
        int CreateItem();
    }

    public interface IAlbumFileRepository
    {
        /// <summary>
        /// Filters by several owning accounts at once and by one media kind.
        /// </summary>
        List<AlbumFile> getListByAccounts(IEnumerable<int> accountIDs, MediaParameterTypes type);
        AlbumFile getAlbumFile(int albumFileID);
        /// <summary>
        /// Returns an int, which is the ID the implementation's Insert helper yields.
        /// </summary>
        int SaveAlbumFile(AlbumFile albumFile);
        void UpdateAlbumFile(AlbumFile albumFile);
        void IncreaseView(int albumFileID);
        void DeleteAlbumFile(int albumFileID);
    }

    public interface IFileRepository
    {
        List<string> getListFileName(int albumFileID);
        void SaveFile(int albumFileID, string fileName);
        void DeleteByAlbum(int albumFileID);
    }

    public interface ILikeRepository
    {
        List<int> getListAccountID(int albumID);
        void SaveLike(int albumID, int accountID);
        void DeleteByAlbum(int albumID);
    }

    public interface ICommentRepository
    {
        List<Comment> getListComment(int albumID);
        void SaveComment(Comment comment);
        void DeleteByAlbum(int albumID);
    }
}
