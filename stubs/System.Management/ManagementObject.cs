// Stand-in for WMI (Windows Management Instrumentation), which the System.Management package
// reaches only on Windows. The instances come from the JSON file named by the environment
// variable MANAGEMENT_STANDIN_FILE: an object whose keys are WMI class names and whose values are
// arrays of instances (property name to value).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace System.Management
{
    /// <summary>
    /// One WMI instance: its properties by name, found without regard to case.
    /// </summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> m_Properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            m_Properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null when the instance has no such property.
        /// </summary>
        public object this[string propertyName] => m_Properties.TryGetValue(propertyName, out var value) ? value : null;

        /// <summary>
        /// Every class in the stand-in file, each with its instances. Throws, as WMI does where it
        /// is missing, when the variable is unset or the file can't be read.
        /// </summary>
        internal static Dictionary<string, List<ManagementObject>> LoadRepository()
        {
            string file = Environment.GetEnvironmentVariable("MANAGEMENT_STANDIN_FILE");
            if (string.IsNullOrEmpty(file))
            {
                throw new PlatformNotSupportedException("WMI is not available: MANAGEMENT_STANDIN_FILE is not set.");
            }
            using var document = JsonDocument.Parse(File.ReadAllText(file));
            return document.RootElement.EnumerateObject().ToDictionary(
                cls => cls.Name,
                cls => cls.Value.EnumerateArray()
                    .Select(instance => new ManagementObject(instance.EnumerateObject().ToDictionary(p => p.Name, p => ToValue(p.Value))))
                    .ToList(),
                StringComparer.OrdinalIgnoreCase);
        }

        private static object ToValue(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.String: return value.GetString();
                case JsonValueKind.Number: return value.TryGetInt64(out long l) ? l : value.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Null: return null;
                default: return value.GetRawText();
            }
        }
    }
}
