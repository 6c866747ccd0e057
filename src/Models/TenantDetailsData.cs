/*
 * Describes a tenant in full: identity and URL, SMS and voicemail settings, call settings,
 * voicemails, business hours, user statuses, CRM, AI, VOIP, license, PBX and product license
 * details, plus audit fields. Members serialize in the order 1 to 28 set by their DataMember
 * attributes. Renumbering a member breaks peers that use the old order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYVITIX.Service.Base.Attributes;
using CYVITIX.Uam.Contract.Models.Data;
using CYVITIX.Uam.Contract.Models.TenantSettingsDataModel;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class TenantDetailsData
{
    /// <summary>
    /// The four identity strings default to empty, so they are non-null on a freshly built
    /// instance.
    /// </summary>
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string Name { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string Description { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string ApplicationUrl { get; set; } = string.Empty;

    /// <summary>
    /// Unlike the strings above, this and SmsHeader have no default and start as null.
    /// </summary>
    [DataMember(Order = 5)]
    public string DrameRixProductName { get; set; }

    [DataMember(Order = 6)]
    public string SmsHeader { get; set; }
    /// <summary>
    /// These voicemail options are nullable yet preset. A new instance starts with voicemail off, a
    /// bookmark length of 2, a 20 second dial timeout and 30 seconds of recording, and a sender may
    /// still set any of them to null.
    /// </summary>
    [DataMember(Order = 7)]
    public bool? EnableVoicemail { get; set; } = false;

    [DataMember(Order = 8)]
    public int? BookmarkLength { get; set; } = 2;

    [DataMember(Order = 9)]
    public int? VoicemailDialTimeoutInSeconds { get; set; } = 20;

    [DataMember(Order = 10)]
    public int? VoicemailCallRecordingDurationInSeconds { get; set; } = 30;

    [DataMember(Order = 11)]
    public TenantCallSettingsData TenantCallSettings { get; set; }

    /// <summary>
    /// Besides its serialization order, this list carries the AttachSharedAccessToken attribute.
    /// </summary>
    [DataMember(Order = 12)]
    [AttachSharedAccessToken]
    public List<VoicemailData> Voicemails { get; set; }

    [DataMember(Order = 13)]
    public List<TimeslotData> BusinessHours { get; set; }

    [DataMember(Order = 14)]
    public List<StatusSettingData> UserStatuses { get; set; }

    [DataMember(Order = 15)]
    public string CrmFallbackUserId { get; set; }

    [DataMember(Order = 16)]
    public CRMInfoData CRMInfo { get;set; }

    [DataMember(Order = 17)]
    public List<string> OutboundCountryCode { get; set; }
    /// <summary>
    /// Identity and audit fields follow the settings at orders 18 to 23, and this type has no
    /// ModifiedBy member.
    /// </summary>
    [DataMember(Order = 18)]
    public string Id { get; set; }
    [DataMember(Order = 19)]
    public DateTime? CreatedDate { get; set; }
    [DataMember(Order = 20)]
    public string CreatedBy { get; set; }
    [DataMember(Order = 21)]
    public DateTime? ModifiedDate { get; set; }
    [DataMember(Order = 22)]
    public bool? IsDeleted { get; set; }
    [DataMember(Order = 23)]
    public DateTime? DeletedDateTime { get; set; }

    [DataMember(Order = 24)]
    public AiSettingsData AiSettings { get; set; }
    [DataMember(Order = 25)]
    public VOIPInfoData VoipInfo { get; set; }
    [DataMember(Order = 26)]
    public LicenseInfoData License { get; set; }
    [DataMember(Order = 27)]
    public PbxDetailsData PbxDetails { get; set; }
    [DataMember(Order = 28)]
    public ProductLicenseInfoData ProductLicenses { get; set; }
}
