/*
 * String constants naming where a phone number was found: in both sources, only one, or another
 * tenant.
 */
namespace CYVITIX.Uam.Contract.Models.TenantPhoneNumberRequests;

public static class TwilioNumberSyncStatus
{
    public const string InBoth = "InBoth";
    public const string OnlyInTwilio = "OnlyInTwilio";
    public const string OnlyInDb = "OnlyInDb";
    public const string OtherTenant = "OtherTenant";
}
