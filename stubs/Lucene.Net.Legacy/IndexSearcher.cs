// Stands in for Lucene.Net 2.9's IndexSearcher(path); it searches with Lucene.Net 4.8 on the reader it opens,
// which, as 2.9's did, keeps seeing the index as it was when the searcher was made.
extern alias Lucene48;

namespace Lucene.Net.Search
{
    using System;
    using System.Linq;
    using Lucene.Net.Documents;
    using Lucene.Net.Store;
    using L = Lucene48::Lucene.Net.Search;
    using LIndex = Lucene48::Lucene.Net.Index;

    public class IndexSearcher : Searcher
    {
        private readonly LIndex.DirectoryReader reader;

        public IndexSearcher(string path)
        {
            reader = LIndex.DirectoryReader.Open(FSDirectory.Open(path));
        }

        public override Hits Search(Query query)
        {
            var searcher = new L.IndexSearcher(reader);
            // Every hit is loaded at once, whereas 2.9's Hits fetched documents lazily.
            L.TopDocs top = searcher.Search(query.Inner, Math.Max(1, reader.MaxDoc));
            return new Hits(top.ScoreDocs.Select(d => new Document(searcher.Doc(d.Doc))).ToList());
        }
    }
}
