/*
 * A TinyCsvParser mapping that reads each CSV row into LocalNumberData by column position: 0 short
 * code, 1 city, 2 postal code, 3 number. Input files must keep that column order.
 */
using TinyCsvParser;

namespace CYVITIX.Uam.Contract.Models.TenantCallSettingsDataModel;

public class CsvPhoneNumberMapping : CsvMapping<LocalNumberData>
{
    public CsvPhoneNumberMapping()
        : base()
    {
        MapProperty(0, number => number.ShortCode);
        MapProperty(1, number => number.City);
        MapProperty(2, number => number.PostalCode);
        MapProperty(3, number => number.Number);
    }
}
