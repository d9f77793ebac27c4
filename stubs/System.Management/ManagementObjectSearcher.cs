// Stand-in for WMI's System.Management off Windows: see ManagementObject.cs for where the
// instances come from.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Answers two WQL forms: "SELECT * FROM Class WHERE Prop='value'" and
    /// "associators of {Class.Key='value'} where AssocClass = AssocClass". Association instances
    /// hold "Antecedent" and "Dependent", each the key of one end: DeviceID, or Name for
    /// Win32_LogicalDisk.
    /// </summary>
    public class ManagementObjectSearcher
    {
        private static readonly Regex SelectQuery = new Regex(@"^\s*select\s+\*\s+from\s+(\w+)\s+where\s+(\w+)\s*=\s*'([^']*)'\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex AssociatorsQuery = new Regex(@"^\s*associators\s+of\s+\{(\w+)\.(\w+)\s*=\s*'([^']*)'\}\s+where\s+AssocClass\s*=\s*(\w+)\s*$", RegexOptions.IgnoreCase);

        private readonly string m_Query;

        public ManagementObjectSearcher(string query)
        {
            m_Query = query;
        }

        public IEnumerable<ManagementObject> Get()
        {
            var repository = ManagementObject.LoadRepository();
            List<ManagementObject> InstancesOf(string cls) => repository.TryGetValue(cls, out var list) ? list : new List<ManagementObject>();

            Match select = SelectQuery.Match(m_Query);
            if (select.Success)
            {
                return InstancesOf(select.Groups[1].Value).Where(o => Matches(o[select.Groups[2].Value], select.Groups[3].Value)).ToList();
            }

            Match associators = AssociatorsQuery.Match(m_Query);
            if (associators.Success)
            {
                string sourceClass = associators.Groups[1].Value;
                string key = associators.Groups[3].Value;
                string assocClass = associators.Groups[4].Value;
                var otherEnds = InstancesOf(assocClass)
                    .SelectMany(a => Matches(a["Antecedent"], key) ? new[] { a["Dependent"] } : Matches(a["Dependent"], key) ? new[] { a["Antecedent"] } : new object[0])
                    .Select(end => end?.ToString())
                    .ToList();
                // The other end is found by searching every class except the source and
                // association classes for a matching DeviceID or Name, whereas WMI follows the
                // association's typed references.
                return repository
                    .Where(cls => !cls.Key.Equals(sourceClass, StringComparison.OrdinalIgnoreCase) && !cls.Key.Equals(assocClass, StringComparison.OrdinalIgnoreCase))
                    .SelectMany(cls => cls.Value.Where(o => otherEnds.Any(end => Matches(o[KeyOf(cls.Key)], end))))
                    .ToList();
            }

            // Any other query throws here, unlike System.Management, which passes the query text
            // to WMI to evaluate.
            throw new ArgumentException("Unsupported query: " + m_Query);
        }

        private static string KeyOf(string className) => className.Equals("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase) ? "Name" : "DeviceID";

        private static bool Matches(object value, string text) => value != null && string.Equals(value.ToString(), text, StringComparison.OrdinalIgnoreCase);
    }
}
