// Stands in for Lucene.Net 2.9's Lucene.Net.Store namespace: opens a folder as a Lucene.Net 4.8 FSDirectory.
extern alias Lucene48;

namespace Lucene.Net.Store
{
    using L = Lucene48::Lucene.Net.Store;

    public static class FSDirectory
    {
        internal static L.FSDirectory Open(string path)
        {
            return L.FSDirectory.Open(path);
        }
    }
}
