/*
 * Newtonsoft.Json converters for DateTime values held as fixed-format text. The three
 * IsoDateTimeConverter subclasses each pin one format for both reading and writing, while
 * MultiFormatDateConverter reads by trying an ordered list of formats and always writes with the
 * first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FitTest
{
    public class DateTimeConverter_yMdHms : IsoDateTimeConverter { public DateTimeConverter_yMdHms() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss"; } }
    public class DateTimeConverter_yMd : IsoDateTimeConverter { public DateTimeConverter_yMd() { DateTimeFormat = "yyyy-MM-dd"; } }
    public class DateTimeConverter_Hm : IsoDateTimeConverter { public DateTimeConverter_Hm() { DateTimeFormat = "HH:mm"; } }

    public class MultiFormatDateConverter : JsonConverter
    {
        private List<string> _dateTimeFormats = new List<string> { "yyyy-MM-dd HH:mm:ss" };
        /// <summary>
        /// Replaces the default list, and firstFormat becomes the write format.
        /// </summary>
        public MultiFormatDateConverter(string firstFormat, string secondFormat)
        {
            DateTimeFormats = new List<string> { firstFormat, secondFormat };
        }

        /// <summary>
        /// The setter swaps the whole list; WriteJson reads index 0, so the list needs at least one
        /// entry or writing throws ArgumentOutOfRangeException.
        /// </summary>
        public List<string> DateTimeFormats
        {
            get => _dateTimeFormats;
            set => _dateTimeFormats = value;
        }

        /// <summary>
        /// Matches only DateTime?, so a plain DateTime member is not picked up when this converter
        /// sits in a serializer's converter list.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // GetUnderlyingType is non-null only for Nullable<T> targets, so null or empty text
            // becomes null only for DateTime?; for DateTime it fails every format and ends in the
            // JsonException.
            bool isNullable = Nullable.GetUnderlyingType(objectType) != null;

            string s = (string)reader.Value;

            if (isNullable && (String.IsNullOrEmpty(s) || reader.TokenType == JsonToken.Null))
            {
                return null;
            }

            // Formats are tried in list order with the invariant culture and no styles, so leading
            // or trailing whitespace makes a match fail, and the first match wins. With
            // (yyyy-MM-dd HH:mm:ss, yyyy-MM-dd), text with only a date part fails the first format
            // and is taken by the second at midnight.
            foreach (string format in DateTimeFormats)
            {
                if (DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
                {
                    return result;
                }
            }
            // nothing, we failed
            throw new JsonException($"Unable to parse \"{s}\" as a date.");
        }

        public override bool CanWrite => true;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) //Here i am using a default format it doesn't matter
        {
            string resultString;
            // The first format is used even for a value that was read with another, so a date-only
            // value comes back written with a time part.
            string writeFormat = DateTimeFormats[0];

            // Only a boxed DateTime is accepted; a null value reaches the throw with an empty type
            // name in the message.
            if (value is DateTime date)
            {
                resultString = date.ToString(writeFormat, CultureInfo.InvariantCulture);
            }
            else
            {
                throw new JsonSerializationException($"Unexpected value when converting date. Expected DateTime or DateTimeOffset, got {value?.GetType()}.");
            }
            writer.WriteValue(resultString);
        }
    }
}
