/*
 * Holds a single stored version number for the database file.
 */
#nullable disable

namespace Taldetra
{
    public partial class DbInfo
    {
        public long DbVersion { get; set; }
    }
}
