// Stands in for Lucene.Net 2.9's Lucene.Net.Search.Hits; it holds the found documents, read when searching.
namespace Lucene.Net.Search
{
    using System.Collections.Generic;
    using Lucene.Net.Documents;

    public sealed class Hits
    {
        private readonly IList<Document> documents;

        internal Hits(IList<Document> documents)
        {
            this.documents = documents;
        }

        public int Length()
        {
            return documents.Count;
        }

        public Document Doc(int n)
        {
            return documents[n];
        }
    }
}
