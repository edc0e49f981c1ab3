// Stands in for Lucene.Net 2.9's Lucene.Net.Analysis.Analyzer; it carries a Lucene.Net 4.8 analyzer.
extern alias Lucene48;

namespace Lucene.Net.Analysis
{
    using L = Lucene48::Lucene.Net.Analysis;

    public abstract class Analyzer
    {
        internal Analyzer(L.Analyzer inner)
        {
            Inner = inner;
        }

        internal L.Analyzer Inner { get; }
    }
}
