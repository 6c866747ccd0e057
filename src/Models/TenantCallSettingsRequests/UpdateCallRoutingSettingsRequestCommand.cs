/*
 * Holds menu and welcome audio as raw bytes with their messages, plus an optional extra welcome
 * message. Audio arrays default to empty and messages to empty strings, so those four members are
 * never null unless set so.
 */
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsRequests;

[DataContract]
public class UpdateCallRoutingSettingsRequestCommand
{
    /// <summary>
    /// Constants are not data members, so these header names never travel in the serialized body.
    /// </summary>
    public const string MenuMessageAudioHeader = "X-MenuFileName";
    public const string WelcomeMessageAudioHeader = "X-WelcomeFileName";

    [DataMember(Order = 1)]
    public byte[] MenuAudio { get; set; } = [];

    [DataMember(Order = 2)]
    public string MenuMessage { get; set; } = string.Empty;

    [DataMember(Order = 3)]
    public byte[] WelcomeAudio { get; set; } = [];

    [DataMember(Order = 4)]
    public string WelcomeMessage { get; set; } = string.Empty;

    [DataMember(Order = 5)]
    public string? RCAutoAttendantWelcomeMessage { get; set; }
}
