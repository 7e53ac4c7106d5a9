/*
 * Holds one menu entry's fields for serialization. Parent is stored as a string, while CategoryId
 * is a long. Copy gives callers a separate instance to change.
 */
using System.Runtime.Serialization;

namespace Core.Contract.DataContract
{
    [DataContract]
    public class RelaxMenuDataContract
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
        public string Parent;

        [DataMember]
        public long CategoryId;


        [DataMember]
        public int Type;

        [DataMember]
        public string Link;

        [DataMember]
        public string Target;

        [DataMember]
        public long Ord;

        [DataMember]
        public int Active;

        [DataMember]
        public long Languagecode;

        /// <summary>A copy of this item: changes to it leave the original as it is.</summary>
        public RelaxMenuDataContract Copy()
        {
            // The shallow copy from MemberwiseClone is fully separate here, because every field is
            // a long, an int or an immutable string.
            return (RelaxMenuDataContract)MemberwiseClone();
        }
    }
}
