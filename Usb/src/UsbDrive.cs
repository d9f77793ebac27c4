/*
 * Holds one USB drive's name, drive, Vid, Pid and status as read-only values that only the
 * constructors set.
 */
namespace Usb
{
    public class UsbDrive
    {
        public string Name { get; }
        public string Drive { get; }
        public int Vid { get; }
        public int Pid { get; }
        public string Status { get; }

        public UsbDrive(string name, string drive, int vid, int pid, string status) 
        {
            Name = name;
            Drive = drive;
            Vid = vid;
            Pid = pid;
            Status = status;
        }

        /// <summary>
        /// Leaves every property at its default, so the strings are null and Vid and Pid are zero.
        /// </summary>
        public UsbDrive()
        {
        }
        
        /// <summary>
        /// Two drives are equal only when all five properties match. Any other object type,
        /// including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is UsbDrive usbDrive)
            {
                return (Name == usbDrive.Name) && (Drive == usbDrive.Drive) && (Vid == usbDrive.Vid) && (Pid == usbDrive.Pid) && (Status == usbDrive.Status);
            }
            return false;
        }
    }
}
