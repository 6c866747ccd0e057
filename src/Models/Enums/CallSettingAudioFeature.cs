/*
 * Names the audio features a call setting can configure, such as hold music and after-hours
 * playback.
 */
namespace CYVITIX.Uam.Contract.Models.Enums;
public enum CallSettingAudioFeature
{
    CallWaiting,
    CallWaitingMusic,
    CallHold,
    AutoAttendantMenu,
    AutoAttendantWelcome,
    OutOfHours
}
