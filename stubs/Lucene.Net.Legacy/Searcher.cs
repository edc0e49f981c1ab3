// Stands in for Lucene.Net 2.9's Lucene.Net.Search.Searcher, the base type of IndexSearcher.
namespace Lucene.Net.Search
{
    public abstract class Searcher
    {
        public abstract Hits Search(Query query);
    }
}
