/*
 * Reads and writes a Database as indented JSON in a file, and deep-copies one by serializing and
 * deserializing it in memory. All three paths share one static settings object built in the static
 * constructor, so dates go through the private converter the same way each time. The converter
 * reads DateTime values by trying fixed formats in turn, and writes them in a single format.
 * Import and Clone then set Location and Format on the result and call
 * RegisterAllCollectionChanges.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace FitTest
{
    public class AF9000 : DataManager
    {
        #region private fields
        private static readonly JsonSerializerSettings m_SerializerSettings;
        #endregion

        #region static constructor
        static AF9000()
        {
            // DateParseHandling.None keeps date-like text as a string; otherwise the reader could
            // hand a DateTime to the string cast in ReadJson, and that cast would throw.
            m_SerializerSettings = new JsonSerializerSettings
            {
                DateParseHandling = DateParseHandling.None,
                Formatting = Formatting.Indented
            };
            // Formats are tried in list order and the first exact match wins, e.g. "10:15" fails
            // both date formats and parses as "HH:mm", taking the current date.
            m_SerializerSettings.Converters.Add(new MultiFormatDateConverter
            {
                DateTimeFormats = new List<string>
                {
                    "yyyy-MM-dd",
                    "yyyy-MM-dd HH:mm:ss",
                    "HH:mm"
                }
            });
        }
        #endregion

        #region base class overrides
        public override Database Import(string filename)
        {
            string af9000JSON = File.ReadAllText(filename);
            Database db = JsonConvert.DeserializeObject<Database>(af9000JSON, m_SerializerSettings);
            db.Location = filename;   // Keep track of where the database came from
            db.Format = "AF9000";
            db.RegisterAllCollectionChanges();
            return db;
        }

        public override void Export(string filename, Database contents)
        {
            // The converter writes every DateTime as "yyyy-MM-dd HH:mm:ss", so a value read as
            // "HH:mm" comes back with a date part.
            string af9000JSON = JsonConvert.SerializeObject(contents, m_SerializerSettings);
            File.WriteAllText(filename, af9000JSON);
        }
        #endregion

        #region public methods
        /// <summary>
        /// The JSON round trip gives a deep copy that shares no objects with the source. Location
        /// and Format are copied explicitly afterward. The copy's lists are watched, as after Import,
        /// and it starts unsaved.
        /// </summary>
        public Database Clone(Database contents, String newName = null)
        {
            // This is 3 steps, 1: export the databse 
            //                  2: create a new database from the export
            //                  3: Common the fields
            string af9000JSON = JsonConvert.SerializeObject(contents, m_SerializerSettings);
            Database newDatabase = JsonConvert.DeserializeObject<Database>(af9000JSON, m_SerializerSettings);
            newDatabase.Location = contents.Location;
            // With a null newName, the copy keeps the name that came through the JSON.
            if (newName != null)
            {
                newDatabase.DatabaseName = newName;
            }
            newDatabase.Format = contents.Format;
            newDatabase.RegisterAllCollectionChanges();
            newDatabase.PendingChanges = true;
            return newDatabase;
        }
        #endregion

        #region private helper classes
        private class MultiFormatDateConverter : JsonConverter
        {
            public List<String> DateTimeFormats { get; set; }

            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(DateTime);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                String fromFile = (String)reader.Value;
                // A blank or whitespace-only string returns null without trying any format.
                if (fromFile.Trim() == "")
                {
                    return null;
                }
                DateTime parsedDate;
                foreach(String format in DateTimeFormats)
                {
                    if (DateTime.TryParseExact(fromFile, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                        return parsedDate;
                }
                // When no format matches, this exception stops the whole Import or Clone.
                throw new JsonException($"Unable to parse \"{fromFile}\" as a date.");
            }

            /// <summary>
            /// DateTime values are written with date and seconds, one of the formats read back.
            /// </summary>
            public override bool CanWrite
            {
                get { return true; }
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
        }
        #endregion
    }
}
