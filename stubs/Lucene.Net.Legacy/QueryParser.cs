// Stands in for Lucene.Net 2.9's Lucene.Net.QueryParsers.QueryParser; it hands on to Lucene.Net 4.8's classic QueryParser.
extern alias Lucene48;

namespace Lucene.Net.QueryParsers
{
    using Lucene.Net.Analysis;
    using Lucene.Net.Search;
    using L = Lucene48::Lucene.Net.QueryParsers.Classic;
    using LuceneVersion = Lucene48::Lucene.Net.Util.LuceneVersion;

    public class QueryParser
    {
        private readonly L.QueryParser parser;

        public QueryParser(string field, Analyzer analyzer)
        {
            parser = new L.QueryParser(LuceneVersion.LUCENE_48, field, analyzer.Inner);
        }

        public Query Parse(string query)
        {
            // 4.8's parser keeps state while parsing; the site shares one instance between requests.
            lock (parser)
            {
                return new Query(parser.Parse(query));
            }
        }
    }
}
