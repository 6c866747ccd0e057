/*
 * Defines two user update requests, one for profile call settings and one for general user
 * settings such as display name, diverting, voicemail, transcription and translation. Nearly every
 * member is nullable, so an omitted value reads as null.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class UpdateUserProfileSettingsRequest
    {
        [DataMember(Order = 1)]
        public bool? RecordAndTranscribeCalls { get; set; }

        [DataMember(Order = 2)]
        public int? SkipShortCallsInSecond { get; set; }

        [DataMember(Order = 3)]
        public bool? PushNotificationsEnabled { get; set; }

        [DataMember(Order = 4)]
        public bool? SendSmsToContact { get; set; }

        /// <summary>
        /// CallRecordLegEnable is a string, not a flag; this type sets no allowed values.
        /// </summary>
        [DataMember(Order = 5)]
        public string? CallRecordLegEnable { get; set; }
    }

    [DataContract]
    public class UpdateUserSettingsRequest
    {
        [DataMember(Order = 1)]
        public string? DisplayName { get; set; }

        [DataMember(Order = 2)]
        public bool? AutoScheduleMissedCalls { get ; set ; }

        [DataMember(Order = 3)]
        public int? CallReminderInMinutes { get; set; }

        /// <summary>
        /// EnableCallDiverting is the one plain bool, so omitting it reads as false rather than
        /// null, unlike the other flags.
        /// </summary>
        [DataMember(Order = 4)]
        public bool EnableCallDiverting { get ; set ; }

        [DataMember(Order = 5)]
        public string? CallDivertingNumber { get ; set ; }
        
        [DataMember(Order = 6)]
        public string? TranscribeLanguage { get ; set ; }
        
        [DataMember(Order = 7)]
        public bool? EnableVoicemail { get ; set ; }
        
        [DataMember(Order = 8)]
        public bool? SendVoicemailEmail { get ; set ; }

        [DataMember(Order = 9)]
        public bool? TranslationEnabled { get ; set ; }

        [DataMember(Order = 10)]
        public string? TranslationTargetLanguage { get ; set ; }

    }
}
