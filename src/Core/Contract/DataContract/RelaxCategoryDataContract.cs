/*
 * Holds one category's fields for serialization, with each field marked as a data member. Copy
 * gives callers a separate instance to edit.
 */
using System.Runtime.Serialization;

namespace Core.Contract.DataContract
{
    [DataContract]
    public class RelaxCategoryDataContract
    {
        [DataMember]
        public long Id;

        [DataMember]
        public string Name;

        [DataMember]
        public string Tag;

        [DataMember]
        public string Keyword;

        [DataMember]
        public string Decription;

        [DataMember]
        public long Type;

        [DataMember]
        public long Languagecode;

        [DataMember]
        public long Ord;


        [DataMember]
        public int Active;

        /// <summary>A copy of this item: changes to it leave the original as it is.</summary>
        public RelaxCategoryDataContract Copy()
        {
            // MemberwiseClone makes a shallow copy. That is enough here because every field is a
            // long, an int or an immutable string, so no object is shared that could be changed
            // through the copy.
            return (RelaxCategoryDataContract)MemberwiseClone();
        }
    }
}
