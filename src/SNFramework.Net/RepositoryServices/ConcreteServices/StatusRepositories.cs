using System.Collections.Generic;
using SNFramework.Net.SNFramework.DomainServices;
using SNFramework.Net.SNFramework.RepositoryServices.AbstractServices;

namespace SNFramework.Net.SNFramework.RepositoryServices.ConcreteServices
{
    public class StatusUpdateRepository : RepositoryBase, IStatusUpdateRepository
    {
    }

    public class StatusLikeRepository : RepositoryBase, IStatusLikeRepository
    {
    }

    public class CommentStatusUpdateRepository : RepositoryBase, ICommentStatusUpdateRepository
    {
    }
}
