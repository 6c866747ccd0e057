/*
 * Holds a tenant's AI configuration: instruction texts, a minimum character limit, schema strings,
 * error texts, company context lists and a provider name. Error texts nest in OpenAiErrorsData,
 * which holds three AiErrorData entries, each with a coaching-tips text and a summary text.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantSettingsDataModel
{
    [DataContract]
    public class AiSettingsData
    {
        [DataMember(Order = 1)]
        public string? SystemInstruction { get; set; }

        [DataMember(Order = 2)]
        public string? UserInstruction { get; set; }

        [DataMember(Order = 3)]
        public string? SummaryInstruction { get; set; }

        [DataMember(Order = 4)]
        public string? LeadingTopicInstruction { get; set; }

        [DataMember(Order = 5)]
        public string? CoachingTipsInstruction { get; set; }

        /// <summary>
        /// MinCharLimit is a plain int, so an unset value reads as 0.
        /// </summary>
        [DataMember(Order = 6)]
        public int MinCharLimit { get; set; }

        [DataMember(Order = 7)]
        public string? JsonSchema { get; set; }

        /// <summary>
        /// OpenAiErrors, the lists, the dictionary and the two strings start non-null when the
        /// object is built with new; a deserializer that skips constructors does not run these
        /// initializers.
        /// </summary>
        [DataMember(Order = 8)]
        public OpenAiErrorsData OpenAiErrors { get; set; } = new OpenAiErrorsData();

        [DataMember(Order = 9)]
        public List<string> Industries { get; set; } = new List<string>();

        [DataMember(Order = 10)]
        public List<string> Competitors { get; set; } = new List<string>();

        [DataMember(Order = 11)]
        public string CompanyDo { get; set; } = string.Empty;

        [DataMember(Order = 12)]
        public string Website { get; set; } = string.Empty;

        [DataMember(Order = 13)]
        public List<string> VectorStoreIds { get; set; } = new List<string>();

        /// <summary>
        /// RealTimeInstructions uses the default string comparer, so its keys are matched
        /// case-sensitively.
        /// </summary>
        [DataMember(Order = 14)]
        public Dictionary<string, string> RealTimeInstructions { get; set; } = new Dictionary<string, string>();

        [DataMember(Order = 15)]
        public string? NewJsonSchema { get; set; }

        [DataMember(Order = 16)]
        public string? Provider { get; set; }
    }

    [DataContract]
    public class OpenAiErrorsData
    {
        [DataMember(Order = 1)]
        public AiErrorData? Connection { get; set; }

        [DataMember(Order = 2)]
        public AiErrorData? TooShort { get; set; }

        [DataMember(Order = 3)]
        public AiErrorData? Parsing { get; set; }
    }

    [DataContract]
    public class AiErrorData
    {
        [DataMember(Order = 1)]
        public string? CoachingTipsText { get; set; }

        [DataMember(Order = 2)]
        public string? AiSummaryText { get; set; }
    }
}
