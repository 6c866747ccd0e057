/*
 * Carries one tenant-scoped action definition with its tags, active flag, identifier and audit
 * fields, plus a smaller request shape that sends the action type as free text along with tags.
 * Both types fix member order through DataMember Order, so renumbering changes their serialized
 * contract.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using CYVITIX.Service.Datastore.Postgres.Enums;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class ActionDefinitionData
    {
        /// <summary>
        /// Newtonsoft writes and reads the action type as its name.
        /// </summary>
        [DataMember(Order = 1)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ActionType? ActionType { get; set; }

        [DataMember(Order = 2)]
        public List<string>? Tags { get; set; }

        [DataMember(Order = 3)]
        public bool IsActive { get; set; }

        /// <summary>
        /// Id defaults to a fresh GUID in its hyphenated 36-character text form, so each new
        /// instance gets its own value; both System.Text.Json and Newtonsoft read and write it
        /// under the lowercase name id.
        /// </summary>
        [DataMember(Order = 4)]
        [JsonPropertyName("id")]
        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; } = $"{Guid.NewGuid()}";

        [DataMember(Order = 5)]
        [StringLength(55)]
        public string TenantCode { get; set; } = string.Empty;


        #region Audit properties
        [DataMember(Order = 6)]
        public DateTime? CreatedDate { get; set; }

        [DataMember(Order = 7)]
        [StringLength(55)]
        public string? CreatedBy { get; set; }

        [DataMember(Order = 8)]
        public DateTime? ModifiedDate { get; set; }

        [DataMember(Order = 9)]
        [StringLength(55)]
        public string? ModifiedBy { get; set; }

        /// <summary>
        /// IsDeleted and DeletedDateTime stay data members but are hidden from both JSON
        /// serializers, so JSON output never shows deletion state.
        /// </summary>
        [DataMember(Order = 10)]
        [JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public bool IsDeleted { get; set; } 

        [DataMember(Order = 11)]
        [JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public DateTime? DeletedDateTime { get; set; }
        #endregion
    }

    [DataContract]
    public class ActionDefinitionReqData
    {
        [DataMember(Order = 1)]
        public string? ActionType { get; set; }
        [DataMember(Order = 2)]
        public List<string>? Tags { get; set; }
    }
}
