// Stands in for Lucene.Net 2.9's Lucene.Net.Documents.Field (a reader field, and a stored,
// not analyzed field); it hands on to Lucene.Net 4.8's TextField and StringField.
extern alias Lucene48;

namespace Lucene.Net.Documents
{
    using System.IO;
    using L = Lucene48::Lucene.Net.Documents;

    public sealed class Field
    {
        public enum Store
        {
            YES
        }

        public enum Index
        {
            NOT_ANALYZED
        }

        public Field(string name, TextReader reader)
        {
            Inner = new L.TextField(name, reader);
        }

        public Field(string name, string value, Store store, Index index)
        {
            Inner = new L.StringField(name, value, L.Field.Store.YES);
        }

        internal L.Field Inner { get; }
    }
}
