/*
 * Holds a tenant's AI instruction texts, a minimum character limit and a provider name. Two small
 * contracts below hold error message texts.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models;

[DataContract]
public class UpdateTenantAiSettingsRequest
{
    [DataMember(Order = 1)]
    public string TenantCode { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string UserInstruction { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public string SystemInstruction { get; set; } = string.Empty;

    [DataMember(Order = 4)]
    public string SummaryInstruction { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string CoachingTipsInstruction { get; set; } = string.Empty;

    [DataMember(Order = 6)]
    public string LeadingTopicInstruction { get; set; } = string.Empty;

    /// <summary>
    /// Nullable, so leaving it out is distinct from sending 0; Provider likewise has no default and
    /// starts as null.
    /// </summary>
    [DataMember(Order = 7)]
    public int? MinCharLimit { get; set; }

    [DataMember(Order = 8)]
    public string Provider { get; set; }
}

/// <summary>
/// Groups the error message settings for the Parsing, TooShort and Connection cases; each starts as
/// a fresh instance, so none is null on a new object.
/// </summary>
[DataContract]
public class OpenAiErrorSettings
{
    [DataMember(Order = 1)]
    public ErrorMessageSettings Parsing { get; set; } = new ErrorMessageSettings();
    [DataMember(Order = 2)]
    public ErrorMessageSettings TooShort { get; set; } = new ErrorMessageSettings();

    [DataMember(Order = 3)]
    public ErrorMessageSettings Connection { get; set; } = new ErrorMessageSettings();
}

/// <summary>
/// A pair of texts, one for the AI summary and one for coaching tips, both empty by default.
/// </summary>
[DataContract]
public class ErrorMessageSettings
{
    [DataMember(Order = 1)]
    public string AiSummaryText { get; set; } = string.Empty;

    [DataMember(Order = 2)]
    public string CoachingTipsText { get; set; } = string.Empty;
}
