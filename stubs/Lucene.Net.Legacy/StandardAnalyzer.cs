// Stands in for Lucene.Net 2.9's StandardAnalyzer(); it hands on to Lucene.Net 4.8's StandardAnalyzer.
extern alias Lucene48;

namespace Lucene.Net.Analysis.Standard
{
    using L = Lucene48::Lucene.Net.Analysis.Standard;
    using LuceneVersion = Lucene48::Lucene.Net.Util.LuceneVersion;

    public class StandardAnalyzer : Analyzer
    {
        public StandardAnalyzer()
            : base(new L.StandardAnalyzer(LuceneVersion.LUCENE_48))
        {
        }
    }
}
