// Stands in for Lucene.Net 2.9's IndexSearcher(path); it searches with Lucene.Net 4.8 and
// reopens its reader whenever the index on disk has changed (e.g. rebuilt by an IndexWriter).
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
        private readonly Lucene48::Lucene.Net.Store.FSDirectory directory;
        private LIndex.DirectoryReader reader;

        public IndexSearcher(string path)
        {
            directory = FSDirectory.Open(path);
            reader = LIndex.DirectoryReader.Open(directory);
        }

        public override Hits Search(Query query)
        {
            lock (directory)
            {
                LIndex.DirectoryReader newer = LIndex.DirectoryReader.OpenIfChanged(reader);
                if (newer != null)
                {
                    reader.Dispose();
                    reader = newer;
                }

                var searcher = new L.IndexSearcher(reader);
                L.TopDocs top = searcher.Search(query.Inner, Math.Max(1, reader.MaxDoc));
                return new Hits(top.ScoreDocs.Select(d => new Document(searcher.Doc(d.Doc))).ToList());
            }
        }
    }
}
