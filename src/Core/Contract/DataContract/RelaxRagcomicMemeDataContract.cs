/*
 * Holds one image entry with its active and type flags for serialization.
 */
using System.Runtime.Serialization;

namespace Core.Contract.DataContract
{
    [DataContract]
    public class RelaxRagcomicMemeDataContract
    {
        [DataMember]
        public long Id;

        [DataMember]
        public string Image;

        [DataMember]
        public int Active;

        [DataMember]
        public int Type;
    }
}
