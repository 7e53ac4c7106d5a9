/*
 * Holds one language entry's fields for serialization, with each public field marked as a data
 * member.
 */
using System;
using System.Runtime.Serialization;

namespace www.Core.Contract.DataContract
{
    [DataContract]
    public class RelaxLanguageDataContract
    {
        [DataMember]
        public long Id;

        [DataMember]
        public string Name;

        [DataMember]
        public string ShortName;

        [DataMember]
        public string Image;

        [DataMember]
        public int IsDefault;

        [DataMember]
        public int Active;

        [DataMember]
        public int Type;
    }
}
