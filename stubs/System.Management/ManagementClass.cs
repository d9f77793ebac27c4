// Stand-in for WMI's System.Management off Windows: see ManagementObject.cs for where the
// instances come from.
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// One WMI class, by name.
    /// </summary>
    public class ManagementClass
    {
        private readonly string m_ClassName;

        public ManagementClass(string className)
        {
            m_ClassName = className;
        }

        /// <summary>
        /// All instances of the class; none when the file does not name it.
        /// </summary>
        public IEnumerable<ManagementObject> GetInstances()
        {
            return ManagementObject.LoadRepository().TryGetValue(m_ClassName, out var instances) ? instances : new List<ManagementObject>();
        }
    }
}
