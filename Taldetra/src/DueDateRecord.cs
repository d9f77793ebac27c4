/*
 * Holds one person-and-mask due date row with no Id column; DueDate and Inactive stay as raw byte
 * arrays.
 */
#nullable disable

namespace Taldetra
{
    public partial class DueDateRecord
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string IdNumber { get; set; }
        public string Company { get; set; }
        public string MaskDescription { get; set; }
        public byte[] DueDate { get; set; }
        public byte[] Inactive { get; set; }
    }
}
