/*
 * Defines a serializable category record for the DataContractSerializer. Each public property is a
 * plain get/set over its own private field, and only the properties carry DataMember attributes,
 * so the serializer reads and writes them under their explicit names while the backing fields stay
 * out of the wire format. Every member sets EmitDefaultValue to true, so zero numbers and null
 * strings are still written out. Id is the only required member.
 */
using System.Runtime.Serialization;

namespace Core.DataContracts
{
    /// <summary>
    /// Serialization is opt-in under DataContract, so a new property is ignored by the serializer
    /// unless it also gets a DataMember attribute.
    /// </summary>
    [DataContract]
    public class CategoryDataContract
    {
        long _id;
        /// <summary>
        /// Because IsRequired is true, deserializing input that lacks an Id element fails with a
        /// SerializationException instead of leaving Id at 0.
        /// </summary>
        [DataMember(Name = "Id", EmitDefaultValue = true, IsRequired = true)]
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        long _memberId;
        /// <summary>
        /// The optional members keep their type default (0 or null) when absent on input.
        /// </summary>
        [DataMember(Name = "MemberId", EmitDefaultValue = true, IsRequired = false)]
        public long MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }

        long _categoryGroupId;
        [DataMember(Name = "CategoryGroupId", EmitDefaultValue = true, IsRequired = false)]
        public long CategoryGroupId
        {
            get { return _categoryGroupId; }
            set { _categoryGroupId = value; }
        }

        long _position;
        [DataMember(Name = "Position", EmitDefaultValue = true, IsRequired = false)]
        public long Position
        {
            get { return _position; }
            set { _position = value; }
        }

        string _name;
        /// <summary>
        /// With EmitDefaultValue true, a null Name is written as an explicit nil element rather
        /// than omitted.
        /// </summary>
        [DataMember(Name = "Name", EmitDefaultValue = true, IsRequired = false)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        string _displayName;
        [DataMember(Name = "DisplayName", EmitDefaultValue = true, IsRequired = false)]
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        string _backgroundImage;
        [DataMember(Name = "BackgroundImage", EmitDefaultValue = true, IsRequired = false)]
        public string BackgroundImage
        {
            get { return _backgroundImage; }
            set { _backgroundImage = value; }
        }

        string _logoImage;
        [DataMember(Name = "LogoImage", EmitDefaultValue = true, IsRequired = false)]
        public string LogoImage
        {
            get { return _logoImage; }
            set { _logoImage = value; }
        }

        string _bannerImage;
        [DataMember(Name = "BannerImage", EmitDefaultValue = true, IsRequired = false)]
        public string BannerImage
        {
            get { return _bannerImage; }
            set { _bannerImage = value; }
        }

        string _thumbnailImage;
        [DataMember(Name = "ThumbnailImage", EmitDefaultValue = true, IsRequired = false)]
        public string ThumbnailImage
        {
            get { return _thumbnailImage; }
            set { _thumbnailImage = value; }
        }
    }
}
