/*
 * Models a reply carrying a code, a message and a BIOS password. Each property maps to the same
 * lowercase key for both DataContract and System.Text.Json serialization.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.SupportAssist.Client.CrmHelper.DTO
{
    [DataContract]
    public class BlobDto
    {
        [DataMember(Name = "code")]
        [JsonPropertyName("code")]
        public string? Code { get; set; }
        [DataMember(Name = "message")]
        [JsonPropertyName("message")]
        public string? Message { get; set; }
        [DataMember(Name = "biosPass")]
        [JsonPropertyName("biosPass")]
        public string? BiosPass { get; set; }
    }
}
