/*
 * Maps CSV columns by position onto UserBasicData fields and supplies a bool converter. The
 * converter accepts an empty cell, "true" or "false" in any letter case.
 */
using TinyCsvParser.TypeConverters;
using TinyCsvParser;
using CYVITIX.Uam.Contract.Models.Data;

public class UserMapping : CsvMapping<UserBasicData>
{
    public UserMapping() : base()
    {
        // Indexes are zero-based column positions, so reordering the CSV columns means changing
        // these numbers.
        MapProperty(0, x => x.FirstName);
        MapProperty(1, x => x.LastName);
        MapProperty(2, x => x.Email);
        MapProperty(3, x => x.LicenseType);
        MapProperty(4, x => x.RoleType);
        MapProperty(5, x => x.PhoneNumber);
        MapProperty(6, x => x.MobileNumber);
        MapProperty(7, x => x.ExternalNumber);
    }
}

public class BoolConverter : ITypeConverter<bool>
{
    public bool TryConvert(ReadOnlySpan<char> value, out bool result)
    {
        // An empty cell counts as a successful conversion to false, not as a failure.
        if (value.IsEmpty)
        {
            result = false;
            return true;
        }

        if (value.Equals("true".AsSpan(), StringComparison.OrdinalIgnoreCase))
        {
            result = true;
            return true;
        }

        if (value.Equals("false".AsSpan(), StringComparison.OrdinalIgnoreCase))
        {
            result = false;
            return true;
        }

        // Any other text, such as "yes" or "1", fails conversion.
        result = false;
        return false;
    }

    public Type TargetType => typeof(bool);
}
