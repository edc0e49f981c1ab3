// Stands in for Lucene.Net 2.9's IndexWriter(path, analyzer, create); it hands on to Lucene.Net 4.8's IndexWriter.
extern alias Lucene48;

namespace Lucene.Net.Index
{
    using Lucene.Net.Analysis;
    using Lucene.Net.Documents;
    using Lucene.Net.Store;
    using L = Lucene48::Lucene.Net.Index;
    using LuceneVersion = Lucene48::Lucene.Net.Util.LuceneVersion;

    public sealed class IndexWriter
    {
        private readonly Lucene48::Lucene.Net.Store.FSDirectory directory;
        private readonly L.IndexWriter writer;

        public IndexWriter(string path, Analyzer analyzer, bool create)
        {
            var config = new L.IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer.Inner);
            config.OpenMode = create ? L.OpenMode.CREATE : L.OpenMode.APPEND;
            directory = FSDirectory.Open(path);
            writer = new L.IndexWriter(directory, config);
        }

        public void AddDocument(Document doc)
        {
            writer.AddDocument(doc.Inner);
        }

        public void Optimize()
        {
            writer.ForceMerge(1);
        }

        public void Close()
        {
            writer.Dispose();
            directory.Dispose();
        }
    }
}
