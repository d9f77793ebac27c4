/*
 * Lists USB disk drives found through WMI and marks each one approved or unapproved by its Vid/Pid
 * pair. It first reads every Win32_USBHub device ID into a map from instance text to the hex VID_
 * and PID_ values. It then follows each USB Win32_DiskDrive to its volumes and looks up the disk's
 * PNP ID in that map. Any exception ends the scan, and the drives gathered so far are returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;

namespace Usb
{
    public class UsbScanner
    {
        /// <summary>
        /// Each pair is vendor then product ID. Contains below compares tuples by their component
        /// values, so a newly built tuple matches an equal entry here.
        /// </summary>
        public static readonly Tuple<int, int>[] ApprovedDriveVidPids = new Tuple<int, int>[] { Tuple.Create(0x090C, 0x1000), Tuple.Create(0x056E, 0x6043), Tuple.Create(0x18A5, 0x0302) };
        public static readonly string UnapprovedText = "Unapproved";
        public static readonly string ApprovedText = "Approved";

        public static List<UsbDrive> ScanForDrives()
        {
            List<UsbDrive> drives = new List<UsbDrive>();
            try
            {
                // Keyed by the text after the hub device ID's last backslash. For example,
                // "USB\VID_090C&PID_1000\XYZ" gives the key "XYZ" with the value (0x090C, 0x1000).
                // A later hub with the same key overwrites the earlier one.
                Dictionary<string, Tuple<int, int>> hubVidPids = new Dictionary<string, Tuple<int, int>>();
                ManagementClass hubClass = new ManagementClass("Win32_USBHub");
                foreach (ManagementObject hub in hubClass.GetInstances())
                {
                    string hubDeviceId = hub["deviceid"].ToString();
                    Console.WriteLine(hubDeviceId);
                    int lastSlash = hubDeviceId.LastIndexOf('\\');
                    string instanceId = hubDeviceId.Substring(lastSlash + 1);
                    // Writes the slash position and the extracted instance text to the console for
                    // each hub.
                    Console.WriteLine("{0} {1}", lastSlash, instanceId);
                    int vidIndex = hubDeviceId.IndexOf("VID_");
                    // Takes exactly the four characters after "VID_" and parses them as hex. A hub
                    // whose text does not parse is skipped.
                    string vidText = hubDeviceId.Substring(vidIndex + "VID_".Length, 4);
                    if (!int.TryParse(vidText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var vid))
                    {
                        continue;
                    }
                    int pidIndex = hubDeviceId.IndexOf("PID_");
                    string pidText = hubDeviceId.Substring(pidIndex + "PID_".Length, 4);
                    // A hub whose PID text does not parse is left out of the map without affecting
                    // the other hubs.
                    if (int.TryParse(pidText, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var pid))
                    {
                        hubVidPids[instanceId] = new Tuple<int, int>(vid, pid);
                    }
                }

                ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE InterfaceType='USB'");
                foreach (ManagementObject disk in diskSearcher.Get())
                {
                    string deviceId = disk["DeviceID"].ToString();
                    string drive = "";
                    // Walks from the disk to its partitions and then to their logical disks. A
                    // disk with none adds nothing, and a disk with several volumes adds one entry
                    // per volume.
                    ManagementObjectSearcher partitionSearcher = new ManagementObjectSearcher($"associators of {{Win32_DiskDrive.DeviceID='{deviceId}'}} where AssocClass = Win32_DiskDriveToDiskPartition");
                    foreach (ManagementObject partition in partitionSearcher.Get())
                    {
                        ManagementObjectSearcher logicalDiskSearcher = new ManagementObjectSearcher($"associators of {{Win32_DiskPartition.DeviceID='{partition["DeviceID"]}'}} where AssocClass = Win32_LogicalDiskToPartition");
                        foreach (ManagementObject logicalDisk in logicalDiskSearcher.Get())
                        {
                            // Looks up the logical disk again by name, and that Name becomes the
                            // Drive value.
                            ManagementObjectSearcher volumeSearcher = new ManagementObjectSearcher($"select * from Win32_LogicalDisk where Name='{logicalDisk["Name"]}'");
                            foreach (ManagementObject volume in volumeSearcher.Get())
                            {
                                drive = volume["Name"].ToString();

                                string model = (string) disk["Model"];
                                string pnpDeviceID = (string) disk["PNPDeviceID"];
                                // Cuts the PNP ID to its last segment and then to the text before
                                // the first '&', so "...\ABC123&0" becomes "ABC123", the same form
                                // used for hub keys.
                                int pnpLastSlash = pnpDeviceID.LastIndexOf('\\');
                                string diskInstanceId = pnpDeviceID.Substring(pnpLastSlash + 1);
                                int ampersand = diskInstanceId.IndexOf('&');
                                if (ampersand >= 0)
                                {
                                    diskInstanceId = diskInstanceId.Substring(0, ampersand);
                                }
                                if (hubVidPids.ContainsKey(diskInstanceId))
                                {
                                    string status;
                                    Tuple<int, int> vidPid = hubVidPids[diskInstanceId];
                                    if (ApprovedDriveVidPids.Contains(vidPid))
                                    {
                                        status = ApprovedText;
                                    }
                                    else
                                    {
                                        status = UnapprovedText;
                                    }
                                    drives.Add(new UsbDrive(model, drive, vidPid.Item1, vidPid.Item2, status));
                                }
                                else
                                {
                                    // A disk with no matching hub gets zero for Vid and Pid and is
                                    // always unapproved.
                                    drives.Add(new UsbDrive(model, drive, 0, 0, UnapprovedText));
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return drives;
        }
    }
}
