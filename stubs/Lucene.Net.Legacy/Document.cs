// Stands in for Lucene.Net 2.9's Lucene.Net.Documents.Document; it hands on to Lucene.Net 4.8's Document.
extern alias Lucene48;

namespace Lucene.Net.Documents
{
    using L = Lucene48::Lucene.Net.Documents;

    public sealed class Document
    {
        public Document()
            : this(new L.Document())
        {
        }

        internal Document(L.Document inner)
        {
            Inner = inner;
        }

        internal L.Document Inner { get; }

        public void Add(Field field)
        {
            Inner.Add(field.Inner);
        }

        public string Get(string name)
        {
            return Inner.Get(name);
        }
    }
}
