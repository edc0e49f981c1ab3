using System;
using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.DomainServices.ExtendObject;
using SNFramework.Net.SNFramework.DomainServices.InputModels;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;
using SNFramework.Net.SNFramework.Services.AbstractServices;

namespace SNFramework.Net.SNFramework.Services.ConcreteServices
{
    public class NoteService : INoteService
    {
        public void CreateNote(NoteInputModel model, int accountID)
        {
            throw new NotImplementedException();
        }

        public void EditNote(NoteInputModel model)
        {
            throw new NotImplementedException();
        }

        public ExtNoteModel GetNote(int idNote)
        {
            throw new NotImplementedException();
        }

        public ExtNoteModel getDefaultNoteByUserID(int accountID)
        {
            throw new NotImplementedException();
        }

        public int getUserPostID(int idNote)
        {
            throw new NotImplementedException();
        }

        public List<AlbumFileInputModel> GetMyNoteList(int accountID)
        {
            throw new NotImplementedException();
        }
    }

    public class MediaService : IMediaService
    {
        public int getFileNameGenerate()
        {
            throw new NotImplementedException();
        }

        public void CreateAlbumMedia(MediaInputModel model, int accountID, MediaParameterTypes type)
        {
            throw new NotImplementedException();
        }

        public void SaveAlbumMedia(MediaInputModel model)
        {
            throw new NotImplementedException();
        }

        public List<AlbumFileInputModel> getListAlbumByUserID(int accountID, MediaParameterTypes type)
        {
            throw new NotImplementedException();
        }

        public MediaInputModel getDefaultAlbumByUserID(int accountID, MediaParameterTypes type)
        {
            throw new NotImplementedException();
        }

        public MediaInputModel getAlbum(int idAlbum)
        {
            throw new NotImplementedException();
        }

        public MediaInputModel getListMediaInAlbum(int idAlbum)
        {
            throw new NotImplementedException();
        }

        public int getUserPostID(int idAlbum)
        {
            throw new NotImplementedException();
        }

        public void DeleteAlbumMedia(int idAlbum)
        {
            throw new NotImplementedException();
        }
    }

    public class EntryFriendService : IEntryFriendService
    {
        public List<AlbumFileInputModel> GetListEntryOfFriendOnMyPage(int accountID, MediaParameterTypes type)
        {
            throw new NotImplementedException();
        }

        public List<AlbumFileInputModel> GetListEntryOfFriendOnMyPageOnMap(int accountID, MediaParameterTypes type, double coordX, double coordY, double coordZ)
        {
            throw new NotImplementedException();
        }

        public List<AlbumFileInputModel> GetListEntryOnMemberPage(int memberID, int viewerID, MediaParameterTypes type)
        {
            throw new NotImplementedException();
        }
    }

    public class ThaoTacTrenEntryService : IThaoTacTrenEntryService
    {
        public int getSumOfComment(int idEntry)
        {
            throw new NotImplementedException();
        }

        public int SumLikeOfEntry(int idEntry)
        {
            throw new NotImplementedException();
        }

        public void IncreaseView(int idEntry)
        {
            throw new NotImplementedException();
        }

        public bool IsAlreadyLike(int idEntry, int accountID)
        {
            throw new NotImplementedException();
        }

        public void CreateLike(int idEntry, int accountID)
        {
            throw new NotImplementedException();
        }

        public bool isPermitLiked(int idEntry, int accountID)
        {
            throw new NotImplementedException();
        }

        public bool isPermitCommented(int idEntry, int accountID)
        {
            throw new NotImplementedException();
        }

        public List<CommentInputModel> getListComment(int idEntry)
        {
            throw new NotImplementedException();
        }

        public CommentInputModel getComment(int idEntry)
        {
            throw new NotImplementedException();
        }

        public void CreateComment(CommentInputModel model)
        {
            throw new NotImplementedException();
        }
    }
}
