// Stand-in for the maker's CYVITIX.Service.Datastore.Postgres package (not served): the enums and
// constants the UAM contract names.
namespace CYVITIX.Service.Datastore.Postgres.Enums
{
    public enum LicenseType { Basic, Standard, Premium }

    public enum RoleType { User, Manager, Admin }

    public enum CRMType { None, Salesforce }

    public enum PaymentProvider { None }

    public enum MediaPlaybackMode { Audio, TextToSpeech }

    public enum ActionType { SendSms, Webhook }

    public enum OutgoingCallerIdPreference { Company, Withheld }
}

namespace CYVITIX.Service.Datastore.Postgres.Constants
{
    public enum PhoneNumberUsageType { User }
}
