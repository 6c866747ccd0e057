// Stand-in for the TinyCsvParser package (not served): options, a column-index mapping and a parser
// that yields one result per row. Tokenizing is handed on to CsvHelper.
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using TinyCsvParser.Models;

namespace TinyCsvParser.TypeConverters
{
    public interface ITypeConverter<T>
    {
        bool TryConvert(ReadOnlySpan<char> value, out T result);

        Type TargetType { get; }
    }
}

namespace TinyCsvParser.Models
{
    public class CsvMappingResult<T>
    {
        public int RowIndex { get; set; }
        public string[] RowValues { get; set; } = [];
        public T Result { get; set; }
        public string Error { get; set; }
        public bool IsSuccess => Error == null;
    }
}

namespace TinyCsvParser
{
    public class CsvOptions
    {
        /// <param name="encoding">Not read: the parser reads from a string.</param>
        public CsvOptions(char delimiter, char quote, char escape, Encoding encoding, bool skipHeader) =>
            (Delimiter, Quote, Escape, SkipHeader) = (delimiter, quote, escape, skipHeader);

        public char Delimiter { get; }
        public char Quote { get; }
        public char Escape { get; }
        public bool SkipHeader { get; }
    }

    /// <summary>Maps columns by zero-based index onto properties: text, numbers, booleans and enums by name.</summary>
    public abstract class CsvMapping<T> where T : new()
    {
        private readonly List<(int Index, PropertyInfo Property)> _columns = [];

        protected void MapProperty<TProperty>(int columnIndex, Expression<Func<T, TProperty>> property)
        {
            _columns.Add((columnIndex, (PropertyInfo)((MemberExpression)property.Body).Member));
        }

        public CsvMappingResult<T> Map(string[] values, int rowIndex)
        {
            var entity = new T();
            foreach (var (index, property) in _columns)
            {
                string value = index < values.Length ? values[index] : null;
                if (value == null || !TryConvert(value, property.PropertyType, out object converted))
                {
                    return new CsvMappingResult<T> { RowIndex = rowIndex, RowValues = values, Error = $"Column {index} ({property.Name}): cannot read '{value}'." };
                }
                property.SetValue(entity, converted);
            }
            return new CsvMappingResult<T> { RowIndex = rowIndex, RowValues = values, Result = entity };
        }

        private static bool TryConvert(string value, Type type, out object converted)
        {
            converted = null;
            Type target = Nullable.GetUnderlyingType(type);
            if (target != null && value.Length == 0)
            {
                return true;
            }
            target ??= type;
            if (target == typeof(string))
            {
                converted = value;
                return true;
            }
            if (target.IsEnum)
            {
                return Enum.TryParse(target, value, true, out converted) && Enum.IsDefined(target, converted);
            }
            try
            {
                converted = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
            {
                return false;
            }
        }
    }

    public class CsvParser<T>(CsvOptions options, CsvMapping<T> mapping) where T : new()
    {
        public IEnumerable<CsvMappingResult<T>> ReadFromString(string csvData)
        {
            var configuration = new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = options.Delimiter.ToString(),
                Quote = options.Quote,
                Escape = options.Escape,
                HasHeaderRecord = false,
            };
            using var parser = new CsvHelper.CsvParser(new StringReader(csvData), configuration);
            int rowIndex = 0;
            while (parser.Read())
            {
                if (rowIndex++ == 0 && options.SkipHeader)
                {
                    continue;
                }
                yield return mapping.Map(parser.Record, rowIndex - 1);
            }
        }
    }
}
