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
        /// Contains on this array relies on Tuple value equality, so a freshly built (vid, pid)
        /// pair matches an entry holding the same numbers.
        /// </summary>
        public static readonly Tuple<int, int>[] ApprovedDriveVidPids = new Tuple<int, int>[] { Tuple.Create(0x090C, 0x1000), Tuple.Create(0x056E, 0x6043), Tuple.Create(0x18A5, 0x0302) };
        public static readonly string UnapprovedText = "Unapproved";
        public static readonly string ApprovedText = "Approved";

        public static List<UsbDrive> ScanForDrives()
        {
            List<UsbDrive> list = new List<UsbDrive>();
            try
            {
                // Maps the last segment of each hub's device ID to its parsed vendor and product
                // IDs; a later hub with the same segment overwrites the earlier one.
                Dictionary<string, Tuple<int, int>> dictionary = new Dictionary<string, Tuple<int, int>>();
                ManagementClass managementClass = new ManagementClass("Win32_USBHub");
                foreach (ManagementObject item in managementClass.GetInstances())
                {
                    string text = item["deviceid"].ToString();
                    Console.WriteLine(text);
                    int num = text.LastIndexOf('\\');
                    string text2 = text.Substring(num + 1, text.Length - (num + 1));
                    Console.WriteLine("{0} {1}", num, text2);
                    int num2 = text.IndexOf("VID_");
                    // Takes exactly four hex digits after "VID_", e.g. "090C" parses to 2316; a
                    // hub whose digits don't parse is skipped.
                    string text3 = text.Substring(num2 + "VID_".Length, num2 + "VID_".Length + 4 - (num2 + "VID_".Length));
                    if (!int.TryParse(text3, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result))
                    {
                        continue;
                    }
                    int num3 = text.IndexOf("PID_");
                    string value = text.Substring(num3 + "PID_".Length, num3 + "PID_".Length + 4 - (num3 + "PID_".Length));
                    if (int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var result2))
                    {
                        dictionary[text2] = new Tuple<int, int>(result, result2);
                    }
                }

                // Walks disk to partitions to logical disks, so a disk with several volumes yields
                // one entry per drive letter.
                ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE InterfaceType='USB'");
                foreach (ManagementObject item2 in managementObjectSearcher.Get())
                {
                    string deviceId = item2["DeviceID"].ToString();
                    string Drive = "";
                    string VolumeName = "";
                    ManagementObjectSearcher managementObjectSearcher2 = new ManagementObjectSearcher($"associators of {{Win32_DiskDrive.DeviceID='{item2["DeviceID"]}'}} where AssocClass = Win32_DiskDriveToDiskPartition");
                    foreach (ManagementObject item3 in managementObjectSearcher2.Get())
                    {
                        ManagementObjectSearcher managementObjectSearcher3 = new ManagementObjectSearcher($"associators of {{Win32_DiskPartition.DeviceID='{item3["DeviceID"]}'}} where AssocClass = Win32_LogicalDiskToPartition");
                        foreach (ManagementObject item4 in managementObjectSearcher3.Get())
                        {
                            ManagementObjectSearcher managementObjectSearcher4 = new ManagementObjectSearcher($"select * from Win32_LogicalDisk where Name='{item4["Name"]}'");
                            foreach (ManagementObject item5 in managementObjectSearcher4.Get())
                            {
                                Drive = item5["Name"].ToString();

                                if (item5["VolumeName"] != null)
                                    VolumeName = item5["VolumeName"].ToString();

                                char c = Drive[0];
                                string text4 = VolumeName;
                                string manufacturer = (string) item2["Manufacturer"];
                                string mediaType = (string) item2["MediaType"];
                                string model = (string) item2["Model"];
                                string pnpDeviceID = (string) item2["PNPDeviceID"];
                                long totalSize = Convert.ToInt64(item5["Size"]);
                                long freeSpace = Convert.ToInt64(item5["FreeSpace"]);
                                int num4 = pnpDeviceID.LastIndexOf('\\');
                                string deviceId2 = pnpDeviceID.Substring(num4 + 1, pnpDeviceID.Length - (num4 + 1));
                                int num5 = deviceId2.IndexOf('&');
                                // Cuts from the first '&' on, e.g. "ABC123&0" becomes "ABC123", so
                                // the segment can match a hub key.
                                if (!(num5 < 0))
                                {
                                    deviceId2 = deviceId2.Substring(0, num5 - 0);
                                }
                                if (dictionary.ContainsKey(deviceId2))
                                {
                                    string str;
                                    Tuple<int, int> tuple = dictionary[deviceId2];
                                    if (ApprovedDriveVidPids.Contains(tuple))
                                    {
                                        str = ApprovedText;
                                    }
                                    else
                                    {
                                        str = UnapprovedText;
                                    }
                                    list.Add(new UsbDrive(model, Drive, tuple.Item1, tuple.Item2, str));
                                }
                                else
                                {
                                    // A drive with no matching hub gets IDs 0 and is always
                                    // unapproved.
                                    list.Add(new UsbDrive(model, Drive, 0, 0, UnapprovedText));
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Any exception ends the scan silently, so the list may hold only the drives found
            // before it.
            return list;
        }
    }
}
