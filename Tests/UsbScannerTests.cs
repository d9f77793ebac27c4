/*
 * Tests that ScanForDrives lists USB volumes from the WMI data it queries. A JSON description of
 * hubs, disks, partitions and logical disks, plus the links between them, is written to a temp
 * file. MANAGEMENT_STANDIN_FILE is pointed at that file for the scan, then cleared to check the
 * result when no data can be read. The variable is cleared again in finally.
 */
using System;
using System.IO;
using Usb;
using Xunit;

namespace Tests
{
    public class UsbScannerTests
    {
        /// <summary>
        /// Single quotes are turned into double quotes before parsing, so no value may contain an
        /// apostrophe. Each disk links to its partitions, and each partition to a drive letter. A
        /// hub's last DeviceID segment (AA11) matches the serial in the disk's PNPDeviceID
        /// (AA11&amp;0). The root hub carries no VID or PID, CC33 has no hub, and disk 4 has two
        /// partitions.
        /// </summary>
        const string Devices = @"{
  'Win32_USBHub': [
    { 'DeviceID': 'USB\\ROOT_HUB30\\4&1' },
    { 'DeviceID': 'USB\\VID_090C&PID_1000\\AA11' },
    { 'DeviceID': 'USB\\VID_1234&PID_5678\\BB22' },
    { 'DeviceID': 'USB\\VID_0781&PID_5581\\DD44' }
  ],
  'Win32_DiskDrive': [
    { 'DeviceID': '\\\\.\\PHYSICALDRIVE0', 'InterfaceType': 'IDE', 'Model': 'Internal', 'PNPDeviceID': 'IDE\\X\\0' },
    { 'DeviceID': '\\\\.\\PHYSICALDRIVE1', 'InterfaceType': 'USB', 'Model': 'Approved Stick', 'PNPDeviceID': 'USBSTOR\\DISK&VEN_A\\AA11&0' },
    { 'DeviceID': '\\\\.\\PHYSICALDRIVE2', 'InterfaceType': 'USB', 'Model': 'Other Stick', 'PNPDeviceID': 'USBSTOR\\DISK&VEN_B\\BB22&0' },
    { 'DeviceID': '\\\\.\\PHYSICALDRIVE3', 'InterfaceType': 'usb', 'Model': 'Hubless Disk', 'PNPDeviceID': 'USBSTOR\\DISK&VEN_C\\CC33&0' },
    { 'DeviceID': '\\\\.\\PHYSICALDRIVE4', 'InterfaceType': 'USB', 'Model': 'Two Volumes', 'PNPDeviceID': 'USBSTOR\\DISK&VEN_D\\DD44&0' }
  ],
  'Win32_DiskPartition': [
    { 'DeviceID': 'Disk #0, Partition #0' }, { 'DeviceID': 'Disk #1, Partition #0' }, { 'DeviceID': 'Disk #2, Partition #0' },
    { 'DeviceID': 'Disk #3, Partition #0' }, { 'DeviceID': 'Disk #4, Partition #0' }, { 'DeviceID': 'Disk #4, Partition #1' }
  ],
  'Win32_DiskDriveToDiskPartition': [
    { 'Antecedent': '\\\\.\\PHYSICALDRIVE0', 'Dependent': 'Disk #0, Partition #0' },
    { 'Antecedent': '\\\\.\\PHYSICALDRIVE1', 'Dependent': 'Disk #1, Partition #0' },
    { 'Antecedent': '\\\\.\\PHYSICALDRIVE2', 'Dependent': 'Disk #2, Partition #0' },
    { 'Antecedent': '\\\\.\\PHYSICALDRIVE3', 'Dependent': 'Disk #3, Partition #0' },
    { 'Antecedent': '\\\\.\\PHYSICALDRIVE4', 'Dependent': 'Disk #4, Partition #0' },
    { 'Antecedent': '\\\\.\\PHYSICALDRIVE4', 'Dependent': 'Disk #4, Partition #1' }
  ],
  'Win32_LogicalDiskToPartition': [
    { 'Antecedent': 'Disk #0, Partition #0', 'Dependent': 'C:' },
    { 'Antecedent': 'Disk #1, Partition #0', 'Dependent': 'E:' },
    { 'Antecedent': 'Disk #2, Partition #0', 'Dependent': 'F:' },
    { 'Antecedent': 'Disk #3, Partition #0', 'Dependent': 'G:' },
    { 'Antecedent': 'Disk #4, Partition #0', 'Dependent': 'H:' },
    { 'Antecedent': 'Disk #4, Partition #1', 'Dependent': 'I:' }
  ],
  'Win32_LogicalDisk': [
    { 'Name': 'C:', 'Size': 1000, 'FreeSpace': 10 }, { 'Name': 'E:', 'VolumeName': 'STICK', 'Size': 1000, 'FreeSpace': 10 },
    { 'Name': 'F:', 'Size': 1000, 'FreeSpace': 10 }, { 'Name': 'G:', 'Size': 1000, 'FreeSpace': 10 },
    { 'Name': 'H:', 'Size': 1000, 'FreeSpace': 10 }, { 'Name': 'I:', 'Size': 1000, 'FreeSpace': 10 }
  ]
}";

        [Fact]
        public void ScanReportsEachUsbVolumeWithItsHubIdsAndStatus()
        {
            var file = Sample.TempFile(".json");
            // In the verbatim string "\\" is two characters, which JSON reads as one backslash;
            // the stored DeviceID is therefore \\.\PHYSICALDRIVE1.
            File.WriteAllText(file, Devices.Replace('\'', '"'));
            // The variable is process-wide and read at each query, so it must be set before the
            // scan and cleared afterwards.
            Environment.SetEnvironmentVariable("MANAGEMENT_STANDIN_FILE", file);
            try
            {
                // The internal IDE disk is left out and the lowercase "usb" disk is kept. The disk
                // with no matching hub gets VID and PID 0, and the two-partition disk yields one
                // entry per volume. Only the 090C/1000 pair is expected as "Approved".
                Assert.Equal(new[]
                {
                    new UsbDrive("Approved Stick", "E:", 0x090C, 0x1000, "Approved"),
                    new UsbDrive("Other Stick", "F:", 0x1234, 0x5678, "Unapproved"),
                    new UsbDrive("Hubless Disk", "G:", 0, 0, "Unapproved"),
                    new UsbDrive("Two Volumes", "H:", 0x0781, 0x5581, "Unapproved"),
                    new UsbDrive("Two Volumes", "I:", 0x0781, 0x5581, "Unapproved"),
                }, UsbScanner.ScanForDrives());

                // Without WMI the scan comes back empty.
                Environment.SetEnvironmentVariable("MANAGEMENT_STANDIN_FILE", null);
                // With the variable unset, the stub throws PlatformNotSupportedException, so an
                // empty result means ScanForDrives absorbs that failure.
                Assert.Empty(UsbScanner.ScanForDrives());
            }
            finally
            {
                // Clears the variable even if an assertion above failed.
                Environment.SetEnvironmentVariable("MANAGEMENT_STANDIN_FILE", null);
            }
        }
    }
}
