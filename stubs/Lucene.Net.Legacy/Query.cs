// Stands in for Lucene.Net 2.9's Lucene.Net.Search.Query; it carries a Lucene.Net 4.8 query.
extern alias Lucene48;

namespace Lucene.Net.Search
{
    using L = Lucene48::Lucene.Net.Search;

    public class Query
    {
        internal Query(L.Query inner)
        {
            Inner = inner;
        }

        internal L.Query Inner { get; }
    }
}
