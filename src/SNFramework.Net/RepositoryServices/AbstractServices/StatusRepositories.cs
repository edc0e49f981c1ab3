using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.AbstractServices
{
    public interface IStatusUpdateRepository
    {
    }

    public interface IStatusLikeRepository
    {
    }

    public interface ICommentStatusUpdateRepository
    {
    }
}
