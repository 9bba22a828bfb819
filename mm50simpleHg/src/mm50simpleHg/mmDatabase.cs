/*
 * Converts raw database cell values to .NET types and back again. mmSqlConvert parses each value
 * through its ToString form and falls back to DateTime.MinValue or zero when parsing fails; its
 * nullable variants map DBNull to null. mmDbValue turns DateTime.MinValue and empty nullables back
 * into DBNull.Value, so MinValue acts as the "no date" marker in both directions.
 */
using System;
using System.Data.SqlClient;
namespace mm50simpleHg
{
    public class mmDatabase
    {
        public class mmSqlConvert
        {
            /// <summary>
            /// 日付に変換する。変換できない場合は DateTime.MinValue
            /// </summary>
            public static DateTime sqlCDate(object v)
            {
                    DateTime d = new DateTime();
                    // A DBNull gives an empty string, which fails to parse and so returns
                    // MinValue. A plain C# null throws here instead.
                    string str = v.ToString();
                    if (DateTime.TryParse(str, out d))
                    {
                        return d;
                    }
                    return DateTime.MinValue;
            }
            public static int? sqlCInt_Nullable(object v)
            {

                return v is DBNull ? (int?)null : mm50simple.mm40Database.sqlCInt(v);
            }
            public static decimal? sqlCDecimal_Nullable(object v)
            {

                return v is DBNull ? (decimal?)null : sqlCDecimal(v);
            }
            public static decimal? sqlCDecimal_Nullable(string s)
            {

                // Only the exact empty string becomes null. A blank " " goes on to sqlCDecimal,
                // fails TryParse, and yields 0 rather than null. A null string throws.
                return s.Equals("") ? (decimal?)null : sqlCDecimal(s);
            }
            public static double sqlCDouble(object v)
            {
                double r = 0;
                string str = v.ToString();
                return double.TryParse(str, out r) ? r : 0;
            }
            public static decimal sqlCDecimal(object v)
            {
                Decimal r = new decimal();
                string str = v.ToString();
                // TryParse uses the current culture, so decimal and group separators follow the
                // thread's settings.
                return Decimal.TryParse(str, out r) ? r : decimal.Zero;
            }

        }
        public abstract class mmDbValue
        {
            public static object dbValue(DateTime dd)
            {
                // The time of day is dropped, so only the date part reaches the database.
                return (dd == DateTime.MinValue) ? DBNull.Value : (object)dd.Date;
            }
            public static object dbValue(decimal? v)
            {
                return v.HasValue ? (object)v.Value : DBNull.Value;

            }
            public static object dbValue(int? v)
            {
                return v.HasValue ? (object)v.Value : DBNull.Value;

            }
        }
    }
}
