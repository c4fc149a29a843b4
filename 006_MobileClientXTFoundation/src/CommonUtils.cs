/*
 * Gathers static helpers a Windows desktop client shares: WMI, registry and power-API queries that
 * describe the machine and feed a cached MD5 hardware fingerprint; hex, MD5, AES and RSA-signature
 * routines; GDI+ and WPF image conversion and resizing; file, XML and zip helpers; TCP, SMTP, HTTP
 * and NTP networking; and command-line parsing. Shared state lives in static fields: the
 * fingerprint cache, the clock offset from SetExternalTime, the type cache and the parsed
 * command-line values. ParseCommandLine should run before the directory getters, since
 * GetUserSettingsDirectory prefers CommandLine_UserDirectory and the per-user folders hang beneath
 * it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;
using CommandLine;
using Ionic.Zip;
using MobileClientXT.Foundation.Extensions;
using Microsoft.Win32;
using NLog;
using DriveInfo = System.IO.DriveInfo;
using Brushes = System.Windows.Media.Brushes;
using Rectangle = System.Drawing.Rectangle;
using System.Security.Principal;
using Application = System.Windows.Application;

#endregion Using Directives

namespace MobileClientXT.Foundation
{
    /// <summary>
    /// Every public member is static; the two private instance methods DisposeImage and
    /// DeepLoadObject need an instance, which no static member of the class creates.
    /// </summary>
    public class CommonUtils
    {
        //http://support.microsoft.com/kb/262680
        //core OS functionality
        [DllImport("powrprof.dll")]
        public static extern uint PowerGetActiveScheme(IntPtr UserRootPowerKey, ref IntPtr ActivePolicyGuid);

        /// <summary>
        /// Reads the AC (plugged-in) index of one power setting into the last ref argument;
        /// GetACValue ignores the returned status code, so a failed read leaves the 0 it passed in.
        /// </summary>
        [DllImport("powrprof.dll", CharSet = CharSet.Unicode)]
        public static extern uint PowerReadACValueIndex(IntPtr RootPowerKey, ref Guid SchemeGuid, ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref uint AcValueIndex);

        /// <summary>
        /// The DC (battery) counterpart of PowerReadACValueIndex; its last parameter carries the AC
        /// name but receives the DC index.
        /// </summary>
        [DllImport("powrprof.dll", CharSet = CharSet.Unicode)]
        public static extern uint PowerReadDCValueIndex(IntPtr RootPowerKey, ref Guid SchemeGuid, ref Guid SubGroupOfPowerSettingsGuid, ref Guid PowerSettingGuid, ref uint AcValueIndex);


        /// <summary>
        /// Cache for GetHardwareFingerprint, shared by every caller in the process; it is filled on
        /// the first call and rebuilt only when empty or when force is passed, because building it
        /// runs at least eighteen WMI enumerations.
        /// </summary>
        private static string fingerprint = null;

        /// <summary>
        /// Returns the runtime OS version string with a bitness suffix taken from the Architecture
        /// property of the CPU0 WMI instance: 0 appends " (32 Bit)", 9 appends " (64 Bit)", and any
        /// other code appends nothing. The suffix describes the processor, not the process, so a
        /// 32-bit process on a 64-bit CPU still reports 64 Bit.
        /// </summary>
        public static string GetOsVersion()
        {
            var osVersion = Environment.OSVersion.VersionString;
            try
            {
                var managementObject = new ManagementObject("Win32_Processor.DeviceID='CPU0'");
                var val = (UInt16)managementObject["Architecture"];
                managementObject.Dispose();
                switch (val)
                {
                    case 0:
                        osVersion += " (32 Bit)";
                        break;
                    case 9:
                        osVersion += " (64 Bit)";
                        break;
                }
            }
            catch
            {
                // Reached when CPU0 cannot be queried or its value is not a UInt16; only a code is
                // logged and the version string comes back without suffix.
                logger.Info("20150826093337");
            }
            return osVersion;
        }

        public static string GetScreenResolution()
        {
            // Produces text such as "1920*1080" from WPF's primary-screen size, which is in
            // device-independent units rather than pixels, so at 150 % display scaling a
            // 1920-pixel-wide screen reports 1280.
            return System.Windows.SystemParameters.PrimaryScreenWidth + "*" + System.Windows.SystemParameters.PrimaryScreenHeight;
        }

        public static bool IsOrientationPortrait()
        {
            // A square screen counts as landscape, since only a strictly greater height returns
            // true.
            return System.Windows.SystemParameters.PrimaryScreenHeight > System.Windows.SystemParameters.PrimaryScreenWidth;
        }

        /// <summary>
        /// Builds one line of processor details: first the processor and logical-core counts from
        /// Win32_ComputerSystem, then the manufacturer, name, description and clock speeds of CPU0
        /// placed in front of them. If the first query fails the placeholder text from the start is
        /// returned; if only the CPU0 part fails, the counts alone are returned.
        /// </summary>
        public static string GetProcessorInfo()
        {
            var result = "ProzessorInfo";
            try
            {
                var mc = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");
                // Aggregate starts from an empty string and appends one count segment per
                // computer-system instance WMI returns.
                result = mc.Get().Cast<ManagementBaseObject>().Aggregate("", (current, item) => current + (" #Anzahl: " + item["NumberOfProcessors"] + " Kerne: " + item["NumberOfLogicalProcessors"] + " "));

                // Single Processor Info
                var managementObject = new ManagementObject("Win32_Processor.DeviceID='CPU0'");
                // WMI gives clock speeds in MHz and they are divided by 1000.0, so a
                // CurrentClockSpeed of 2400 prints as 2.4; the count string built above ends up at
                // the tail.
                result = "Hersteller: " + (string)managementObject["Manufacturer"]
                         + " Name: " + (string)managementObject["Name"]
                         + " Beschreibung: " + (string)managementObject["Description"]
                         + " CurrentSpeed: " + ((UInt32)managementObject["CurrentClockSpeed"]) / 1000.0
                         + " MaxSpeed: " + ((UInt32)managementObject["MaxClockSpeed"]) / 1000.0
                         + result;
                managementObject.Dispose();
            }
            catch (Exception)
            {
                // Any WMI or cast failure lands here; the result then holds whatever was last
                // assigned, as described on the method.
                logger.Info("20180118083412");
            }

            return result;
        }

        /// <summary>
        /// Concatenates free and total physical memory and total and free virtual memory from
        /// Win32_OperatingSystem; WMI reports these in kilobytes, so the numbers are printed
        /// unchanged with a KB label. An empty string comes back when the query fails before the
        /// first instance.
        /// </summary>
        public static string GetMemoryInfo()
        {
            var result = "";
            try
            {
                var mc = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                // The loop variable holds an operating-system instance despite its name; one set
                // of four values is appended per instance.
                foreach (var disk in mc.Get())
                {
                    result += string.Format(" Total Free Memory: {0}KB", disk["FreePhysicalMemory"]);
                    result += string.Format(" Total Visible Memory: {0}KB", disk["TotalVisibleMemorySize"]);
                    result += string.Format(" Total Virtual Memory: {0}KB", disk["TotalVirtualMemorySize"]);
                    result += string.Format(" Available Virtual Memory {0}KB: ", disk["FreeVirtualMemory"]);
                }
            }
            catch (Exception)
            {
                logger.Info("20150826093531");
            }
            return result;
        }

        /// <summary>
        /// Reads the system-wide "Available Bytes" counter and converts it to megabytes: 3 221 225
        /// 472 bytes divided by 1 048 576 give 3072. A fresh counter object is created on every
        /// call.
        /// </summary>
        public static float GetFreeMemoryInMB()
        {
            var perfCounter = new System.Diagnostics.PerformanceCounter("Memory", "Available Bytes");
            return perfCounter.NextValue() / (1024 * 1024);
        }

        /// <summary>
        /// Picks the drive whose root name equals the path's root: "C:\data\db" has root "C:\" and
        /// matches drive "C:\". The long division runs before the float conversion, so 5 500 000
        /// free bytes give 5. Relative paths have an empty root and UNC roots match no drive name,
        /// so both return 0.
        /// </summary>
        public static float GetFreeDiskSpaceInMb(string basePath)
        {
            var drives = DriveInfo.GetDrives();
            float retVal = 0;
            foreach (var d in drives.Where(d => d.Name == Path.GetPathRoot(basePath)))
            {
                retVal = d.AvailableFreeSpace / (1024 * 1024);
            }
            return retVal;
        }

        /// <summary>
        /// Lists each video controller WMI reports with its name, current mode description and
        /// processor; an empty string means the query failed or found none.
        /// </summary>
        public static string GetGraphicsInfo()
        {
            var result = "";
            try
            {
                var mc = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController");
                foreach (var disk in mc.Get())
                    result += " Display: " + disk["Name"] + " Mode: " + disk["VideoModeDescription"] + " Adapter: " + disk["VideoProcessor"] + " ";
            }
            catch (Exception)
            {
                logger.Info("20150826093641");
            }
            return result;
        }

        public static string GetDeviceInfo()
        {
            var result = "";
            try
            {
                var mc = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
                // One segment per computer-system instance with the Caption, or the Name when the
                // Caption is empty, followed by manufacturer, model and system type. A null
                // Caption makes ToString throw, and the catch then leaves the result empty, since
                // the Aggregate never completed its assignment.
                result = mc.Get().Cast<ManagementObject>().Aggregate(result, (current, item) => current + (" Device: " + (string.IsNullOrEmpty(item["Caption"].ToString()) ? item["Name"] : item["Caption"]) + ", Model: " + item["Manufacturer"] + " " + item["Model"] + " " + item["SystemType"]));
            }
            catch (Exception)
            {
                logger.Info("20150910101452");
            }
            return result;
        }

        /// <summary>
        /// Writes a report of every network adapter to the console: description with an underline,
        /// type, MAC address, status, and numbered DHCP, gateway, DNS and WINS server lists.
        /// Nothing is returned; failures only log a code.
        /// </summary>
        public static void Network()
        {
            try
            {
                var nics = NetworkInterface.GetAllNetworkInterfaces();
                Console.WriteLine(@"Anzahl an Netzwerkkarten : {0}", nics.Length);
                foreach (var adapter in nics)
                {
                    var adapterProperties = adapter.GetIPProperties();
                    Console.WriteLine();
                    Console.WriteLine(adapter.Description);
                    Console.WriteLine(string.Empty.PadLeft(adapter.Description.Length, '='));
                    Console.WriteLine("Interface Typ: {0}", adapter.NetworkInterfaceType);
                    Console.WriteLine("Physikalische Adresse: {0}", adapter.GetPhysicalAddress().ToString());
                    Console.WriteLine("Betriebsstatus: {0}", adapter.OperationalStatus);
                    var count = 1;
                    Console.WriteLine(@"DHCP:");
                    foreach (var dhcpAddress in adapterProperties.DhcpServerAddresses)
                        Console.WriteLine("{1}. dhcpAddresse: {0}", dhcpAddress, count++);
                    // The counter is reset before each address list so every list is numbered from
                    // 1 again.
                    count = 1;
                    Console.WriteLine(@"Gateway:");
                    foreach (var gatewayAddress in adapterProperties.GatewayAddresses)
                        Console.WriteLine("{1}. gatewayAddresse: {0}", gatewayAddress.Address, count++);
                    count = 1;
                    Console.WriteLine(@"DNS");
                    foreach (var dnsAddress in adapterProperties.DnsAddresses)
                        Console.WriteLine("{1}. dnsAddresse: {0}", dnsAddress, count++);
                    count = 1;
                    Console.WriteLine(@"WinsServer:");
                    foreach (var winsServerAddress in adapterProperties.WinsServersAddresses)
                        Console.WriteLine("{1}. winsServerAddresse: {0}", winsServerAddress, count++);
                    Console.WriteLine(string.Empty.PadLeft(adapter.Description.Length, '_'));
                }
            }
            catch (Exception)
            {
                logger.Info("20150826093803");
            }
        }

        public static string GetGateway(string ip = null)
        {
            string result = null;
            try
            {
                var nics = NetworkInterface.GetAllNetworkInterfaces();
                foreach (var d in nics)
                {
                    if (d.OperationalStatus != OperationalStatus.Up)
                        continue;
                    var prop = d.GetIPProperties();
                    foreach (var gateway in prop.GatewayAddresses)
                    {
                        result = gateway.Address.ToString();
                        // An ip without a dot gives LastIndexOf −1 and so an empty prefix, which
                        // every address starts with, so the first gateway found is returned.
                        if (!string.IsNullOrEmpty(ip) && result.StartsWith(ip.Substring(0, ip.LastIndexOf(".", StringComparison.Ordinal) + 1)))
                            return result;
                    }
                }
            }
            catch (Exception)
            {
                // A failure while enumerating returns the last gateway assigned before it, or
                // null.
                logger.Info("20150826093803");
            }
            return result;
        }

        public static string GetIpAddress()
        {
            // Resolves the machine's own host name and returns the first entry of its address
            // list; an empty list makes the index throw to the caller.
            var hostInfo = Dns.GetHostByName(Dns.GetHostName());
            var ipAddress = hostInfo.AddressList[0];
            return ipAddress.ToString();
        }

        /// <summary>
        /// Labels each hardware component, joins them with newlines and hashes the ASCII bytes,
        /// giving 32 lower-case hex characters through ToHexString. Encoding.ASCII turns non-ASCII
        /// characters in WMI values into '?', so such values still hash consistently. A component
        /// WMI cannot supply contributes empty text, and the hash changes whenever any component's
        /// text changes.
        /// </summary>
        public static string GetHardwareFingerprint(bool force = false)
        {
            if (string.IsNullOrEmpty(fingerprint) || force)
                fingerprint = GetMd5(
                    "CPU >> " + CpuId() + "\n" +
                    "BIOS >> " + BiosId() + "\n" +
                    "BASE >> " + BaseId() + "\n" +
                    "DISK >> " + DiskId() + "\n" +
                    "VIDEO >> " + VideoId() + "\n" +
                    "MAC >> " + MacId());
            return (fingerprint);
        }

        /// <summary>
        /// Returns the first instance's value of wmiProperty as text, or "" when there is none.
        /// When wmiMustBeTrue is given, only instances whose property of that name prints as "True"
        /// are considered, as MacId does with IPEnabled. An instance whose wanted value cannot be
        /// read, for example because it is null, is skipped and the next one tried.
        /// </summary>
        private static string Identifier(string wmiClass, string wmiProperty, string wmiMustBeTrue = null)
        {
            string result = "";
            try
            {
                var mc = new ManagementClass(wmiClass);
                var moc = mc.GetInstances();
                foreach (var mo in moc)
                {
                    // A null value in the filter property makes ToString throw out of the loop
                    // into the outer catch, which ends the search with an empty result.
                    if (wmiMustBeTrue == null || mo[wmiMustBeTrue].ToString() == "True")
                    {
                        //Only get the first one
                        if (result == "")
                        {
                            try
                            {
                                result = mo[wmiProperty].ToString();
                                break;
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from connecting to WMI or enumerating land here; the code and the
                // exception are logged and "" is returned.
                logger.Error("20150819165029");
                logger.Error(e);
            }
            // Every lookup, found or empty, is logged at debug level with class, property and
            // value, so the fingerprint inputs can be traced in the log.
            logger.Debug("HardwareInfo: Class {0}, Property {1}: {2}", wmiClass, wmiProperty, result);
            return result;
        }

        /// <summary>
        /// A UniqueId or ProcessorId is used on its own, while the name or manufacturer path
        /// appends the max clock speed directly, so the result reads like a model string ending in
        /// "2400".
        /// </summary>
        private static string CpuId()
        {
            //Uses first CPU identifier available in order of preference
            //Don't get all identifiers, as it is very time consuming
            string retVal = Identifier("Win32_Processor", "UniqueId");
            if (retVal == "") //If no UniqueID, use ProcessorID
            {
                retVal = Identifier("Win32_Processor", "ProcessorId");
                if (retVal == "") //If no ProcessorId, use Name
                {
                    retVal = Identifier("Win32_Processor", "Name");
                    if (retVal == "") //If no Name, use Manufacturer
                    {
                        retVal = Identifier("Win32_Processor", "Manufacturer");
                    }
                    //Add clock speed for extra security
                    retVal += Identifier("Win32_Processor", "MaxClockSpeed");
                }
            }
            return retVal;
        }

        //BIOS Identifier
        private static string BiosId()
        {
            // Joins six properties of the first Win32_BIOS instance with no separator; missing
            // ones add nothing, and each term is its own WMI enumeration.
            return (Identifier("Win32_BIOS", "Manufacturer")
                    + Identifier("Win32_BIOS", "SMBIOSBIOSVersion")
                    + Identifier("Win32_BIOS", "IdentificationCode")
                    + Identifier("Win32_BIOS", "SerialNumber")
                    + Identifier("Win32_BIOS", "ReleaseDate")
                    + Identifier("Win32_BIOS", "Version"));
        }

        //Main physical hard drive ID
        private static string DiskId()
        {
            // Reads four properties of the first disk WMI lists; Signature and TotalHeads are
            // numbers converted to text and appended without separator.
            return (Identifier("Win32_DiskDrive", "Model")
                    + Identifier("Win32_DiskDrive", "Manufacturer")
                    + Identifier("Win32_DiskDrive", "Signature")
                    + Identifier("Win32_DiskDrive", "TotalHeads"));
        }

        //Motherboard ID
        private static string BaseId()
        {
            // Four baseboard properties joined without separator; a board reporting an empty
            // serial number still contributes its model, manufacturer and name.
            return (Identifier("Win32_BaseBoard", "Model")
                    + Identifier("Win32_BaseBoard", "Manufacturer")
                    + Identifier("Win32_BaseBoard", "Name")
                    + Identifier("Win32_BaseBoard", "SerialNumber"));
        }

        //Primary video controller ID
        private static string VideoId()
        {
            // Includes the driver version, so updating the graphics driver changes this part and
            // therefore the whole fingerprint.
            return (Identifier("Win32_VideoController", "DriverVersion")
                    + Identifier("Win32_VideoController", "Name"));
        }

        //First enabled network card ID
        private static string MacId()
        {
            // Only adapters whose IPEnabled prints as "True" are considered, so the MAC comes from
            // the first such adapter; without one the part is empty.
            return (Identifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled"));
        }

        // https://msdn.microsoft.com/en-us/library/hh925568(v=vs.110).aspx
        public static string GetInstalledDotNetVersions()
        {
            // Lists each subkey of the framework setup key followed by its Client and Full version
            // and release and a " | " separator, such as "v4 (Client version: …, release: …) (Full
            // version: …, release: …) | ". Without the key the result is empty; registry errors
            // are logged and the partial text is returned.
            var result = "";
            try
            {
                var ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP");
                if (ndpKey != null)
                    foreach (var versionKeyName in ndpKey.GetSubKeyNames())
                    {
                        result += versionKeyName;
                        result += GetNdpInfoForSubkey(ndpKey.OpenSubKey(versionKeyName + @"\Client"), "Client");
                        result += GetNdpInfoForSubkey(ndpKey.OpenSubKey(versionKeyName + @"\Full"), "Full");
                        result += " | ";
                    }
            }
            catch (Exception e)
            {
                logger.Error("20150819165212");
                logger.Error(e);
            }
            return result;
        }

        /// <summary>
        /// A missing subkey adds nothing; a missing value prints as empty, because GetValue returns
        /// null and null concatenates as "".
        /// </summary>
        private static string GetNdpInfoForSubkey(RegistryKey key, string name)
        {
            var result = "";
            if (key != null)
            {
                result = " (" + name + " version: " + key.GetValue("Version")
                         + ", release: " + key.GetValue("Release") + ")";
            }
            return result;
        }

        /// <summary>
        /// Appends "Manufacturer: …, Model: … " for each computer-system instance; on failure a
        /// code is logged and the partial text returned.
        /// </summary>
        public static string GetDeviceManufacturerAndModel()
        {
            var result = "";
            try
            {
                var query = new SelectQuery("Select * from Win32_ComputerSystem");
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject info in searcher.Get())
                    {
                        // Get() reloads the instance's properties from WMI before they are read.
                        info.Get();
                        result += string.Format("Manufacturer: {0}, Model: {1} ", info["Manufacturer"], info["Model"]);
                    }
                }
            }
            catch
            {
                logger.Info("20180201100844");
            }
            return result;
        }

        /// <summary>
        /// True only when the active power scheme sets the console-lock setting to 1 on AC power
        /// and on DC power. The &amp;&amp; skips the DC read when AC is not 1, and a failed read
        /// leaves 0, which counts as off.
        /// </summary>
        public static bool GetIsDeviceLockSreenEnabled()
        {
            // The GUID to get/set asking for password on screen resume.
            var currentId = GetActiveSchemeGuid();
            return GetACValue(currentId, SUB_NONE, CONSOLELOCK) == 1 && GetDCValue(currentId, SUB_NONE, CONSOLELOCK) == 1;
        }

        //get the currently active power scheme, ands its GUID
        private static Guid GetActiveSchemeGuid()
        {
            // PowerGetActiveScheme writes into activePolicyGuid a pointer to a GUID it allocated;
            // the GUID is then copied out of that memory.
            var activePolicyGuid = IntPtr.Zero;
            PowerGetActiveScheme(IntPtr.Zero, ref activePolicyGuid);

            // Marshal.PtrToStructure(IntPtr, object) fills an existing object and needs a class
            // with formatted layout, which is why the Guid is wrapped in GuidClass.
            var guid = new GuidClass();
            Marshal.PtrToStructure(activePolicyGuid, guid);

            var currentId = guid.Value;
            return currentId;
        }

        //Get the current value set for the setting.
        private static uint GetACValue(Guid scheme, Guid subgroup, Guid setting)
        {
            uint value = 0;
            PowerReadACValueIndex(IntPtr.Zero, ref scheme, ref subgroup, ref setting, ref value);
            return value;
        }

        //Get the current value set for the setting.
        private static uint GetDCValue(Guid scheme, Guid subgroup, Guid setting)
        {
            uint value = 0;
            PowerReadDCValueIndex(IntPtr.Zero, ref scheme, ref subgroup, ref setting, ref value);
            return value;
        }

        #region Hex

        /// <summary>
        /// Checks only the decimal digits 0–9; the two letter ranges are tested below and
        /// IsValidHexChar combines all three.
        /// </summary>
        public static bool IsValidHexDigit(char digit)
        {
            return digit >= '0' && digit <= '9';
        }

        public static bool IsValidLowerCaseHexLetter(char letter)
        {
            return letter >= 'a' && letter <= 'f';
        }

        public static bool IsValidUpperCaseHexLetter(char letter)
        {
            return letter >= 'A' && letter <= 'F';
        }

        public static bool IsValidHexChar(char hexChar)
        {
            return IsValidHexDigit(hexChar) || IsValidLowerCaseHexLetter(hexChar) || IsValidUpperCaseHexLetter(hexChar);
        }

        /// <summary>
        /// Accepts leading spaces, an optional "0x" or "0X" prefix, and then at least one hex
        /// character with nothing else after it: "  0x1F" and "abc" pass, while "0x", "   ", "1 F"
        /// and "0x1G" fail. Null or empty input is false.
        /// </summary>
        public static bool IsValidHexString(string hexString)
        {
            if (hexString == null || hexString.Length == 0)
                return false;
            var i = 0;
            for (; i < hexString.Length; i++)
                if (hexString[i] != ' ')
                    break;
            if (i >= hexString.Length)
                return false;
            // The prefix can only be present when at least two characters remain after the spaces;
            // a lone "0" is read as a digit.
            if (hexString.Length - i >= 2)
            {
                var first = hexString[i];
                var second = hexString[i + 1];
                if (first == '0' && (second == 'x' || second == 'X'))
                    i += 2;
            }
            // Rejects a string that consists of the prefix alone.
            if (i >= hexString.Length)
                return false;
            while (i < hexString.Length)
            {
                char c = hexString[i++];
                if (!IsValidHexChar(c))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a digit or either-case letter to its value 0–15, for example 'c' and 'C' both to
        /// 12; anything else throws FormatException.
        /// </summary>
        public static byte ToByte(char hexDigit)
        {
            if (IsValidHexDigit(hexDigit))
                return (byte)(hexDigit - '0');
            if (IsValidLowerCaseHexLetter(hexDigit))
                return (byte)(hexDigit - 'a' + 0xa);
            if (IsValidUpperCaseHexLetter(hexDigit))
                return (byte)(hexDigit - 'A' + 0xa);
            throw new FormatException("Is not a valid hexDigit.");
        }

        /// <summary>
        /// The left digit becomes the high nibble: 'A' and 'F' give 0xA0 | 0x0F = 0xAF, which is
        /// 175.
        /// </summary>
        public static byte ToByte(char leftHexDigit, char rightHexDigit)
        {
            return (byte)((ToByte(leftHexDigit) << 4) | ToByte(rightHexDigit));
        }

        /// <summary>
        /// Parses the same leading-space and "0x" syntax as IsValidHexString into bytes, reading
        /// pairs of digits as high and low nibble. When the string's length is odd, the first digit
        /// forms a byte on its own: "ABC" gives 0x0A, 0xBC and "0x1F2" gives 0x01, 0xF2. Null
        /// throws ArgumentNullException; empty, blank or prefix-only input returns an empty array.
        /// </summary>
        public static byte[] ToBytes(string hexString)
        {
            if (hexString == null)
                throw new ArgumentNullException("hexString");
            if (hexString.Length == 0)
                return new byte[0];
            try
            {
                var i = 0;
                for (; i < hexString.Length; i++)
                    if (hexString[i] != ' ')
                        break;
                if (i >= hexString.Length)
                    return new byte[0];
                if (hexString.Length - i >= 2)
                {
                    var first = hexString[i];
                    var second = hexString[i + 1];
                    if (first == '0' && (second == 'x' || second == 'X'))
                        i += 2;
                }
                if (i >= hexString.Length)
                    return new byte[0];
                // Parity is taken from the whole string's length; the two-character "0x" prefix
                // leaves it unchanged, so "0x1F2" and "1F2" are both odd.
                var odd = (hexString.Length & 1) == 1;
                var resultLength = (hexString.Length - i) >> 1;
                if (odd)
                    resultLength++;
                var result = new byte[resultLength];
                var j = 0;
                if (odd)
                    result[j++] = ToByte(hexString[i++]);
                while (i < hexString.Length)
                    result[j++] = ToByte(hexString[i++], hexString[i++]);
                return result;
            }
            catch (Exception e)
            {
                // Bad digits and reads past the end both surface as FormatException, with the
                // original exception kept as inner exception.
                throw new FormatException("Is not a valid hex string.", e);
            }
        }

        /// <summary>
        /// Produces lower-case letters, so 11 gives 'b'; values outside 0–15 throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static char ToHexChar(int value)
        {
            if (value >= 0 && value <= 9)
                return (char)(value + '0');
            if (value > 9 && value <= 0xf)
                return (char)(value + 'a' - 0xa);
            throw new ArgumentOutOfRangeException("value", value, "valid range: 0 <= value <= 15");
        }

        /// <summary>
        /// Two lower-case hex characters per byte, high nibble first: { 0x0A, 0xFF } becomes "0aff"
        /// and an empty array "". The loop runs over output characters and consumes one input byte
        /// per pair.
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            if (bytes == null)
                throw new ArgumentNullException("bytes");
            var chars = new char[bytes.Length << 1];
            int i = 0, j = 0;
            while (i < chars.Length)
            {
                var b = bytes[j++];
                chars[i++] = ToHexChar((b >> 4) & 0x0F);
                chars[i++] = ToHexChar(b & 0x0F);
            }
            return new string(chars);
        }

        /// <summary>
        /// Normalizes rather than validates: after leading spaces and an optional "0x" are skipped,
        /// every non-hex character is dropped instead of rejected, so " 0x1g F" becomes "1F". Null
        /// throws; empty input is returned as is; blank or prefix-only input gives "".
        /// </summary>
        public static string ValidateHexString(string hexString)
        {
            if (hexString == null)
                throw new ArgumentNullException("hexString");
            if (hexString.Length == 0)
                return hexString;
            var i = 0;
            for (; i < hexString.Length; i++)
                if (hexString[i] != ' ')
                    break;
            if (i >= hexString.Length)
                return string.Empty;
            if (hexString.Length - i >= 2)
            {
                var first = hexString[i];
                var second = hexString[i + 1];
                if (first == '0' && (second == 'x' || second == 'X'))
                    i += 2;
            }
            if (i >= hexString.Length)
                return string.Empty;
            var result = new StringBuilder(hexString.Length - i);
            while (i < hexString.Length)
            {
                char c = hexString[i++];
                if (IsValidHexChar(c))
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Writes upper-case hex with a dash after every second byte except at the end: { 0x01,
        /// 0x02, 0xAB } gives "0102-AB" and four bytes give "0102-0304". Each nibble is written
        /// separately, so 0x05 appears as "05".
        /// </summary>
        public static string ToFormatedHexString(byte[] bytes)
        {
            var result = string.Empty;
            for (var i = 0; i < bytes.Length; i++)
            {
                var b = bytes[i];
                var lowNibble = b & 15;
                var highNibble = (b >> 4) & 15;
                if (highNibble > 9)
                    result += ((char)(highNibble - 10 + 'A')).ToString();
                else
                    result += highNibble.ToString();
                if (lowNibble > 9)
                    result += ((char)(lowNibble - 10 + 'A')).ToString();
                else
                    result += lowNibble.ToString();
                if ((i + 1) != bytes.Length && ((i + 1) % 2) == 0)
                    result += "-";
            }
            return result;
        }

        #endregion Hex

        //Get bitmap size of file
        public static long GetMemorySize(object obj)
        {
            // Measures the length of a BinaryFormatter serialization of the object graph, type
            // metadata included, rather than its size in memory; null counts as 0. A type that
            // cannot be serialized throws, which is logged and rethrown.
            if (obj == null)
                return 0;
            try
            {
                using (var f = new MemoryStream())
                {
                    var bf = new BinaryFormatter();
                    bf.Serialize(f, obj);

                    return f.Length;
                }
            }
            catch (Exception e)
            {
                logger.Error("Die Bildgröße konnte nicht berechnet werden. " + e.Message);
                throw;
            }
        }

        //Get bitmap size of file
        public static long GetFileSize(string path)
        {
            // Returns the file length in whole kilobytes, truncated: 1500 bytes give 1 and
            // anything under 1024 gives 0. The shared read open lets other readers keep the file
            // open; errors such as a missing file are logged and rethrown.
            try
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return fs.Length / 1024;
                }
            }
            catch (Exception e)
            {
                logger.Error("Die Dateigröße konnte nicht berechnet werden. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Reads the whole file through ReadFully; the stream is closed on return.
        /// </summary>
        public static byte[] ReadFileBytes(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                return ReadFully(fs);
        }

        /// <summary>
        /// Copies a stream into a byte array in 16 KB chunks until Read returns 0. The position is
        /// applied only to seekable streams, so network or crypto streams are read from where they
        /// stand, while a seekable stream is rewound to position, 0 by default, even if the caller
        /// had moved it on.
        /// </summary>
        public static byte[] ReadFully(Stream input, long position = 0)
        {
            if (input.CanSeek)
                input.Position = position;
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    ms.Write(buffer, 0, read);
                return ms.ToArray();
            }
        }

        #region Images

        /// <summary>
        /// The decoded image is copied into a second Bitmap before the file stream closes, because
        /// a GDI+ Bitmap built from a stream needs that stream for its lifetime; the copy has no
        /// such tie, so the file is released afterward.
        /// </summary>
        public static Bitmap GetBitmap(string path)
        {
            //https://msdn.microsoft.com/en-us/library/windows/apps/cc764508.aspx
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    using (var loaded = new Bitmap(fs))
                        return new Bitmap(loaded);
                }
                catch (Exception e)
                {
                    logger.Error("Das Bild konnte nicht geladen werden. " + e.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Bridges WPF to GDI+ by encoding the source as PNG into memory and building a Bitmap from
        /// that stream. The MemoryStream stays open, which the Bitmap needs since GDI+ keeps
        /// reading from its source stream.
        /// </summary>
        public static Bitmap GetBitmap(BitmapSource source)
        {
            try
            {
                var outStream = new MemoryStream();
                BitmapEncoder enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(source));
                enc.Save(outStream);
                outStream.Flush();
                var bitmap = new Bitmap(outStream); // Convert to bitmap

                return bitmap;
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht geladen werden. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Decoding errors are logged and rethrown to the caller.
        /// </summary>
        public static Bitmap GetBitmapFromByteArray(byte[] source)
        {
            try
            {
                using (var ms = new MemoryStream(source))
                    return new Bitmap(ms);
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht geladen werden. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Fits the image into desiredWidth × desiredHeight keeping its aspect ratio, or stretches
        /// it to exactly that size when keepRatio is false. Despite their names, newHeight carries
        /// the output width and newWidth the output height, as the Bitmap constructor call shows.
        /// Null input returns null, and images can be enlarged as well as shrunk.
        /// </summary>
        public static Bitmap Resize(Bitmap image, int desiredWidth, int desiredHeight, bool keepRatio = true)
        {
            if (image == null)
                return null;

            // The ratio is width over height, so a 400 × 200 image gives 2.
            var ratio = (double)image.Width / image.Height;

            var tempWidth = (int)(desiredWidth / ratio);
            var tempHeight = (int)(desiredHeight * ratio);

            var newWidth = desiredHeight;
            var newHeight = desiredWidth;

            // For 400 × 200 into 200 × 200: tempWidth = 200 / 2 = 100 and tempHeight = 200 · 2 =
            // 400; only the second test holds, so the output is 200 wide and 100 high. For 200 ×
            // 400, tempWidth is 400 and tempHeight 100, only the first test holds, and the output
            // is 100 wide and 200 high.
            if (keepRatio)
            {
                if (tempWidth > desiredHeight)
                {
                    newWidth = desiredHeight;
                    newHeight = tempHeight;
                }
                if (tempHeight > desiredWidth)
                {
                    newWidth = tempWidth;
                    newHeight = desiredWidth;
                }
            }

            var result = new Bitmap(newHeight, newWidth);
            using (var g = Graphics.FromImage(result))
                g.DrawImage(image, 0, 0, newHeight, newWidth);

            return result;
        }

        /// <summary>
        /// Target orientations for RotateFlip; standard leaves the image as it is.
        /// </summary>
        public enum ImageOrientation
        {
            standard,
            portrait,
            landscape, upsideDown, mirror,
            left90, right90
        }

        //http://www.bobpowell.net/rotateimage.aspx
        public static Image RotateFlip(Image image, ImageOrientation desiredFormat)
        {
            // Rotates or mirrors in place and returns the same instance. portrait and landscape
            // act only when needed: a 400 × 300 image is turned 90° clockwise for portrait but
            // left alone for landscape. upsideDown, mirror, left90 and right90 apply every time,
            // so a second call undoes or doubles the effect.
            switch (desiredFormat)
            {
                case ImageOrientation.portrait:
                    if (image.Width > image.Height)
                        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;

                case ImageOrientation.landscape:
                    // Landscape turns a taller image 90° counter-clockwise, the opposite direction
                    // from portrait.
                    if (image.Height > image.Width)
                        image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;

                case ImageOrientation.upsideDown:
                    image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;

                case ImageOrientation.mirror:
                    image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;

                case ImageOrientation.left90:
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;

                case ImageOrientation.right90:
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                default:
                    return image;
            }
            return image;
        }

        //Remove Exif orientation tag and adjust image orientation to its EXIF data if adjustImage is true
        public static Image RemoveOrientationProperty(Image image, bool adjustImage = false)
        {
            // Tag 0x0112 is the EXIF orientation named in the comment above; images without it
            // come back untouched.
            if (image.PropertyIdList.Contains(0x0112))
            {
                if (adjustImage)
                {
                    // Only the first byte of the tag's value is read; cases 1–8 map each
                    // orientation code to a RotateFlipType, for example 6 to a 90° clockwise turn
                    // and 3 to a 180° turn, and other codes leave the pixels alone.
                    int orientationValue = image.GetPropertyItem(0x0112).Value[0];
                    switch (orientationValue)
                    {
                        case 1: // No rotation required.
                            break;
                        case 2:
                            image.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            break;
                        case 3:
                            image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;
                        case 4:
                            image.RotateFlip(RotateFlipType.Rotate180FlipX);
                            break;
                        case 5:
                            image.RotateFlip(RotateFlipType.Rotate90FlipX);
                            break;
                        case 6:
                            image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;
                        case 7:
                            image.RotateFlip(RotateFlipType.Rotate270FlipX);
                            break;
                        case 8:
                            image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;
                    }
                }
                // The tag is removed whether or not the pixels were turned, so viewers that honor
                // EXIF orientation do not rotate a corrected image a second time.
                image.RemovePropertyItem(0x0112);
            }

            return image;
        }

        /// <summary>
        /// Encodes as JPEG at the GDI+ default quality; null returns null.
        /// </summary>
        public static byte[] GetBytesFromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            var fs = new MemoryStream();
            bitmap.Save(fs, ImageFormat.Jpeg);
            return fs.ToArray();
        }

        /// <summary>
        /// Decodes only the first frame with OnLoad caching, so all pixels are read before the file
        /// stream closes and the file is not locked afterward. Freezing makes the result read-only
        /// and usable from threads other than the creating one.
        /// </summary>
        public static BitmapSource GetBitmapSource(string path)
        {
            BitmapSource bitmap = null;
            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var decoder = BitmapDecoder.Create(fileStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                if (decoder.Frames.Count > 0) bitmap = decoder.Frames[0];
                bitmap.Freeze();
            }
            return bitmap;
        }

        /// <summary>
        ///     Create a BitmapSource from a Bitmap
        /// </summary>
        /// <param name="bitmap">Input Bitmap</param>
        /// <param name="format">Image format to convert to</param>
        /// <returns>Converted BitmapSource</returns>
        public static BitmapSource GetBitmapSource(Bitmap bitmap, ImageFormat format = null)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }
            // With no dispatcher to marshal to, null is returned before any encoding happens.
            if (Application.Current.Dispatcher == null)
            {
                return null; // Is it possible?
            }

            try
            {
                // Save to a memory stream...
                using (var ms = new MemoryStream())
                {
                    // Default to png...
                    if (format == null)
                    {
                        format = ImageFormat.Png;
                    }

                    // PNG, the default, keeps alpha and is lossless; any other ImageFormat is
                    // handed to GDI+ unchanged.
                    bitmap.Save(ms, format);

                    // Rewind the stream...
                    ms.Seek(0, SeekOrigin.Begin);

                    // Bitmap was created on a different thread so needs to by Frozen...
                    //https://msdn.microsoft.com/en-us/library/ee665769.aspx
                    if (UIUtils.InvokeRequired)
                        return (BitmapSource)Application.Current.Dispatcher.Invoke(new Func<Stream, BitmapSource>(GetBitmapSourceFromBitmap), DispatcherPriority.Normal, ms);
                    // On the UI thread the decode runs directly; on both paths the stream is still
                    // open, since the using block closes it only after the frozen copy exists.
                    return GetBitmapSourceFromBitmap(ms);
                }
            }
            catch (Exception)
            {
                // Any failure in saving or decoding yields null without being logged.
                return null;
            }
        }

        /// <summary>
        /// Loads the file with DecodePixelWidth when resizedWidth is non-zero; with only the width
        /// set, WPF scales the height to keep the aspect ratio and decodes at the smaller size,
        /// saving memory. Empty paths, missing files and zero-length files return null. OnLoad
        /// reads the file during EndInit so it is not held open.
        /// </summary>
        public static BitmapSource GetBitmapSourceCustomWidth(string path, int resizedWidth = 0)
        {
            if (!string.IsNullOrEmpty(path))
            {
                var f = new FileInfo(path);
                if (f.Exists && f.Length > 0)
                {
                    var img = new BitmapImage();
                    img.BeginInit();

                    if (resizedWidth != 0)
                        img.DecodePixelWidth = resizedWidth;

                    img.CacheOption = BitmapCacheOption.OnLoad;
                    img.UriSource = new System.Uri(f.FullName);
                    img.EndInit();
                    return img;
                }
            }
            return null;
        }

        private static BitmapSource GetBitmapSourceFromBitmap(Stream stream)
        {
            // OnLoad decodes the whole stream here, and Single() throws unless the stream holds
            // exactly one frame, as the single image written by GetBitmapSource does.
            var bitmapDecoder = BitmapDecoder.Create(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);

            // This will disconnect the stream from the image completely...
            var writable = new WriteableBitmap(bitmapDecoder.Frames.Single());
            // Freezing lets a bitmap created on the dispatcher thread be handed back to a worker
            // thread.
            writable.Freeze();

            return writable;
        }

        /// <summary>
        /// Builds a BitmapImage straight from a URI, such as a pack URI to an embedded resource; a
        /// malformed URI or a load error thrown by the constructor returns null.
        /// </summary>
        public static BitmapSource GetBitmapSourceFromResource(string uri)
        {
            try
            {
                return new BitmapImage(new System.Uri(uri));
            }
            catch (Exception)
            {
                return null; // Is it possible?
            }
        }

        /// <summary>
        /// Encodes the single frame as JPEG at the default quality; any alpha in the source is
        /// lost, since JPEG has no alpha channel.
        /// </summary>
        public static byte[] GetBytesFromBitmapSource(BitmapSource source)
        {
            var ms = new MemoryStream();
            var encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            encoder.Save(ms);

            return ms.ToArray();
        }

        /// <summary>
        /// A null source is ignored; otherwise it is wrapped in a frame and passed to
        /// SaveImageSource, which may shrink it to fit sizeInBytes.
        /// </summary>
        public static void SaveBitmapSource(string path, BitmapSource source, long sizeInBytes = 0)
        {
            if (source == null)
                return;
            SaveImageSource(path, BitmapFrame.Create(source), sizeInBytes);
        }

        /// <summary>
        /// Builds a new frame from source and thumbnail that carries a copy of the metadata, the
        /// source's own by default, with a fixed text written at one EXIF query path. Working on a
        /// clone is needed because metadata taken from a decoded frame can be frozen and refuse
        /// changes. Color contexts come from the source when it is a BitmapFrame and none were
        /// passed.
        /// </summary>
        public static BitmapFrame SetMobilMetadata(BitmapSource source, BitmapSource thumbnail, BitmapMetadata metadata = null, ReadOnlyCollection<ColorContext> colorContexts = null)
        {
            if (metadata == null)
                metadata = (BitmapMetadata)source.Metadata;

            if (colorContexts == null && (source is BitmapFrame frame))
                colorContexts = frame.ColorContexts;

            var clonedMetadata = metadata.Clone();
            clonedMetadata.SetQuery("/app1/ifd/exif:{uint=37500}", "Image resize by GALSANIA Mobile XT _ Medatada copied from original");

            return BitmapFrame.Create(source, thumbnail, clonedMetadata, colorContexts);
        }

        /// <summary>
        /// Inverts colors by flipping every bit of each 32-bit pixel, so each 8-bit channel value v
        /// becomes 255 − v; the stride of 4 × width and one int per pixel treat the data as 32 bits
        /// per pixel. Errors are logged and rethrown.
        /// </summary>
        public static BitmapSource InvertBitmapSource(BitmapSource bitmapSource)
        {
            try
            {
                var bitmap = new WriteableBitmap(bitmapSource);
                var h = bitmap.PixelHeight;
                var w = bitmap.PixelWidth;
                var pixels = new int[w * h];
                var step = 4 * w;
                bitmap.CopyPixels(pixels, step, 0);

                for (var i = 0; i < pixels.Length; i++)
                    pixels[i] = ~pixels[i];

                // The inverted pixels are written back over the whole WriteableBitmap copy,
                // leaving the input source unchanged.
                bitmap.WritePixels(new System.Windows.Int32Rect(0, 0, w, h), pixels, step, 0);
                return bitmap;
            }
            catch (Exception e)
            {
                logger.Error("The image could not be inverted. " + e.Message);
                throw;
            }
        }

        public static BitmapSource RotateBitmapSource(BitmapSource source, double degree)
        {
            try
            {
                // CachedBitmap with OnLoad decodes the source once so the TransformedBitmap does
                // not go back to it for pixels. TransformedBitmap accepts only rotations in steps
                // of 90°; other angles throw, which is logged and rethrown. Null passes through
                // unchanged.
                if (source != null)
                    source = new TransformedBitmap(new CachedBitmap(source, BitmapCreateOptions.None, BitmapCacheOption.OnLoad), new RotateTransform(degree));
                return source;
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht rotiert werden. " + e.Message);
                throw;
            }
        }

        public static BitmapSource GrayScaleBitmapSource(BitmapSource source)
        {
            try
            {
                if (source != null)
                    source = new FormatConvertedBitmap(source, PixelFormats.Gray8, BitmapPalettes.Gray256, 1);
                return source;
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht ergrauen... " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Goes through GetBitmapSource, so the result is the file's first frame, fully loaded and
        /// with the file already closed.
        /// </summary>
        public static BitmapFrame GetBitmapFrame(string path)
        {
            return BitmapFrame.Create(GetBitmapSource(path));
        }

        public static BitmapFrame GetBitmapFrame(byte[] pictureBuffer)
        {
            try
            {
                // The stream can be disposed on return because GetBitmapFrame(Stream) decodes with
                // OnLoad, after which the frame no longer needs it.
                using (var streamPhoto = new MemoryStream(pictureBuffer))
                    return GetBitmapFrame(streamPhoto);
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht geladen werden. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns only the first frame; the stream is read immediately and left open for the
        /// caller to close.
        /// </summary>
        public static BitmapFrame GetBitmapFrame(Stream streamPhoto)
        {
            try
            {
                var decoder = BitmapDecoder.Create(streamPhoto, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                return decoder.Frames[0];
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht gelesen werden. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Decodes bytes into a BitmapImage at an optional target size: only width or only height
        /// keeps the aspect ratio, both stretch to exactly that size. OnLoad makes EndInit read the
        /// entire stream, so the using block may dispose it before the image is returned.
        /// </summary>
        public static BitmapSource GetBitmapSource(byte[] dataBytes, int? width = null, int? height = null)
        {
            using (var stream = new MemoryStream(dataBytes))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                if (width.HasValue) { image.DecodePixelWidth = width.Value; }
                if (height.HasValue) { image.DecodePixelHeight = height.Value; }
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }

        /// <summary>
        /// Loads the named assembly file from the application directory and returns its embedded
        /// resource as a frame; psResourceName must be the full manifest name. A missing resource
        /// returns null, while a missing assembly file makes LoadFile throw.
        /// </summary>
        public static BitmapFrame GetBitmapFrameFromResource(string psAssemblyName, string psResourceName)
        {
            var assembly = Assembly.LoadFile(Path.Combine(GetApplicationDirectory(), psAssemblyName));
            var bitmapStream = assembly.GetManifestResourceStream(psResourceName);
            return bitmapStream != null ? BitmapFrame.Create(bitmapStream) : null;
        }

        /// <summary>
        /// Null whenever GetBitmapSourceCustomWidth finds no usable file.
        /// </summary>
        public static BitmapFrame GetBitmapFrameCustomWidth(string path, int decodeWidth = 0)
        {
            var source = GetBitmapSourceCustomWidth(path, decodeWidth);
            if (source != null)
                return BitmapFrame.Create(source);
            return null;
        }

        /// <summary>
        /// Writes the frame as PNG whatever the file extension, after an optional shrink: with
        /// sizeInBytes above 0, FastResize scales it down until its PNG encoding fits that many
        /// bytes. A null frame, null path or empty path does nothing, and the file is opened
        /// exclusively while writing.
        /// </summary>
        public static void SaveImageSource(string path, BitmapFrame frame, long sizeInBytes = 0)
        {
            if (frame == null)
                return;

            if (path == null || path.Equals(string.Empty))
                return;

            if (sizeInBytes > 0)
                frame = FastResize(frame, sizeInBytes, true);

            using (var fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
            {
                BitmapEncoder enc = new PngBitmapEncoder();
                enc.Frames.Add(frame);
                enc.Save(fs);
            }
        }

        //Set JPEG Quality
        public static byte[] EncodePicture(BitmapFrame picture, int jpegLevel = 75)
        {
            // Encodes one frame as JPEG, where a higher quality level means better quality and
            // larger output, 75 by default. The bytes are copied out with ToArray before the
            // stream is disposed; errors are logged and rethrown.
            using (var stream = new MemoryStream())
            {
                try
                {
                    var encoder = new JpegBitmapEncoder { QualityLevel = jpegLevel };
                    encoder.Frames.Add(picture);
                    encoder.Save(stream);
                    return stream.ToArray();
                }
                catch (Exception e)
                {
                    logger.Error("Das Bild konnte nicht umgerechnet werden. " + e.Message);
                    throw;
                }
            }
        }

        public static byte[] SetPictureQuality(byte[] picture, int jpegLevel = 75)
        {
            // Re-encodes only for levels 1–99; 0, 100 and out-of-range values return the input
            // array itself, so 100 gives back the same bytes without decoding them.
            if (jpegLevel > 0 && jpegLevel < 100)
                return EncodePicture(GetBitmapFrame(picture), jpegLevel);
            return picture;
        }

        /// <summary>
        /// Shrinks a frame in one of two modes. Without isMemorySize, maxImageSize is the longest
        /// allowed side in pixels and one uniform scale is applied. With isMemorySize it is a byte
        /// budget, and scale factors 1, 0.9, 0.8 and so on (steps = 10) are tried until the PNG
        /// encoding fits. Errors are logged and rethrown.
        /// </summary>
        public static BitmapFrame FastResize(BitmapFrame picture, long maxImageSize, bool isMemorySize = false, int steps = 10)
        {
            try
            {
                double factor = 1;
                if (!isMemorySize)
                {
                    // A picture within the limit on both sides is returned as is, not copied.
                    if (picture.PixelWidth <= maxImageSize && picture.PixelHeight <= maxImageSize)
                        return picture;

                    // 4000 × 3000 with a limit of 1000 gives factor 1000 / 4000 = 0.25 and a 1000
                    // × 750 result; scaling by the longer side keeps both sides within the limit.
                    if (picture.PixelWidth > picture.PixelHeight)
                        factor = (double)maxImageSize / picture.PixelWidth;
                    else
                        factor = (double)maxImageSize / picture.PixelHeight;

                    var scaledBitmapper = new TransformedBitmap(picture, new ScaleTransform(factor, factor));
                    var returnValue = BitmapFrame.Create(scaledBitmapper);
                    // Freezing makes this result usable across threads.
                    returnValue.Freeze();
                    return returnValue;
                }

                // Each attempt builds a full scaled bitmap and PNG-encodes it to measure, so a
                // large picture needing many steps costs one encode per step.
                var step = 1d / steps;
                while (factor > 0)
                {
                    var scaledBitmap = new TransformedBitmap(picture, new ScaleTransform(factor, factor));
                    var size = GetBitmapFrameMemorySize(BitmapFrame.Create(scaledBitmap));
                    // GetBitmapFrameMemorySize returns kilobytes while maxImageSize is in bytes,
                    // hence the factor 1024.
                    if (size * 1024 <= maxImageSize)
                        return BitmapFrame.Create(scaledBitmap);
                    factor -= step;
                }
            }
            catch (Exception e)
            {
                logger.Error("Das Bild konnte nicht angepasst werden. " + e.Message);
                throw;
            }
            return picture;
        }

        /// <summary>
        /// Returns the PNG-encoded size in whole kilobytes, truncated, which is what FastResize
        /// compares; null counts as 0, and encoder errors are logged and rethrown.
        /// </summary>
        public static long GetBitmapFrameMemorySize(BitmapFrame obj)
        {
            if (obj == null)
                return 0;
            try
            {
                using (Stream s = new MemoryStream())
                {
                    BitmapEncoder enc = new PngBitmapEncoder();
                    enc.Frames.Add(obj);
                    enc.Save(s);
                    return s.Length / 1024;
                }
            }
            catch (Exception e)
            {
                logger.Error("Bildgröße konnte nicht berechnet werden. " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Private instance helper that swaps the image's stream source for a one-byte stream and
        /// clears its URI, swallowing any exception the setters raise.
        /// </summary>
        private void DisposeImage(BitmapImage image)
        {
            if (image != null)
            {
                try
                {
                    using (var ms = new MemoryStream(new byte[1]))
                    {
                        image.StreamSource = ms;
                        image.UriSource = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// True only for files GDI+ decodes as JPEG; other image types, unreadable files and
        /// missing paths all give false. The image is disposed right away, which releases the file.
        /// </summary>
        public static bool IsImage(string imagePath)
        {
            try
            {
                using (var newImage = Image.FromFile(imagePath))
                    return newImage.RawFormat.Equals(ImageFormat.Jpeg);
            }
            catch
            {
                // ignored
            }
            return false;
        }

        #endregion Images

        #region Internet and Emails

        /// <summary>
        /// Downloads a URL as text and returns it behind a fixed prefix and marker lines:
        /// "Ergebnis: \nResponse stream receivedHTML...\r\n", the body, then "\n". The body is
        /// decoded as UTF-8 in chunks of 256 characters regardless of the charset the server
        /// declares. Request errors propagate to the caller.
        /// </summary>
        public static string PageToString(string url)
        {
            var result = "Ergebnis: ";

            //http://msdn.microsoft.com/en-us/library/456dfw4f(v=vs.110).aspx
            var request = WebRequest.Create(url);

            //http://msdn.microsoft.com/en-us/library/system.net.webresponse(v=vs.110).aspx
            var response = request.GetResponse();

            //http://msdn.microsoft.com/en-us/library/78b6ywd4(v=vs.110).aspx
            var dataStream = response.GetResponseStream();
            var enc = Encoding.GetEncoding("utf-8");
            //http://msdn.microsoft.com/en-us/library/system.io.streamreader(v=vs.110).aspx
            var reader = new StreamReader(dataStream, enc);

            result += "\nResponse stream received";

            var read = new Char[256];
            var count = reader.Read(read, 0, 256);
            result += "HTML...\r\n";
            while (count > 0)
            {
                var str = new String(read, 0, count);
                result += str;
                count = reader.Read(read, 0, 256);
            }
            result += "\n";
            // Cleanup the streams and the response.
            reader.Close();
            response.Close();
            return result;
        }

        /// <summary>
        /// Reads the whole response body into a byte array; ReadFully's position has no effect,
        /// because HTTP response streams cannot seek. Errors propagate.
        /// </summary>
        public static byte[] PageToByte(string url)
        {
            var request = WebRequest.Create(url);
            var response = request.GetResponse();

            var data = ReadFully(response.GetResponseStream());

            response.Close();
            return data;
        }

        public static Dictionary<string, string> GetHTTPResponseHeaders(string url)
        {
            var request = WebRequest.Create(url);
            var response = request.GetResponse();

            // Maps each header name to its value; for a header sent several times the collection's
            // indexer joins the values with commas, so one key can hold a list.
            var headers = response.Headers.Cast<string>().ToDictionary(headerKey => headerKey, headerKey => response.Headers[headerKey]);

            response.Close();
            return headers;
        }

        //https://msdn.microsoft.com/en-us/library/m2hk7ycx(v=vs.110).aspx
        public static string UrlEncode(string dataPartOfAddress)
        {
            // Encodes with UTF-8, turning a space into '+' and a character such as 'ä' into its
            // percent-encoded UTF-8 bytes "%c3%a4".
            return HttpUtility.UrlEncode(dataPartOfAddress, Encoding.UTF8);
        }

        /// <summary>
        /// Sends a plain-text mail synchronously through a fixed SMTP host with the given or
        /// default account, optionally attaching one file as an octet stream. The attachment's
        /// disposition carries the file's creation, write and access times, name and size. The 300
        /// 000 ms timeout is five minutes; send errors propagate to the caller.
        /// </summary>
        public static void SendMail(string recipient, string subject, string body, string attachmentFilename, string username = "mobileclient@mail.example", string password = "<SMTP_PASSWORD>")
        {
            var client = new SmtpClient();
            var credentials = new NetworkCredential(username, password);
            var message = new MailMessage();
            // The account name doubles as the sender address, so username must be a valid e-mail
            // address.
            var addressFrom = new MailAddress(username, "GALSANIA Mobil XT");

            client.Host = "smtp.1und1.de";
            client.UseDefaultCredentials = false;
            client.Credentials = credentials;
            client.Timeout = 300000;

            message.From = addressFrom;
            message.Subject = subject;
            message.IsBodyHtml = false;
            message.Body = body;
            message.To.Add(recipient);
            // A null filename sends the message without attachment; a path that does not exist
            // makes the Attachment constructor throw.
            if (attachmentFilename != null)
            {
                var attachment = new Attachment(attachmentFilename, "application/octet-stream");
                var disposition = attachment.ContentDisposition;
                disposition.CreationDate = System.IO.File.GetCreationTime(attachmentFilename);
                disposition.ModificationDate = System.IO.File.GetLastWriteTime(attachmentFilename);
                disposition.ReadDate = System.IO.File.GetLastAccessTime(attachmentFilename);
                disposition.FileName = Path.GetFileName(attachmentFilename);
                disposition.Size = new FileInfo(attachmentFilename).Length;
                disposition.DispositionType = DispositionTypeNames.Attachment;
                message.Attachments.Add(attachment);
            }

            logger.Info(string.Format("Sending Email {0} to {1} ", subject, recipient));

            client.Send(message);
        }

        //http://icodeit.ru/post/csharp/10-tcp-listen-socket-via-taskcompletionsource.aspx
        public static async Task<bool> SendDataTcpAsync(byte[] data, string address, CancellationToken ct, int port = 6276)
        {
            // Connects, writes data in slices the size of the client's ReceiveBufferSize setting
            // and returns true once all were written: with a setting of 8 192 bytes, 20 000 bytes
            // go out as 8 192, 8 192 and 3 616. Cancellation between slices returns false,
            // cancellation during a write throws, and every exception is logged and rethrown. An
            // empty array connects and returns true without writing.
            using (var client = new TcpClient())
            {
                try
                {
                    logger.Info("TcpDatenverbindung gestartet");

                    await client.ConnectAsync(address, port);
                    using (var stream = client.GetStream())
                    {
                        for (var i = 0; i < data.Length; i += client.ReceiveBufferSize)
                        {
                            var maxSendBytes = Math.Min(client.ReceiveBufferSize, data.Length - i);
                            // Checked before each slice so a cancel stops further writes; bytes
                            // already sent stay sent.
                            if (ct.IsCancellationRequested)
                                return false;

                            await stream.WriteAsync(data, i, maxSendBytes, ct);
                        }
                        logger.Info("TcpDaten gesendet");
                        return true;
                    }
                }
                catch (Exception e)
                {
                    logger.Info("Exception at SendDataTcpAsync " + e.Message, e);
                    throw;
                }
            }
        }

        public static async Task<byte[]> ReceiveDataTcpAsync(CancellationToken ct, int port = 6277)
        {
            // Listens on every local interface, accepts a single client and collects its bytes
            // until the peer closes the connection or cancellation is requested. Returns null when
            // nothing arrived or the token was cancelled, even if data had been received. The
            // listener is stopped in every case by the finally block.
            logger.Info("TcpDatenempfang gestartet");

            var listener = new TcpListener(IPAddress.Any, port);
            var resultList = new List<byte>();
            listener.Start();

            try
            {
                // The accept is awaited through the WithWaitCancellation extension with the token;
                // an OperationCanceledException from the wait is logged as the end of reception.
                var client = await listener.AcceptTcpClientAsync().WithWaitCancellation(ct);
                var buffer = new byte[client.ReceiveBufferSize];
                var s = client.GetStream();
                while (!ct.IsCancellationRequested)
                {
                    var readBytes = await s.ReadAsync(buffer, 0, client.ReceiveBufferSize, ct);
                    // A read of 0 bytes means the peer closed its side, the normal end of a
                    // transfer.
                    if (readBytes == 0)
                        break;
                    // Take(readBytes) copies only the filled part of the reused buffer.
                    resultList.AddRange(buffer.Take(readBytes));
                }
                client.Close();
            }
            catch (AggregateException)
            {
                // ignore exception occurs when closing listener
            }
            catch (OperationCanceledException)
            {
                logger.Info("TcpDatenempfang beendet");
            }
            catch (Exception e)
            {
                logger.Info("Exception at ReceiveDataTcpAsync", e);
                throw;
            }
            finally
            {
                listener.Stop();
            }

            // A cancelled token wins over received data, and an empty transfer also gives null, so
            // callers cannot tell the two apart by the result.
            return resultList.Count > 0 && !ct.IsCancellationRequested ? resultList.ToArray() : null;
        }

        #endregion Internet and Emails

        #region Expression compare

        /// <summary>
        /// Compares two lambdas by structure rather than by reference: parameters match by
        /// position, so x =&gt; x.Name == "a" and y =&gt; y.Name == "a" are equal. Values captured
        /// from closures are compared by value, so lambdas capturing different variables that both
        /// hold 5 are equal as well.
        /// </summary>
        public static bool LambdaEquals<TSource, TValue>(Expression<Func<TSource, TValue>> x, Expression<Func<TSource, TValue>> y)
        {
            return ExpressionsEqual(x, y, null, null);
        }

        /// <summary>
        /// Returns the comparison as an expression tree, so it can serve as a predicate over a
        /// sequence of stored lambdas, for example in Where, or be compiled.
        /// </summary>
        public static Expression<Func<Expression<Func<TSource, TValue>>, bool>> LambdaEquals<TSource, TValue>(Expression<Func<TSource, TValue>> y)
        {
            return x => ExpressionsEqual(x, y, null, null);
        }

        /// <summary>
        /// Walks two expression trees in step. Subtrees that evaluate to constants, including
        /// closure fields and arrays of constants, are compared by value; otherwise node type and
        /// result type must match and the node kind decides the rest. Lambda, member, binary,
        /// parameter and method-call nodes are handled; any other kind not folded into a constant,
        /// such as a Convert or a conditional, throws NotImplementedException.
        /// </summary>
        private static bool ExpressionsEqual(Expression x, Expression y,
            LambdaExpression rootX, LambdaExpression rootY)
        {
            if (object.ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            var cvX = TryCalculateConstant(x); // exists only for performance
            var cvY = TryCalculateConstant(y);
            if (cvX.IsDefined && cvY.IsDefined)
                return ValuesEqual(cvX.Value, cvY.Value);

            if (x.NodeType != y.NodeType | x.Type != y.Type)
                return false;
            if (x is LambdaExpression)
            {
                var lx = (LambdaExpression)x;
                var ly = (LambdaExpression)y;
                var px = lx.Parameters;
                var py = ly.Parameters;
                // Parameters are compared before the body with the two lambdas as roots, which is
                // what lets parameter nodes inside the body be matched by position.
                return CollectionsEqual(px, py, lx, ly)
                    && ExpressionsEqual(lx.Body, ly.Body, lx, ly);
            }
            if (x is MemberExpression)
            {
                var mex = (MemberExpression)x;
                var mey = (MemberExpression)y;
                // A static member has no target expression; both nulls then compare equal through
                // the ReferenceEquals check at the top.
                return object.Equals(mex.Member, mey.Member)
                    && ExpressionsEqual(mex.Expression, mey.Expression, rootX, rootY);
            }
            if (x is BinaryExpression)
            {
                var bx = (BinaryExpression)x;
                var by = (BinaryExpression)y;
                // Method is null for built-in operators and the MethodInfo of a user-defined
                // operator otherwise; the operator itself was already matched through NodeType.
                return bx.Method == by.Method
                    && ExpressionsEqual(bx.Left, by.Left, rootX, rootY)
                    && ExpressionsEqual(bx.Right, by.Right, rootX, rootY);
            }
            if (x is ParameterExpression)
            {
                var px = (ParameterExpression)x;
                var py = (ParameterExpression)y;
                // Parameters count as equal when they sit at the same index in their own root
                // lambda, so their names do not matter.
                return rootX.Parameters.IndexOf(px) == rootY.Parameters.IndexOf(py);
            }
            if (x is MethodCallExpression)
            {
                var mcx = (MethodCallExpression)x;
                var mcy = (MethodCallExpression)y;
                // Requires the same method, the same target (null for static calls) and pairwise
                // equal arguments in order.
                return mcx.Method == mcy.Method
                    && ExpressionsEqual(mcx.Object, mcy.Object, rootX, rootY)
                    && CollectionsEqual(mcx.Arguments, mcy.Arguments, rootX, rootY);
            }
            throw new NotImplementedException(x.ToString());
        }

        /// <summary>
        /// Collections, such as the arrays folded from NewArrayExpression, are compared element by
        /// element; anything else uses object.Equals, so two boxed 5s are equal.
        /// </summary>
        private static bool ValuesEqual(object x, object y)
        {
            if (object.ReferenceEquals(x, y)) return true;
            var xx = x as System.Collections.ICollection;
            var yy = y as System.Collections.ICollection;
            if (xx != null && yy != null)
                return CollectionsEqual(xx, yy);
            return object.Equals(x, y);
        }

        /// <summary>
        /// Result of TryCalculateConstant; IsDefined false, which the parameterless default gives,
        /// means the expression could not be evaluated.
        /// </summary>
        private struct ConstantValue
        {
            public ConstantValue(bool isDefined, object value)
                : this()
            {
                this.IsDefined = isDefined;
                this.Value = value;
            }

            public bool IsDefined
            {
                get;
                private set;
            }

            public object Value
            {
                get;
                private set;
            }
        }

        /// <summary>
        /// Evaluates an expression without compiling it: a constant yields its value, a field or
        /// property read on an evaluable target yields the member value through reflection, and a
        /// new-array expression yields an object array when every element is evaluable. Static
        /// members have a null target and are not folded; property getters do run here.
        /// </summary>
        private static ConstantValue TryCalculateConstant(Expression e)
        {
            if (e is ConstantExpression)
                return new ConstantValue(true, ((ConstantExpression)e).Value);
            if (e is MemberExpression)
            {
                var p = (MemberExpression)e;
                // A captured local appears in the tree as a field read on a constant closure
                // object, which this recursion turns into the captured value.
                var cv = TryCalculateConstant(p.Expression);
                if (cv.IsDefined)
                    return new ConstantValue(
                        true,
                        p.Member is FieldInfo
                            ? ((FieldInfo)p.Member).GetValue(cv.Value)
                            : ((PropertyInfo)p.Member).GetValue(cv.Value, null)
                        );
            }
            if (e is NewArrayExpression)
            {
                var p = (NewArrayExpression)e;
                var elements = p.Expressions
                                           .Select(i => TryCalculateConstant(i));
                if (elements.All(i => i.IsDefined))
                    return new ConstantValue(true, elements.Select(i => i.Value).ToArray());
            }
            return new ConstantValue();
        }

        // predefined for collections only
        private static bool CollectionsEqual(IEnumerable<Expression> x, IEnumerable<Expression> y,
            LambdaExpression rootX, LambdaExpression rootY)
        {
            // Equal counts are required; elements are then paired by index through the join, the
            // same as a zip, and every pair must match.
            if (x.Count() == y.Count())
                return x.Select((e, i) => new { Expr = e, Index = i })
                        .Join(
                            y.Select((e, i) => new { Expr = e, Index = i }),
                            o => o.Index, o => o.Index,
                            (xe, ye) => new { X = xe.Expr, Y = ye.Expr }
                        )
                        .All(o => ExpressionsEqual(o.X, o.Y, rootX, rootY));
            return false;
        }

        // predefined for collections only
        private static bool CollectionsEqual(System.Collections.ICollection x,
                                             System.Collections.ICollection y)
        {
            // The same index pairing for evaluated collections, with a shallow object.Equals per
            // element, so nested arrays compare by reference.
            if (x.Count == y.Count)
                return x.Cast<object>().Select((e, i) => new { Expr = e, Index = i })
                        .Join(
                            y.Cast<object>().Select((e, i) => new { Expr = e, Index = i }),
                            o => o.Index, o => o.Index,
                            (xe, ye) => new { X = xe.Expr, Y = ye.Expr }
                        )
                        .All(o => object.Equals(o.X, o.Y));
            return false;
        }

        #endregion Expression compare

        // Setting ThreadExecutionState to prevent monitor powerdown
        public static void PreventMonitorPowerdown()
        {
            // Check: http://stackoverflow.com/questions/7956004/c-sharp-preventing-hibernation-from-my-program

            logger.Info("Setting ThreadExecutionState to DISPLAY ON (Display Required, Continous)");
            // ES_CONTINUOUS keeps the requirement in force until the next call that sets
            // ES_CONTINUOUS, and ES_DISPLAY_REQUIRED keeps the display from turning off through
            // idling. The state is set for the calling thread.
            SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_DISPLAY_REQUIRED);
        }

        // Canceling ThreadExecutionState to restore monitor powerdown
        public static void AllowMonitorPowerdown()
        {
            logger.Info("Setting ThreadExecutionState to NORMAL (Continous)");
            // ES_CONTINUOUS on its own clears the display and system requirements set earlier on
            // this thread, restoring normal idle behavior.
            SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
        }

        // Resume ThreadExecutionState. User return from Hibernation
        public static void ResumePowerstatus()
        {
            logger.Info("Setting ThreadExecutionState back to NORMAL (Continous)");
            // Identical to AllowMonitorPowerdown apart from the log text.
            SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS);
        }

        public static void PreventSleep()
        {
            // Requests away mode, which must be combined with ES_CONTINUOUS and has effect only
            // where away mode is enabled on the system.
            SetThreadExecutionState(EXECUTION_STATE.ES_AWAYMODE_REQUIRED | EXECUTION_STATE.ES_CONTINUOUS);
            return;
        }

        public static void KeepSystemAwake()
        {
            logger.Info("Setting ThreadExecutionState to AWAKE (System Required)");
            // Without ES_CONTINUOUS this only resets the system idle timer once, so it must be
            // repeated to keep the machine awake over time.
            SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED);
        }

        /// <summary>
        /// Flag values for SetThreadExecutionState; they combine with |.
        /// </summary>
        [FlagsAttribute]
        public enum EXECUTION_STATE : uint
        {
            ES_AWAYMODE_REQUIRED = 0x00000040,
            ES_CONTINUOUS = 0x80000000,
            ES_DISPLAY_REQUIRED = 0x00000002,
            ES_SYSTEM_REQUIRED = 0x00000001
        }

        /// <summary>
        /// Returns the previous execution state, which the callers in this class do not use.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);

        /// <summary>
        /// GUIDs for the power-setting reads in GetIsDeviceLockSreenEnabled: CONSOLELOCK names the
        /// setting and SUB_NONE its subgroup.
        /// </summary>
        private static readonly Guid CONSOLELOCK = new Guid("0e796bdb-100d-47d6-a2d5-f7d2daa51f51");
        private static readonly Guid SUB_NONE = new Guid("fea3413e-7e05-4911-9a71-700331f1c294");

        /// <summary>
        /// Sequential layout lines the single Guid field up with the native GUID at the pointer, as
        /// Marshal.PtrToStructure requires.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class GuidClass
        {
            public Guid Value;
        }

        /// <summary>
        /// Used by RestartMe with a null target and MOVEFILE_DELAY_UNTIL_REBOOT, which asks Windows
        /// to delete the file at the next restart.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        /// <summary>
        /// Flag values for MoveFileEx that can be combined; only MOVEFILE_DELAY_UNTIL_REBOOT is
        /// used in this class.
        /// </summary>
        public enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001,
            MOVEFILE_COPY_ALLOWED = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
            MOVEFILE_WRITE_THROUGH = 0x00000008
        }

        #region Time Settings

        /// <summary>
        /// Difference of the PC clock minus an external reference time, set by SetExternalTime and
        /// subtracted by GetTime and GetDate: if the PC reads 10:05 when the reference says 10:00,
        /// the offset is 5 minutes and GetTime reports 10:00, then keeps following the PC clock.
        /// Zero leaves the PC clock unchanged.
        /// </summary>
        static TimeSpan localOffset = new TimeSpan(0);

        /// <summary>
        /// The NTP epoch in UTC from which NTP timestamps count seconds.
        /// </summary>
        static readonly DateTime NTP_DATETIME = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        public const string DEFAULT_NTP_SERVER = "de.pool.ntp.org";
        const int NTP_PORT = 123;
        /// <summary>
        /// Size of an NTP request and reply; the transmit timestamp starts at byte 40 of the reply.
        /// </summary>
        const int NTP_PAKETSIZE = 48;
        const int NTP_TRANSMIT_TS_OFFSET = 40;

        // Returns time from Timeserver or from Client PC
        public static DateTime GetTime(bool useTimeserver = false)
        {
            // With the time server the offset is ignored and a network round trip is made on every
            // call; when that fails, GetNetworkTimeStamp falls back to the PC clock.
            return useTimeserver ? GetNetworkTimeLocal() : DateTime.Now.Subtract(localOffset);
        }

        public static DateTime GetDate(bool useTimeserver = false)
        {
            // The offset-corrected clock is read even when the time server then replaces it; the
            // result is midnight of that day with an unspecified DateTimeKind.
            var networkTime = DateTime.Now.Subtract(localOffset);
            if (useTimeserver)
                networkTime = GetNetworkTimeLocal();
            return new DateTime(networkTime.Year, networkTime.Month, networkTime.Day);
        }

        // Set local Offset by external source
        public static void SetExternalTime(DateTime? dateTime)
        {
            // A null argument resets the offset to zero; the offset is fixed at call time, so it
            // stays correct only while neither clock is adjusted afterward.
            localOffset = dateTime == null ? new TimeSpan(0) : DateTime.Now.Subtract((DateTime)dateTime);
            logger.Info("Zeit. Local Offset: {0}", localOffset);
        }

        //https://www.codeproject.com/Articles/5708/An-SNTP-Client-with-Managed-C
        public static DateTime GetNetworkTimeLocal()
        {
            return GetNetworkTimeLocal(DEFAULT_NTP_SERVER);
        }

        public static DateTime GetNetworkTimeLocal(string ntpServer)
        {
            DateTime networkTime = GetNetworkTimeUtc(ntpServer);
            // ToLocalTime converts the UTC result with the machine's time zone and daylight-saving
            // rules.
            networkTime = networkTime.ToLocalTime();
            return networkTime;
        }

        public static DateTime GetNetworkTimeUtc()
        {
            return GetNetworkTimeUtc(DEFAULT_NTP_SERVER);
        }

        public static DateTime GetNetworkTimeUtc(string ntpServer)
        {
            TimeSpan ts = GetNetworkTimeStamp(ntpServer);
            // Adding the elapsed span to the NTP epoch gives the server time in UTC.
            DateTime networkTime = NTP_DATETIME + ts;
            return networkTime;
        }

        // Returns TimeSpan to sync your local machine time with some timeserver
        private static TimeSpan GetNetworkTimeStamp(string ntpServer)
        {
            // Sends one 48-byte SNTP request over UDP to the first resolved address and reads the
            // server's transmit timestamp as a span since the NTP epoch. Any failure is logged and
            // replaced by the local UTC clock, so callers never see an exception.
            try
            {
                if (string.IsNullOrEmpty(ntpServer))
                    throw new ArgumentNullException("ntpServer");
                IPAddress[] adresslist = Dns.GetHostEntry(ntpServer).AddressList;
                if (adresslist == null || adresslist.Length == 0)
                    throw new ArgumentException("Could not resolve ip address.", "ntpServer");
                byte[] ntpData = new byte[NTP_PAKETSIZE];
                ntpData[0] = 0x1B;
                Array.Clear(ntpData, 1, 47);
                // Only the first resolved address is tried; the socket is IPv4, so an IPv6-only
                // first address fails on Connect and the local clock is used.
                var ipEndPoint = new IPEndPoint(adresslist[0], NTP_PORT);
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.Connect(ipEndPoint);
                    // A time server that stays silent ends the wait after 3 seconds with the local time.
                    socket.ReceiveTimeout = 3000;
                    socket.Send(ntpData);
                    socket.Receive(ntpData);
                }

                // The timestamp is 32 bits of seconds followed by 32 bits of binary fraction, both
                // big-endian, so each is built by shifting in four bytes; a long keeps the seconds
                // unsigned.
                long intpart = 0, fractpart = 0;
                for (int i = 0; i < 4; i++)
                    intpart = (intpart << 8) + ntpData[NTP_TRANSMIT_TS_OFFSET + i];
                for (int i = 0; i < 4; i++)
                    fractpart = (fractpart << 8) + ntpData[NTP_TRANSMIT_TS_OFFSET + 4 + i];
                // The fraction is scaled by 1000 / 2^32 to milliseconds: 0x80000000 gives 500 ms,
                // so 3 seconds with that fraction give 3 500 ms. Precision below one millisecond
                // is dropped.
                var milliseconds = (intpart * 1000) + ((fractpart * 1000L) / 0x100000000L);
                var networkDateTime = TimeSpan.FromTicks(milliseconds * TimeSpan.TicksPerMillisecond);
                return networkDateTime; // Network time
            }
            catch (Exception e)
            {
                logger.Error("Konnte die Netzwerkzeit nicht laden > {0}", e.Message);
            }
            // Returning the local clock as a span from the epoch lets GetNetworkTimeUtc rebuild
            // the current UTC time unchanged.
            return DateTime.UtcNow - NTP_DATETIME;
        }

        /// <summary>
        ///     Funktion, die die Zeiteinheit (z.B. nach Sekunden) im TimeStamp berechnet.
        /// </summary>
        public static TimeSpan ConvertDateToTimespan(DateTime startDate, DateTime endDate)
        {
            // Returns endDate measured from midnight of startDate's day, ignoring startDate's
            // time: a start at 14:30 and an end the same day at 16:00 give 16:00:00, and an end
            // the next day at 01:00 gives one day and one hour.
            var timeStamp = TimeSpan.FromTicks(endDate.Ticks);
            var dat = startDate;
            dat = new DateTime(dat.Year, dat.Month, dat.Day);
            // Extrahiere das angegebene Datum
            var compareDate = TimeSpan.FromTicks(dat.Ticks);
            // Subtrahiere das Datum und übergebe dieses standardisiert
            return timeStamp.Subtract(compareDate);
        }

        /// <summary>
        /// Returns startTime in place of endTime when both parse and the end falls before the
        /// start, otherwise endTime unchanged: end "08:00" and start "09:30" give "09:30".
        /// baseEndDateTime can put the end on another day, so an end of "01:00" on the next day
        /// stays after a start of "23:00". Unparsable strings leave endTime as it is.
        /// </summary>
        public static string EnsureEndTimeAfterStartTime(string endTime, string startTime, DateTime baseDateTime, DateTime? baseEndDateTime = null)
        {
            var startTimeDateTime = ParseTimeComponent(startTime, baseDateTime);
            var endTimeDateTime = ParseTimeComponent(endTime, baseEndDateTime ?? baseDateTime);
            if (startTimeDateTime != null && endTimeDateTime != null && endTimeDateTime < startTimeDateTime)
                return startTime;
            return endTime;
        }

        /// <summary>
        /// Mirror of the method above: returns endTime when the start would lie after the end,
        /// otherwise startTime.
        /// </summary>
        public static string EnsureStartTimeBeforeEndTime(string startTime, string endTime, DateTime baseDateTime, DateTime? baseEndDateTime = null)
        {
            var startTimeDateTime = ParseTimeComponent(startTime, baseDateTime);
            var endTimeDateTime = ParseTimeComponent(endTime, baseEndDateTime ?? baseDateTime);
            if (startTimeDateTime != null && endTimeDateTime != null && startTimeDateTime > endTimeDateTime)
                return endTime;
            return startTime;
        }

        /// <summary>
        /// Builds a date-time on baseDateTime's day from "HH:mm" or from digits without a colon
        /// whose last two characters are the minutes: "930" becomes 9:30 and "1745" 17:45, with
        /// seconds zero. Extra parts after the minutes are ignored. Null, single characters,
        /// non-numeric parts and out-of-range values all give null through the catch, and so does
        /// "45", whose hour part is empty.
        /// </summary>
        public static DateTime? ParseTimeComponent(string timeText, DateTime baseDateTime)
        {
            DateTime? dt;
            try
            {
                if (!timeText.Contains(":"))
                    timeText = timeText.Substring(0, timeText.Length - 2) + ":" + timeText.Substring(timeText.Length - 2);
                var tokens = timeText.Split(':');
                dt = new DateTime(baseDateTime.Year, baseDateTime.Month, baseDateTime.Day, int.Parse(tokens[0].Trim()), int.Parse(tokens[1].Trim()), 0);
            }
            catch
            {
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Merges the calendar date of newDate with the time of day of oldDateTime, milliseconds
        /// included; when either is null the other is returned unchanged, and the merged result has
        /// an unspecified Kind.
        /// </summary>
        public static DateTime? SetDate(DateTime? newDate, DateTime? oldDateTime)
        {
            if (newDate == null)
                return oldDateTime;
            if (oldDateTime == null)
                return newDate;
            return new DateTime(newDate.Value.Year, newDate.Value.Month, newDate.Value.Day
                , oldDateTime.Value.Hour, oldDateTime.Value.Minute, oldDateTime.Value.Second, oldDateTime.Value.Millisecond);
        }

        #endregion Time Settings

        #region Encryption

        /// <summary>
        /// Hashes the ASCII bytes of the string, where every non-ASCII character becomes '?', so
        /// "ä" and "ö" hash alike; GetMd5Utf8 keeps them apart. The result is 32 lower-case hex
        /// characters.
        /// </summary>
        public static string GetMd5(string value)
        {
            var bytes = Encoding.ASCII.GetBytes(value);
            return GetMd5(bytes);
        }

        /// <summary>
        /// UTF-8 variant; for pure ASCII input it gives the same hash as GetMd5(string).
        /// </summary>
        public static string GetMd5Utf8(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            return GetMd5(bytes);
        }

        /// <summary>
        /// Returns the 16-byte digest as 32 lower-case hex characters through ToHexString.
        /// </summary>
        public static string GetMd5(byte[] value)
        {
            var x = new MD5CryptoServiceProvider();
            return ToHexString(x.ComputeHash(value));
        }

        /// <summary>
        /// Base64 of the 16-byte digest, always 24 characters ending in "==".
        /// </summary>
        public static string GetMd5B64(byte[] value)
        {
            var md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(value);
            string result = Convert.ToBase64String(hash);
            return result;
        }

        /// <summary>
        /// Reads a text resource embedded in this class's own assembly and parses it as hex with
        /// ToBytes. The name is the assembly name, or assemblyName when given, followed by a dot
        /// and keyResourceName; assemblyName only changes that prefix, not which assembly is
        /// searched. A missing resource yields a null stream, on which the StreamReader constructor
        /// throws.
        /// </summary>
        public static byte[] GetBytesFromResource(string keyResourceName, string assemblyName = null)
        {
            var a = typeof(CommonUtils).Assembly;
            string resourceName = assemblyName == null ? a.GetName().Name + "." + keyResourceName : assemblyName + "." + keyResourceName;
            var reader = new StreamReader(a.GetManifestResourceStream(resourceName));
            var valueString = reader.ReadToEnd();
            reader.Close();

            return ToBytes(valueString);
        }

        /// <summary>
        /// Manifest resource names, without the assembly prefix, of the hex-encoded default AES key
        /// and IV.
        /// </summary>
        public const string DEFAULT_AES_CRYPT_KEY_RESOURCE_NAME = "CryptKeys.defaultKey.aes128";
        public const string DEFAULT_AES_CRYPT_IV_RESOURCE_NAME = "CryptKeys.defaultKey.iv128";

        /// <summary>
        /// Encrypts with AES in CBC mode, since Rijndael with a 128-bit block is AES for 128-, 192-
        /// and 256-bit keys. Key and IV fall back to the embedded defaults when null or empty. The
        /// output carries the default PKCS7 padding, so 20 bytes become 32 and exactly 16 bytes
        /// also become 32.
        /// </summary>
        public static byte[] EncryptBufferWithAES(byte[] buffer, byte[] ivData = null, byte[] keyData = null)
        {
            var key = keyData != null && keyData.Length > 0 ? keyData : GetBytesFromResource(DEFAULT_AES_CRYPT_KEY_RESOURCE_NAME);
            var iv = ivData != null && ivData.Length > 0 ? ivData : GetBytesFromResource(DEFAULT_AES_CRYPT_IV_RESOURCE_NAME);
            if (key != null && key.Length > 0 && iv != null && iv.Length > 0)
            {
                // Create a memory stream.
                using (var ms = new MemoryStream())
                {
                    // Create a Rijndael object with the specified key and IV.
                    using (var alg = new RijndaelManaged())
                    {
                        alg.Mode = CipherMode.CBC;
                        alg.BlockSize = 128;

                        // Create a CryptoStream using the memory stream and the Rijndael object.
                        using (var encryptor = alg.CreateEncryptor(key, iv))
                        using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                        {
                            // Write the byte array to the crypto stream and flush it.
                            cs.Write(buffer, 0, buffer.Length);
                            // Closing the CryptoStream flushes the final padded block into the
                            // memory stream, which would be missing without it; ToArray still
                            // works after the close has also closed ms.
                            cs.Close();

                            // Get an array of bytes from the memory stream.
                            return ms.ToArray();
                        }
                    }
                }
            }
            else
                throw new Exception("Key or iv could not be retrieved from resource library.");
        }

        /// <summary>
        /// Fallback key and IV that DecryptStreamWithAES tries when decryption with the current
        /// pair throws.
        /// </summary>
        static readonly byte[] oldkey = ToBytes("00000000000000000000000000000000");
        static readonly byte[] oldiv = ToBytes("00000000000000000000000000000000");

        /// <summary>
        /// Decrypts a whole buffer through DecryptStreamWithAES, including its retry with the
        /// fallback key, and returns the plaintext bytes.
        /// </summary>
        public static byte[] DecryptBufferWithAES(byte[] buffer, byte[] ivData = null, byte[] keyData = null)
        {
            var streamResult = DecryptStreamWithAES(new MemoryStream(buffer), ivData, keyData);
            return streamResult.ToArray();
        }

        /// <summary>
        /// Copies the input into memory so it can be rewound for a second attempt, then decrypts
        /// with the given or default key and IV. If that throws, as a wrong key usually does
        /// through invalid padding, it logs and retries with the fallback pair; a second failure
        /// propagates. The returned MemoryStream sits at position 0 and belongs to the caller.
        /// </summary>
        public static MemoryStream DecryptStreamWithAES(Stream stream, byte[] ivData = null, byte[] keyData = null)
        {
            var key = keyData != null && keyData.Length > 0 ? keyData : GetBytesFromResource(DEFAULT_AES_CRYPT_KEY_RESOURCE_NAME);
            var iv = ivData != null && ivData.Length > 0 ? ivData : GetBytesFromResource(DEFAULT_AES_CRYPT_IV_RESOURCE_NAME);
            if (key != null && key.Length > 0 && iv != null && iv.Length > 0)
            {
                var inner = new MemoryStream();
                stream.CopyTo(inner);
                inner.Position = 0;
                // Declare the stream used to decrypt to an in memory.
                // address.
                var ms = new MemoryStream();

                // Create a Rijndael object with the specified key and IV.
                var alg = new RijndaelManaged
                {
                    Mode = CipherMode.CBC,
                    BlockSize = 128
                };

                // The output bytes
                byte[] returnBytes = null;
                // count receives the plaintext length, which is shorter than the ciphertext by the
                // padding: 32 bytes of ciphertext for a 20-byte message leave count at 20 in a
                // 32-byte buffer.
                var count = 0;

                // Try new keys and Old key
                try
                {
                    // Create a CryptoStream using the memory stream and the
                    // Rijndael object.
                    using (var encryptor = alg.CreateDecryptor(key, iv))
                    using (var cs = new CryptoStream(inner, encryptor, CryptoStreamMode.Read))
                    {
                        returnBytes = new byte[inner.Length];
                        count = cs.Read(returnBytes, 0, (int)inner.Length);
                        cs.Close();
                    }
                }
                catch (Exception e)
                {
                    logger.Error("Could not decrypt client.xli with current key. trying old key ...", e);
                    // Rewinds the copy so the second attempt starts again from the first
                    // ciphertext byte.
                    inner.Position = 0;
                    using (var encryptor = alg.CreateDecryptor(oldkey, oldiv))
                    using (var cs = new CryptoStream(inner, encryptor, CryptoStreamMode.Read))
                    {
                        returnBytes = new byte[inner.Length];
                        count = cs.Read(returnBytes, 0, (int)inner.Length);
                        cs.Close();
                    }
                    logger.Info("ok!");
                }
                // Only count bytes are copied, dropping the unused tail of returnBytes.
                ms.Write(returnBytes, 0, count);
                ms.Position = 0;
                return ms;
            }
            throw new Exception("Key or iv could not be retrieved from resource library.");
        }

        /// <summary>
        /// The file is opened read-only and closed once its contents have been copied into memory,
        /// so the decrypted stream outlives it.
        /// </summary>
        public static MemoryStream DecryptFileAES(string filename, byte[] ivData = null, byte[] keyData = null)
        {
            using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read))
                return DecryptStreamWithAES(stream, ivData, keyData);
        }

        #endregion Encryption

        #region AuthTokenGeneration & Encryption

        //20150726 - Assigned salt
        private static string SUPPORT_TOKEN_SALT = "<SUPPORT_TOKEN_SALT>";

        /// <summary>
        /// Derives a four-character code from the local date in "yyyy-MM-dd" form plus a salt: the
        /// MD5 hex digest is cut to its first four characters and upper-cased, giving something
        /// like "3F9A". The code changes at local midnight and is the same on every machine with
        /// the same date and salt.
        /// </summary>
        public static string GenerateSupportToken()
        {
            var md5 = GetMd5(DateTime.Now.ToString("yyyy-MM-dd") + SUPPORT_TOKEN_SALT);
            if (md5.Length < 4)
                return "";
            return md5.Substring(0, 4).ToUpper();
        }

        /// <summary>
        /// Case-insensitive match against today's code; null is false, and a code made just before
        /// local midnight no longer matches just after it.
        /// </summary>
        public static bool CheckSupportToken(string token)
        {
            return token != null && token.Equals(GenerateSupportToken(), StringComparison.OrdinalIgnoreCase);
        }

        // RSA Credentials 2048 Bit

        // Main Server Public Key
        private const string RSA_PUBLIC_CREDENTIALS =
            "<RSAKeyValue><Modulus>sEJdCbGgiFlwyrttIGab1zVG9z0oJf1Uy9HdGQuRbF2BYgrPDYdgUUXjKxDZ+engKT+zxA2TAztVCIl1zLqwOvJGB87TIVEzrJSxGPz28KpbwLmvkWEweOmTyVR0QRiU4t7QjyxLif7fSzPzrMOaxFXn/+gUcLl96kQP42LEess=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// XML-serialized RSA public key used by VerifySignature(Stream) when userLicense is false;
        /// RSA_PUBLIC_CREDENTIALS above is used when it is true.
        /// </summary>
        private const string RSA_LICENSE_CREDENTIALS =
            "<RSAKeyValue><Modulus>uzsL24V5TXjm4gWUbGtX1atR9+sw62RjZ1D2kTWqDT9zi0JgKJK7oe0rp6PwfFU5kToPKWqvZFhv3cDe/AUllipnieV0kneRlC99ndTQ3LZKzOxJzupXFhrx3SFeuXEGenXlug33UikC8dP3ebXlKpAzp30M7xs2ZK6ZLNh9Nas=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        // Main Server Key Pair (Private+Public)
        private const string RSA_PRIVATE_CREDENTIALS = "<RSA_PRIVATE_KEY_XML>";

        /// <summary>
        /// Checks a license document: the message is the InnerText of the first element named
        /// rootElementName in the root's namespace, and the signature is that element's Signature
        /// attribute. InnerText excludes attributes, so the signature never covers itself, which
        /// lets CreateLocalLicense add it after signing. Unreadable XML gives a null message and so
        /// false.
        /// </summary>
        public static bool VerifySignature(Stream xmlStream, bool userLicense = true, string rootElementName = "LicenseSettings")
        {
            var xmlDoc = GetXmlDocument(xmlStream);
            return VerifySignature(GetXmlNodeText(xmlDoc, rootElementName), GetXmlAttributeContent(xmlDoc, rootElementName, "Signature"), userLicense
                ? RSA_PUBLIC_CREDENTIALS
                : RSA_LICENSE_CREDENTIALS);
        }

        /// <summary>
        /// Returns false at once for an empty key, message or signature; otherwise it loads the XML
        /// key, exports only its public parameters and verifies with them. PersistKeyInCsp is
        /// cleared so the temporary provider leaves no key container behind.
        /// </summary>
        public static bool VerifySignature(string message, string signature, string publicKeyXml)
        {
            if (string.IsNullOrEmpty(publicKeyXml) || string.IsNullOrEmpty(message) || string.IsNullOrEmpty(signature))
                return false;
            using (var rsa = new RSACryptoServiceProvider())
            {
                try
                {
                    rsa.FromXmlString(publicKeyXml);
                    return VerifySignature(message, signature, rsa.ExportParameters(false));
                }
                finally
                {
                    rsa.PersistKeyInCsp = false;
                }
            }
        }

        /// <summary>
        /// Verifies a base64 signature over the UTF-8 bytes of the message with SHA-512 and the
        /// PKCS#1 v1.5 scheme RSACryptoServiceProvider uses. Bad base64 and crypto errors are
        /// logged and give false, just like a mismatch.
        /// </summary>
        private static bool VerifySignature(string message, string signature, RSAParameters publicKey)
        {
            var result = false;
            using (var rsa = new RSACryptoServiceProvider())
            {
                try
                {
                    // Create a UTF8 encoder to convert between byte array and string.
                    var encoder = new UTF8Encoding();
                    var messageBytes = encoder.GetBytes(message);
                    // The signature is read from the license file.
                    var signatureBytes = Convert.FromBase64String(signature);
                    // Set the public key.
                    rsa.ImportParameters(publicKey);
                    // Verify the data using the signature with SHA512 hashing.
                    result = rsa.VerifyData(messageBytes, CryptoConfig.MapNameToOID("SHA512"), signatureBytes);
                }
                catch (CryptographicException e)
                {
                    logger.Error("Verifikation der Signatur schlug fehl: {0}", e.Message);
                }
                catch (FormatException e)
                {
                    logger.Error("Einlesen der Signatur schlug fehl: {0}", e.Message);
                }
                finally
                {
                    rsa.PersistKeyInCsp = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Signs the root element's text with the private key, stores the base64 signature in the
        /// root's Signature attribute, reusing one that exists, and saves the document over the
        /// license file in the user settings directory. Seekable input is rewound first so an
        /// already-read stream parses from the start. Returns false when the XML cannot be parsed
        /// or signing or saving throws.
        /// </summary>
        public static bool CreateLocalLicense(Stream xmlStream)
        {
            if (xmlStream != null && xmlStream.CanSeek) xmlStream.Position = 0;
            var xmlDoc = GetXmlDocument(xmlStream);
            if (xmlDoc == null)
                return false;
            try
            {
                var root = xmlDoc.DocumentElement;
                if (root != null)
                {
                    var signature = root.Attributes != null && root.Attributes["Signature"] != null ? root.Attributes["Signature"] : xmlDoc.CreateAttribute("Signature");
                    signature.InnerText = CreateSignature(root.InnerText, RSA_PRIVATE_CREDENTIALS);
                    // Appending an attribute of a name already present leaves a single Signature
                    // attribute, so re-signing replaces the old value instead of adding a second
                    // one.
                    root.Attributes.Append(signature);
                    // GetUserSettingsDirectory creates the folder when missing and honors a
                    // command-line user directory, so the license lands wherever that resolves.
                    xmlDoc.Save(Path.Combine(GetUserSettingsDirectory(), LICENSE_FILE_NAME));
                    return true;
                }
            }
            catch (Exception e)
            {
                logger.Error("Ein Fehler ist beim bearbeiten des XML aufgetreten!\nKonnte nicht speichern: {0}", e.Message);
            }
            return false;
        }

        /// <summary>
        /// Loads a private key from XML and signs the message, passing through the null the inner
        /// overload returns on failure; malformed key XML throws to the caller. PersistKeyInCsp is
        /// cleared so no key container stays behind.
        /// </summary>
        public static string CreateSignature(string message, string privateKeyXml)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                try
                {
                    rsa.FromXmlString(privateKeyXml);
                    return CreateSignature(message, rsa.ExportParameters(true));
                }
                finally
                {
                    rsa.PersistKeyInCsp = false;
                }
            }
        }

        /// <summary>
        /// Signs the UTF-8 bytes with SHA-512 and returns base64; a CryptographicException is
        /// logged and yields null. A 2048-bit key produces a 256-byte signature, which is 344
        /// base64 characters.
        /// </summary>
        private static string CreateSignature(string message, RSAParameters privateKey)
        {
            byte[] signature;
            // Create a UTF8 encoder to convert between byte array and string.
            using (var rsa = new RSACryptoServiceProvider())
            {
                try
                {
                    var ByteConverter = new UTF8Encoding();
                    // Create byte arrays to hold original, encrypted, and decrypted data.
                    byte[] originalData = ByteConverter.GetBytes(message);

                    // Set the private key for signing
                    rsa.ImportParameters(privateKey);

                    // Sign the hash
                    signature = rsa.SignData(originalData, CryptoConfig.MapNameToOID("SHA512"));
                }
                catch (CryptographicException e)
                {
                    logger.Error("Erzeugen der Signatur schlug fehl: {0}", e.Message);
                    return null;
                }
                finally
                {
                    rsa.PersistKeyInCsp = false;
                }
            }
            return Convert.ToBase64String(signature);
        }

        #endregion AuthTokenGeneration & Encryption

        #region Locations

        public static Version GetApplicationVersion()
        {
            // The executing assembly is the one that contains this class, so this is that
            // library's version, not necessarily the entry program's.
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static string GetShortApplicationVersion(Version v = null)
        {
            var version = v != null ? v : GetApplicationVersion();
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        public static string GetApplicationDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        public static void CreateDirectory(string directory)
        {
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        public static void CleanDirectory(string directoy, bool destroy = false)
        {
            try
            {
                if (Directory.Exists(directoy))
                {
                    var files = Directory.GetFiles(directoy);
                    foreach (var f in files)
                        try
                        {
                            SetReadOnlyAttribute(f, false);
                            System.IO.File.Delete(f);
                        }
                        catch (Exception directoryDeleteException)
                        {
                            logger.Info("20150701142850");
                            logger.Error(directoryDeleteException);
                        }

                    if (destroy)
                        try
                        {
                            Directory.Delete(directoy, true);
                        }
                        catch (Exception directoryDeleteException)
                        {
                            logger.Info("20150701142858");
                            logger.Error(directoryDeleteException);
                        }
                }
                logger.Info("Directory " + directoy + " was cleaned successfully.");
            }
            catch (Exception directoryDeleteException)
            {
                logger.Info("20150701142910");
                logger.Error(directoryDeleteException);
            }
        }

        public static bool CheckFileAccessible(string filename, bool block = false, ulong maxWaitMilliseconds = 10000, ushort intervalMilliseconds = 10)
        {
            var loopCount = (int)(maxWaitMilliseconds / intervalMilliseconds);
            do
            {
                try
                {
                    while (!System.IO.File.Exists(filename) && loopCount > 0 && block != false)
                    {
                        Thread.Sleep(intervalMilliseconds);
                        loopCount--;
                    }
                    using (var stream = System.IO.File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                        return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (IOException)
                {
                    if (!block)
                        return false;

                    Thread.Sleep(intervalMilliseconds);
                }
                loopCount--;
            } while (loopCount > 0);

            return false;
        }

        public static bool CheckAccess(string path, bool directory = true, bool write = false, bool setRights = false)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            try
            {
                if (directory)
                {
                    if (!Directory.Exists(path))
                        return false;
                    Directory.GetDirectories(path);
                    Directory.GetFiles(path);

                    if (write)
                    {
                        string testFile = Path.Combine(path, "test.txt");
                        File.OpenWrite(testFile).Close();
                        File.Delete(testFile);
                    }
                }
                else if (write)
                {
                    if (setRights && File.Exists(path))
                        SetReadOnlyAttribute(path, false);
                    System.IO.File.OpenWrite(path).Close();
                }
                else
                    System.IO.File.OpenRead(path).Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static void SetReadOnlyAttribute(string fullName, bool readOnly)
        {
            var fileInfo = new System.IO.FileInfo(fullName);
            FileAttributes attributes = fileInfo.Attributes;

            if (readOnly)
                attributes |= FileAttributes.ReadOnly;
            else if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                attributes = attributes & ~FileAttributes.ReadOnly;

            System.IO.File.SetAttributes(fileInfo.FullName, attributes);
        }

        // Retrieves associated application(Internet Browser, Excel, etc.) and opens the specified file
        public static bool OpenFileFromShell(string filename)
        {
            if (filename == null)
                return false;
            var fileInfo = new FileInfo(filename);
            if (!fileInfo.Exists)
                return false;
            try
            {
                var p = new System.Diagnostics.Process();
                p.StartInfo.FileName = filename;
                p.Start();
            }
            catch (Exception ex)
            {
                logger.Info("20150701142917");
                logger.Error(ex);
                return false;
            }
            return true;
        }

        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            var searchPatterns = searchPattern.Split('|');
            var files = new List<string>();
            foreach (var sp in searchPatterns)
                files.AddRange(System.IO.Directory.GetFiles(path, sp, searchOption));
            files.Sort();
            return files.ToArray();
        }

        public static string ReadFile(string sFilename)
        {
            var s = "";
            if (System.IO.File.Exists(sFilename))
            {
                var re = new StreamReader(sFilename, Encoding.Default);
                s = re.ReadToEnd();
                re.Close();
            }

            return s;
        }

        public static void WriteFile(string sFilename, string sLines)
        {
            var wr = new StreamWriter(sFilename);
            wr.Write(sLines);
            wr.Close();
        }

        public static void Append(string sFilename, string sLines)
        {
            var wr = new StreamWriter(sFilename, true);
            wr.Write(sLines);
            wr.Close();
        }

        public static string ReadLine(string sFilename, int iLine)
        {
            var sLine = "";
            float iAt = 0;
            if (System.IO.File.Exists(sFilename))
            {
                var re = new StreamReader(sFilename, Encoding.Default);
                while (!re.EndOfStream && iAt < iLine)
                {
                    iAt++;
                    sLine = re.ReadLine();
                }
                re.Close();
                if (iAt < iLine)
                    sLine = "";
            }
            return sLine;
        }

        public static void WriteLine(string sFilename, int iLine, string sLines, bool bReplace)
        {
            var s = "";
            string[] sc = { "\r\n" };
            if (System.IO.File.Exists(sFilename))
            {
                var re = new StreamReader(sFilename, Encoding.Default);
                s = re.ReadToEnd();
                re.Close();
            }
            var s1 = s.Split(sc, StringSplitOptions.None);
            if (s1.Length >= iLine)
            {
                if (!bReplace)
                    s1[iLine - 1] = sLines + "\r\n" + s1[iLine - 1];
                else
                    s1[iLine - 1] = sLines;

                s = "";
                for (var i = 0; i < s1.Length - 1; i++)
                    s = s + s1[i] + "\r\n";
                s += s1[s1.Length - 1];
            }
            else
            {
                for (var i = 0; i < iLine - s1.Length; i++)
                    s += "\r\n";
                s += sLines;
            }

            var wr = new StreamWriter(sFilename);
            wr.Write(s);
            wr.Close();
        }

        public static bool IsPdf(byte[] fileContent)
        {
            return fileContent.Take(Math.Min(1024, fileContent.Length)).SearchForSequence<byte>(new byte[1][] { new byte[] { 0x25, 0x50, 0x44, 0x46 } });
        }

        //http://stackoverflow.com/questions/2231304/is-there-an-easy-way-to-append-to-an-existing-binaryformatter-serialized-file
        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false)
        {
            using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }

        public static T ReadFromBinaryFile<T>(string filePath)
        {
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter();
                return (T)binaryFormatter.Deserialize(stream);
            }
        }

        //http://www.sonrisa-informatik.de/blog/c-einfacher-mit-xml-dateien-arbeiten/
        public static void WriteToXmlFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            TextWriter writer = null;
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                writer = new StreamWriter(filePath, append);
                serializer.Serialize(writer, objectToWrite);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        public static T ReadFromXmlFile<T>(string filePath) where T : new()
        {
            TextReader reader = null;
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                reader = new StreamReader(filePath);
                return (T)serializer.Deserialize(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        public static bool ImplementsInterface(Type interfaceType, Type implementorType, bool throwException = false)
        {
            if (interfaceType.IsAssignableFrom(implementorType)) return true;

            if (throwException)
                throw new NotSupportedException(string.Format(
                    "The {0} interface is not implemented by {1}.",
                    interfaceType.FullName,
                    implementorType.FullName));

            return false;
        }

        #endregion Locations

        #region Reflections

        public static object GetProperty(object containingObject, string propertyName)
        {
            if (containingObject == null || string.IsNullOrEmpty(propertyName))
            {
                logger.Info("GetProperty: " + containingObject + " Property: " + propertyName);
                return null;
            }
            object PropertyValue = containingObject.GetType().InvokeMember(propertyName, BindingFlags.GetProperty, null, containingObject, null);
            return PropertyValue;
        }

        //http://www.codeproject.com/Articles/577435/Brushes-Convert-String-String-Color-Name-to-SolidC
        public static object GetNestedPropertyValue(object containingObject, string propertyName, char splitchar = '.')
        {
            foreach (var part in propertyName.Split(splitchar))
            {
                if (containingObject == null)
                    return null;
                var type = containingObject.GetType();
                var info = type.GetProperty(part);
                if (info == null)
                    return null;
                containingObject = info.GetValue(containingObject, null);
            }
            return containingObject;
        }

        public static Type GetType(string name, string assemblyName = null)
        {
            Type type = null;
            try
            {
                if (!string.IsNullOrEmpty(assemblyName))
                    name = string.Format("{0}, {1}", name, assemblyName);
                type = Type.GetType(name, true);
            }
            catch (Exception e)
            {
                logger.Info(e);
            }
            return type;
        }

        private static Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        public static bool TryFindType(string typeName, out Type t)
        {
            lock (typeCache)
            {
                if (!typeCache.TryGetValue(typeName, out t))
                {
                    foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        t = a.GetType(typeName);
                        if (t != null) break;
                    }
                    typeCache[typeName] = t;
                }
            }
            return t != null;
        }

        public static object GetInstance(Type type)
        {
            object result = null;
            try
            {
                result = Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                logger.Info(e);
            }
            return result;
        }

        public static void SetProperty(string typename, string propertyname, object value)
        {
            try
            {
                var type = GetType(typename);
                var instance = GetInstance(type);
                var info = type.GetProperty(propertyname);
                //set property
                info.SetValue(instance, value, null);
            }
            catch(Exception e)
            {
                logger.Info(e);
            }
        }

        #endregion Reflections

        public static XmlDocument GetXmlDocument(Stream xmlStream)
        {
            if (xmlStream == null)
                return null;
            try
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(xmlStream);
                return doc;
            }
            catch (Exception e)
            {
                logger.Error("Konnte XML-Dokument nicht erzeugen (20140617093157): {0}", e.Message);
            }
            return null;
        }

        public static XmlDocument GetXmlDocument(string xmlString)
        {
            if (string.IsNullOrEmpty(xmlString))
                return null;

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlString);
                return xmlDoc;
            }
            catch (Exception e)
            {
                logger.Error("Konnte XML-Dokument nicht erzeugen (20140617093150): {0}", e.Message);
            }
            return null;
        }

        public static string GetXmlNodeString(XmlDocument xmlDocument, string xpathNodeName)
        {
            var xmlNode = GetXmlNode(xmlDocument, xpathNodeName);
            if (xmlNode == null) return null;
            return xmlNode.OuterXml;
        }

        public static string GetXmlNodeText(XmlDocument xmlDocument, string xpathNodeName)
        {
            var xmlNode = GetXmlNode(xmlDocument, xpathNodeName);
            return xmlNode == null ? null : xmlNode.InnerText;
        }

        public static string GetXmlAttributeContent(XmlDocument xmlDocument, string xpathNodeName, string attributeName)
        {
            if (string.IsNullOrEmpty(attributeName)) return null;
            var xmlNode = GetXmlNode(xmlDocument, xpathNodeName);
            return xmlNode != null && xmlNode.Attributes != null ? xmlNode.Attributes[attributeName].InnerText : null;
        }

        public static XmlNode GetXmlNode(XmlDocument xmlDocument, string xpathNodeName)
        {
            if (string.IsNullOrEmpty(xpathNodeName) || xmlDocument == null) return null;
            var mgr = new XmlNamespaceManager(xmlDocument.NameTable);
            var defaultNamespace = xmlDocument.DocumentElement != null ? xmlDocument.DocumentElement.NamespaceURI : "http://www.galsania.example/schema/mobil/galsania-mobil-license";
            mgr.AddNamespace("bns", defaultNamespace);
            return xmlDocument.SelectSingleNode(string.Format("//bns:{0}", xpathNodeName.Trim('/')), mgr);
        }

        public static XmlNode CreateXmlNode(XmlDocument xmlDocument, string xpathNode, string content = null)
        {
            return CreateXmlNode(xmlDocument, xmlDocument, xpathNode, content);
        }

        public static XmlNode CreateXmlNode(XmlDocument xmlDocument, XmlNode parent, string xpathNode, string content = null)
        {
            var normalizedPath = xpathNode.Trim(new char[] { '/' });
            var slashPos = normalizedPath.Split(new char[] { '/' });
            var firstLayer = slashPos.First();
            if (string.IsNullOrEmpty(firstLayer))
            {
                if (content != null)
                    parent.InnerText = content;

                return parent;
            }
            var nextLayer = parent.SelectSingleNode(firstLayer) ?? parent.AppendChild(xmlDocument.CreateElement(firstLayer));
            var furtherPath = string.Join("/", slashPos.Skip(1).ToArray());

            return CreateXmlNode(xmlDocument, nextLayer, furtherPath, content);
        }

        public static void RemoveXmlNode(XmlDocument xmlDocument, string xpathNode)
        {
            var xmlNode = xmlDocument.SelectSingleNode(xpathNode);
            if (xmlNode == null)
                return;
            xmlNode.ParentNode.RemoveChild(xmlNode);
        }

        #region Compression

        //MemoryStreams needs to be disposed afterwards
        public static IList<Tuple<string, MemoryStream>> LoadEntriesFromZip(Stream zipStream, string password = null)
        {
            IList<Tuple<string, MemoryStream>> entries = new List<Tuple<string, MemoryStream>>();
            using (var zipFile = ZipFile.Read(zipStream))
            {
                foreach (ZipEntry entry in zipFile)
                {
                    var memoryStream = new MemoryStream();
                    if (password != null && entry.Encryption != EncryptionAlgorithm.None)
                        entry.Password = password;

                    entry.Extract(memoryStream);
                    memoryStream.Position = 0;
                    entries.Add(new Tuple<string, MemoryStream>(entry.FileName, memoryStream));
                }
            }
            return entries;
        }

        public static int CreateZipFromStream(IList<Tuple<string, Stream>> sourceEntries, Stream destStream)
        {
            var result = 0;
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                foreach (var item in sourceEntries)
                {
                    item.Item2.Position = 0;
                    zip.AddEntry(item.Item1, item.Item2);
                    result++;
                }
                zip.Save(destStream);
            }
            return result;
        }

        public static MemoryStream Decompress(byte[] input)
        {
            var decompressdStream = new MemoryStream();
            using (var memoryStream = new MemoryStream(input))
            using (var deflateStream = new Ionic.Zlib.DeflateStream(memoryStream, Ionic.Zlib.CompressionMode.Decompress))
                deflateStream.CopyTo(decompressdStream);
            decompressdStream.Position = 0;
            return decompressdStream;
        }

        public static MemoryStream Compress(byte[] input)
        {
            byte[] compressedData = null;
            using (var outStream = new MemoryStream())
            {
                using (var gzip = new Ionic.Zlib.DeflateStream(outStream, Ionic.Zlib.CompressionMode.Compress))
                    gzip.Write(input, 0, input.Length);
                compressedData = outStream.ToArray();
            }
            return new MemoryStream(compressedData);
        }

        public static string DecompressBase64(string base64String)
        {
            var inputData = Convert.FromBase64String(base64String);
            var firstStreamResult = Decompress(inputData).ToArray();
            return Encoding.UTF8.GetString(firstStreamResult);
        }

        public static string CompressBase64(string normString)
        {
            var originalStreamData = Encoding.UTF8.GetBytes(normString);
            var compressedStreamResult = Compress(originalStreamData);
            return Convert.ToBase64String(compressedStreamResult.ToArray());
        }

        #endregion Compression

        #region Commandline

        public static string CommandLine_UserDirectory { get; set; }
        public static string CommandLine_LicenseFileName { get; set; }
        public static string CommandLine_DatabaseLocation { get; set; }
        public static string CommandLine_DefaultSyncJobs { get; set; }
        public static string CommandLine_ImmediateSync { get; set; }
        public static bool CommandLine_EnableInterprocessMessaging { get; set; }
        public static bool CommandLine_SeveralInstances { get; set; }
        public static List<Tuple<string, string>> CommandLine_RemotingTestParams { get; set; }
        public static bool CommandLineForceReportReloading { get; private set; }
        public static int CommandLineVmCatalogMapperAsyncDelay { get; private set; }
        public static bool CommandlineDisableDbEfsEncrypt { get; private set; }
        public static bool CommandlineDisableTethering { get; private set; }

        class LocalCommandLineParams
        {
            [Option('u', "userdir", Required = false)]
            public string CommandLineUserDirectory { get; set; }

            [Option('l', "license", Required = false)]
            public string CommandLineLicenseFileName { get; set; }

            [Option('p', "dbpath", Required = false)]
            public string CommandLineDatabaseLocation { get; set; }

            [Option('j', "syncjobs", Required = false)]
            public string CommandLineDefaultSync { get; set; }

            [Option('i', "immediatesync", Required = false)]
            public string CommandLineImmediateSync { get; set; }

            [Option('r', "remoteparams", Required = false)]
            public IEnumerable<string> CommandLineRemotingTestParams { get; set; }

            [Option('m', "messaging", Default = false, Required = false)]
            public bool CommandLineEnableInterprocessMessaging { get; set; }

            [Option('s', "several", Default = false, Required = false)]
            public bool CommandLineSeveralInstances { get; set; }

            [Option('f', "forcereportreloading", Required = false)]
            public bool CommandLineForceReportReloading { get; set; }

            [Option('v', "vmcatalogmapperdelay", Required = false)]
            public int CommandLineVmCatalogMapperAsyncDelay { get; set; }

            [Option('x', "disabledbefsencrypt", Required = false)]
            public bool CommandLineDisableDbEfsEncrypt { get; set; }

            [Option('t', "disableforcethethering", Required = false)]
            public bool CommandLineDisableTethering { get; set; }
        }

        public static void ParseCommandLine()
        {
            CommandLine_EnableInterprocessMessaging = false;
            var len = Environment.GetCommandLineArgs().Count() - 1;

            var parameters = new string[len];
            Array.Copy(Environment.GetCommandLineArgs(), 1, parameters, 0, len);
            if (parameters.Length == 0)
            {
                //try to get params from file "client.run"
                var runFile = Path.Combine(GetApplicationDirectory(), "client.run");
                if (System.IO.File.Exists(runFile))
                {
                    var runParameters = new List<string>();
                    var runText = System.IO.File.ReadAllText(runFile, Encoding.ASCII).Trim();
                    Regex regCommandlineParams = new Regex(@"(?<=[-{1,2}|/])(?<name>[a-zA-Z0-9]*)[ |:|""]*(?<value>[\w|.|?|=|&|+| |:|/|\\|\[|\]|_|;]*)(?=[ |""]|$)");
                    var regCommandlineResult = regCommandlineParams.Matches(runText);
                    foreach (var cmdparam in regCommandlineResult.Cast<Match>())
                    {
                        runParameters.Add("-" + cmdparam.Groups["name"].Value);
                        if (!string.IsNullOrEmpty(cmdparam.Groups["value"].Value))
                            runParameters.Add(cmdparam.Groups["value"].Value);
                    }
                    parameters = runParameters.ToArray();
                }
            }
            if (parameters.Length > 0)
            {
                StoreCommandLineParameters(parameters);
                var commandLineParams = new LocalCommandLineParams();
                CommandLine.Parser.Default.ParseArguments<LocalCommandLineParams>(parameters).WithParsed(o => commandLineParams = o);
                CommandLine_UserDirectory = commandLineParams.CommandLineUserDirectory != null ? ReplacePlaceHolders(commandLineParams.CommandLineUserDirectory) : null;
                CommandLine_LicenseFileName = commandLineParams.CommandLineLicenseFileName != null ? ReplacePlaceHolders(commandLineParams.CommandLineLicenseFileName) : null;
                CommandLine_DatabaseLocation = commandLineParams.CommandLineDatabaseLocation != null ? ReplacePlaceHolders(commandLineParams.CommandLineDatabaseLocation) : null;
                CommandLine_DefaultSyncJobs = commandLineParams.CommandLineDefaultSync;
                CommandLine_ImmediateSync = commandLineParams.CommandLineImmediateSync;
                CommandLineForceReportReloading = commandLineParams.CommandLineForceReportReloading;
                CommandLine_EnableInterprocessMessaging = commandLineParams.CommandLineEnableInterprocessMessaging;
                CommandLine_SeveralInstances = commandLineParams.CommandLineSeveralInstances;
                CommandLineVmCatalogMapperAsyncDelay = commandLineParams.CommandLineVmCatalogMapperAsyncDelay;
                CommandlineDisableDbEfsEncrypt = commandLineParams.CommandLineDisableDbEfsEncrypt;
                CommandlineDisableTethering = commandLineParams.CommandLineDisableTethering;

                CommandLine_RemotingTestParams = new List<Tuple<string, string>>();
                if (commandLineParams.CommandLineRemotingTestParams != null)
                    foreach (var param in commandLineParams.CommandLineRemotingTestParams.Where(param => !string.IsNullOrEmpty(param)))
                    {
                        var keyValuePair = param.Split('=');
                        if (keyValuePair.Count() == 2)
                            CommandLine_RemotingTestParams.Add(new Tuple<string, string>(keyValuePair[0], keyValuePair[1]));
                    }
            }
        }

        //http://stackoverflow.com/questions/5045504/how-to-get-the-command-line-as-string-in-wpf
        public static string CommandLineParams => _commandLineParams;

        private static string _commandLineParams;

        private static void StoreCommandLineParameters(string[] cmd)
        {
            var commandLine = "";

            foreach (var x in cmd)
                commandLine = commandLine + " \"" + x + "\" ";

            _commandLineParams = commandLine;
        }

        public static string ReplacePlaceHolders(string input)
        {
            if (input != null)
            {
                input = input.Replace("[ApplicationDirectory]", GetApplicationDirectory());
                input = input.Replace("[CommonDirectory]", GetCommonDirectory());
                input = input.Replace("[TempDirectory]", Path.GetTempPath());
                input = input.Replace("[LocalApplicationDataDirectory]", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                input = input.Replace("[UserProfile]", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            }
            return input;
        }

        public static bool IsTestEnvironmentDefined => CommandLine_SeveralInstances || CommandLine_RemotingTestParams != null && CommandLine_RemotingTestParams.Count > 0;

        #endregion Commandline

        #region Directories

        public const string LICENSE_FILE_NAME = "user-license.xml";
        public const string USER_SETTINGS_FILE_NAME = "user-config.xml";

        public static string GetUserSettingsDirectory(bool forceCreation = true)
        {
            var result = !string.IsNullOrEmpty(CommandLine_UserDirectory)
                ? CommandLine_UserDirectory
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SETTINGS_DIRECTORY_NAME);
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        private const string COMPANY_NAME = "GALSANIA";
        public const string SETTINGS_DIRECTORY_NAME = "BALVImobilXT";

        public static string GetCommonDirectory(bool forceCreation = true)
        {
            var result = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), COMPANY_NAME, SETTINGS_DIRECTORY_NAME);
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        public static string GetGridSettingsDirectory(bool forceCreation = true)
        {
            var result = Path.Combine(GetUserSettingsDirectory(), "gridsettings");
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        private const string ARCHIVE_DIRECTORY_NAME = "archive";

        public static string GetArchiveDirectory(string baseDirectory)
        {
            return Path.Combine(baseDirectory, ARCHIVE_DIRECTORY_NAME);
        }

        public static void MoveFileToArchiveDirectory(string archiveDirectory, string fileName)
        {
            var targetFileName = Path.Combine(archiveDirectory, Path.GetFileName(fileName));
            System.IO.File.Delete(targetFileName);
            System.IO.File.Move(fileName, targetFileName);
        }

        private const string EXTENSION_DIRECTORY_NAME = "Extensions";

        public static string GetExtensionDirectory()
        {
            return Path.Combine(GetApplicationDirectory(), EXTENSION_DIRECTORY_NAME);
        }

        private const string REPORT_DIRECTORY_NAME = "Reports";

        public static string GetReportDirectory()
        {
            return Path.Combine(GetApplicationDirectory(), REPORT_DIRECTORY_NAME);
        }

        private const string DOCUMENT_DIRECTORY_NAME = "Documents";

        public static string GetDocumentDirectory(bool forceCreation = true)
        {
            // Must be UserSettingsDirectory because communication1 hard-coded determines the cached files!
            var result = Path.Combine(GetUserSettingsDirectory(), DOCUMENT_DIRECTORY_NAME);
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        private const string DOCUMENT_CACHE_DIRECTORY_NAME = "DocumentCache";
        private const string EMAIL_DOCUMENT_CACHE_DIRECTORY_NAME = "EmailCache";

        public static string GetDocumentCacheDirectory(bool forceCreation = true)
        {
            var result = Path.Combine(GetUserSettingsDirectory(), DOCUMENT_CACHE_DIRECTORY_NAME);
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        private const string THUMB_CACHE_DIRECTORY_NAME = "ThumbCache";

        public static string GetThumbsDirectory()
        {
            var result = Path.Combine(GetUserSettingsDirectory(), DOCUMENT_CACHE_DIRECTORY_NAME, THUMB_CACHE_DIRECTORY_NAME);
            CreateDirectory(result);
            return result;
        }

        public static string GetEmailCacheDirectory()
        {
            var result = Path.Combine(GetUserSettingsDirectory(), DOCUMENT_CACHE_DIRECTORY_NAME, EMAIL_DOCUMENT_CACHE_DIRECTORY_NAME);
            CreateDirectory(result);
            return result;
        }

        public static string GetFirebirdTempDirectory(bool forceCreation = true)
        {
            var result = Path.Combine(GetUserSettingsDirectory(), "firebird-temp");
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        //Caches a file from a bytearray, which is necessary for external applications (like PdfPreviewer)
        //The File is not deleted after this operation. Stream the data to a temporary file.
        public static string CacheByteArrayAsFile(string directory, byte[] data)
        {
            var fileName = Path.Combine(directory, Guid.NewGuid().ToString());
            var writer = new FileStream(fileName, FileMode.Create);
            writer.Write(data, 0, data.Length);
            writer.Close();
            return fileName;
        }

        public static void SaveToFile(string filename, byte[] data)
        {
            if (data == null || data.Length <= 0) return;
            var writer = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);
            writer.Write(data, 0, data.Length);
            writer.Close();
        }

        private const string PLUGINS_DIRECTORY_NAME = "Plugins";

        public static string GetPluginsDirectory(bool forceCreation = true)
        {
            var result = Path.Combine(GetUserSettingsDirectory(), PLUGINS_DIRECTORY_NAME);
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        private const string SCRIPTS_DIRECTORY_NAME = "Scripts";

        public static string GetScriptsDirectory(bool forceCreation = true)
        {
            var result = Path.Combine(GetUserSettingsDirectory(), SCRIPTS_DIRECTORY_NAME);
            if (forceCreation)
                CreateDirectory(result);
            return result;
        }

        #endregion Directories

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static bool IsAdmin()
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            var wp = (WindowsPrincipal)Thread.CurrentPrincipal;
            return wp.IsInRole(WindowsBuiltInRole.Administrator);
        }

        //https://stackify.com/csharp-remove-control-characters/
        public static string Convert4Ip(string text, Dictionary<string, string> replaceList = null)
        {
            var textResult = text;

            //Get rid of any control characters
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"[‘|’|‚]", "'");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"[“|”|„]", "\"");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"…", "...");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"[–|—]", "-");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"ˆ", "^");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"‹", "<");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"›", ">");
            textResult = System.Text.RegularExpressions.Regex.Replace(textResult, @"[˜|\u00A0]", " ");

            textResult = ReplaceCharacters(textResult, replaceList);

            var destEncoding = Encoding.GetEncoding("ISO-8859-1", new EncoderReplacementFallback(""), new DecoderReplacementFallback(""));
            var bytes = destEncoding.GetBytes(textResult);
            return destEncoding.GetString(bytes);
        }

        public static string ConvertMaskCharacters(string text)
        {
            var resultText = text;
            resultText = resultText.Replace("\\", "\\\\");
            resultText = resultText.Replace("0", "\\0");
            resultText = resultText.Replace("9", "\\9");
            resultText = resultText.Replace("#", "\\#");
            resultText = resultText.Replace("L", "\\L");
            resultText = resultText.Replace("?", "\\?");
            resultText = resultText.Replace("&", "\\&");
            resultText = resultText.Replace("C", "\\C");
            resultText = resultText.Replace("A", "\\A");
            resultText = resultText.Replace("a", "\\a");
            resultText = resultText.Replace(".", "\\.");
            resultText = resultText.Replace(",", "\\,");
            resultText = resultText.Replace(":", "\\:");
            resultText = resultText.Replace("/", "\\/");
            resultText = resultText.Replace("$", "\\$");
            resultText = resultText.Replace("<", "\\<");
            resultText = resultText.Replace(">", "\\>");
            resultText = resultText.Replace("|", "\\|");
            return resultText;
        }

        public static Bitmap GetCrestFile(int formWith = 200, int formHeight = 200)
        {
            var file = new FileInfo(Path.Combine(GetUserSettingsDirectory(), "Wappen.png"));
            return file.Exists ? Resize(GetBitmap(file.FullName), formWith, formHeight) : new Bitmap(5, 5);
        }

        public static BitmapFrame GetCrestFile(out string imagePath)
        {
            imagePath = Path.Combine(GetUserSettingsDirectory(), "Wappen.png");
            var file = new FileInfo(imagePath);
            return file.Exists ? GetBitmapFrame(imagePath) : null;
        }

        public static void RemoveCrestFile()
        {
            var imagePath = Path.Combine(GetUserSettingsDirectory(), "Wappen.png");
            var file = new FileInfo(imagePath);
            if (file.Exists)
                file.Delete();
        }

        public static IWebProxy TransparentProxy { get; set; }

        #region test methods

        private TObject DeepLoadObject<TObject>(TObject obj, Func<TObject, TObject> loaderFunc)
        {
            return loaderFunc(obj);
        }

        // Print all folders and files from a given directory path (recursive function)
        public static void PrintProgramFiles(string path, int level = 0, string[] excludePath = null)
        {
            try
            {
                var folderName = Path.GetFileName(path);
                // Exclude system and hidden paths
                if (excludePath != null && excludePath.Any(p => string.Equals(folderName, p, StringComparison.OrdinalIgnoreCase)))
                {
                    logger.Info("Excluding Folder: " + folderName);
                    return;
                }
                var space = "";
                var dash = "";
                for (var i = 0; i < level; i++)
                {
                    space += "   ";
                    dash += "---";
                }

                if (level == 0)
                    logger.Info("Dateien und Ordner des Verzeichnisses '{0}'", path);
                else
                    logger.Info("{0}> Unterverzeichnis '{1}':", dash, path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                foreach (var fileName in Directory.GetFiles(path))
                {
                    var f = new FileInfo(fileName);
                    var version = FileVersionInfo.GetVersionInfo(fileName).FileVersion;
                    logger.Info("{0}  Name: {1} (Size: {2}, Time: {3}{4})", space, f.Name, f.Length, f.CreationTime, string.IsNullOrEmpty(version) ? "" : ", Version: " + version);
                }
                level++;
                foreach (var directoryName in Directory.GetDirectories(path))
                    PrintProgramFiles(directoryName, level, excludePath);
            }
            catch (Exception exp)
            {
                logger.Error(exp.Message);
            }
        }

        #endregion test methods

        #region Format

        // Calculate size difference between bytes and megabytes
        public static string CalculateSize(long bytes)
        {
            var kb = bytes / 1024.0;
            return kb < 1024 ? Math.Round(kb, 2) + " KB" : Math.Round(kb / 1024.0, 2) + " MB";
        }

        public static string GenerateGUID()
        {
            return System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
        }

        public static bool PreserveScriptsDirectory { get; set; }
        public static void RestartMe(string customCmdScript = null, int waitTimeBeforeRestart = 1)
        {
            // Create restart script in scripts directory
            var commandLinePath = Path.Combine(GetUserSettingsDirectory(), GetScriptsDirectory(), GenerateGUID() + ".cmd");

            var pid = Process.GetCurrentProcess().Id;
            using (var sw = System.IO.File.CreateText(commandLinePath))
            {
                sw.WriteLine("@echo off");
                sw.WriteLine(":LOOP");
                sw.WriteLine("TASKLIST /FI \"PID eq {0}\" | find /i \"{0}\" >nul 2>&1", pid);
                sw.WriteLine("IF ERRORLEVEL 1 (");
                sw.WriteLine("  GOTO CONTINUE");
                sw.WriteLine(") ELSE (");
                sw.WriteLine("  Timeout /T {0} /Nobreak", waitTimeBeforeRestart);
                sw.WriteLine("  GOTO LOOP");
                sw.WriteLine(")");
                sw.WriteLine(":CONTINUE");
                if (customCmdScript != null)
                    sw.WriteLine(customCmdScript);
                sw.WriteLine(string.Format("START /D \"{0}\" client.exe {1}", GetApplicationDirectory(),
                    Environment.GetCommandLineArgs().Skip(1).Aggregate("\"", (current, t) => current + t + "\" \"")).TrimEnd('"'));
                sw.Close();
            }
            MoveFileEx(commandLinePath, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
            var proc = new Process
            {
                StartInfo =
                {
                    FileName = commandLinePath,
                    WorkingDirectory = Path.GetDirectoryName(GetApplicationDirectory()),
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                }
            };
            proc.Start();
            PreserveScriptsDirectory = true;
            System.Windows.Application.Current.Shutdown();
        }

        //http://www.csharp-station.com/HowTo/SortGenericList.aspx
        //http://www.codeproject.com/Articles/413775/Topi-a-Csharp-Collection-Sort-by-Propert
        //http://www.dotnetperls.com/icomparable
        public static void SortListByPropertyName<T>(List<T> list, bool isAscending, string propertyName)
        {
            if (isAscending)
                list.Sort((t1, t2) =>
                {
                    var comparable = GetNestedPropertyValue(t1, propertyName) as IComparable;
                    var other = GetNestedPropertyValue(t2, propertyName);
                    return comparable != null ? comparable.CompareTo(other) : (other == null ? 0 : -1);
                });
            else
                list.Sort((t2, t1) =>
                {
                    var comparable = GetNestedPropertyValue(t1, propertyName) as IComparable;
                    var other = GetNestedPropertyValue(t2, propertyName);
                    return comparable != null ? comparable.CompareTo(other) : (other == null ? 0 : -1);
                });
        }

        public static bool CanContinueLoading(Type type, object datacontext)
        {
            var canContinue = datacontext != null;
            if (canContinue)
                logger.Info(">>>>>>>>> Loading View '{0}' with DataContext '{1}' <<<<<<<<<", type.Name, datacontext.GetType().Name);
            else
                logger.Error(">>>>>>>>> Loading View '{0}' with DataContext '{1}' <<<<<<<<<", type.Name, "Not Set!");
            return canContinue;
        }

        public static string GetFullyQualifiedEnumName(object enumsen)
        {
            var enumType = enumsen.GetType();
            if (enumsen == null || !enumType.IsEnum)
                throw new ArgumentException("Must be an enum");

            return $"{enumType.Namespace}.{enumType.Name}.{Enum.GetName(enumType, enumsen)}";
        }

        public static string EnsureSafeFileName(string filename, bool spaces = false)
        {
            if (string.IsNullOrEmpty(filename))
                return filename;

            const string pattern = @"[\\\/:\*\?""<>|]";
            var regEx = new Regex(pattern);
            var result = regEx.Replace(filename, "_");
            return !spaces ? result : result.Replace(" ", "_");
        }

        public static string RestrictStringLength(string s, int size)
        {
            string sResult = null;

            if (s != null && size > 0)
            {
                var length = s.Length <= size ? s.Length : size;
                sResult = s.Substring(0, length);
            }

            return sResult;
        }

        public static string ShortenString(string s, int maxLenght)
        {
            var result = "";
            if (!string.IsNullOrEmpty(s))
            {
                if (s.Length >= maxLenght)
                    result = s.Substring(0, maxLenght - "...".Length) + "...";
                else
                    result = s;
            }
            return result;
        }

        public static string ReplaceCharacters(string text, Dictionary<string, string> replaceList = null)
        {
            // Strip GALSANIA specific characters
            return replaceList == null ? text : replaceList.Aggregate(text, (current, replacePair) => current.Replace(replacePair.Key, replacePair.Value));
        }

        public static bool SafeContainsIgnoreCase(string searchText, string full)
        {
            return !string.IsNullOrEmpty(full) && !string.IsNullOrEmpty(searchText) && full.ToLower().Contains(searchText.ToLower());
        }

        //https://msdn.microsoft.com/en-us/library/system.io.streamreader(v=vs.110).aspx
        public static string StreamToString(Stream stream)
        {
            stream.Position = 0;
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        public static string TrimmedOrDefault(string str, string def = null)
        {
            if (string.IsNullOrEmpty(str)) return def;
            return str.Trim();
        }

        public static string RemoveWhitespace(string input)
        {
            return input == null ? "" : new string(input.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        //http://stackoverflow.com/questions/4326461/how-to-determine-if-string-contains-specific-substring-within-the-first-n-charac
        public static bool ContainsWords(string textWithWords, string input, bool ignoreCase = true)
        {
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(textWithWords))
            {
                if (ignoreCase)
                {
                    textWithWords = textWithWords.ToLower();
                    input = input.ToLower();
                }

                var splitList = textWithWords.SplitNoEmptyResults(' ');
                return splitList.Aggregate(true, (current, condition) => current & input.Contains(condition.ToLower()));
            }
            return false;
        }

        //https://stackoverflow.com/questions/5342375/regex-email-validation
        //https://msdn.microsoft.com/en-us/library/01escwtf(v=vs.110).aspx
        //http://www.regular-expressions.info/email.html
        public static bool IsValidEmail(string strIn)
        {
            // Return true if strIn is in valid e-mail format.
            if (String.IsNullOrEmpty(strIn))
                return false;
            var invalid = false;

            // Use IdnMapping class to convert Unicode domain names.
            try
            {
                strIn = Regex.Replace(strIn, @"(@)(.+)$", match =>
                {
                    var idn = new IdnMapping();
                    var domainName = match.Groups[2].Value;
                    try
                    {
                        domainName = idn.GetAscii(domainName);
                    }
                    catch (ArgumentException)
                    {
                        invalid = true;
                    }
                    return match.Groups[1].Value + domainName;
                }, RegexOptions.None, TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }

            if (invalid)
                return false;

            // Return true if strIn is in valid e-mail format.
            try
            {
                return Regex.IsMatch(strIn,
                    @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        #endregion Format

        #region WebsiteParsing

        public static List<Tuple<string, string>> ParseTextStream(Stream stream, List<string> parseValues, string regularExpression = null, Encoding encoding = null)
        {
            var values = new List<Tuple<string, string>>();
            if (stream == null)
                return values;
            if (parseValues == null)
                parseValues = new List<string>();

            if (encoding == null) encoding = Encoding.Default;
            if (string.IsNullOrEmpty(regularExpression))
            {
                regularExpression = "^#ParseValue#(.+)";
                if (parseValues.Count == 0)
                    regularExpression = "(.+)";
            }

            var sr = new StreamReader(stream, encoding);
            string line;

            if (regularExpression.Contains("#ParseValue#") && parseValues.Count > 0)
                while ((line = sr.ReadLine()) != null)
                    foreach (var parseValue in parseValues)
                    {
                        var reg = new Regex(regularExpression.Replace("#ParseValue#", parseValue), RegexOptions.IgnoreCase);
                        var m = reg.Match(line);
                        if (m.Success)
                        {
                            if (m.Groups.Count == 1)
                                values.Add(new Tuple<string, string>(parseValue, m.Groups[0].Value));
                            else
                                for (var gid = 1; gid < m.Groups.Count; gid++)
                                    values.Add(new Tuple<string, string>(parseValue, m.Groups[gid].Value));
                        }
                    }
            else
            {
                var lineNr = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    lineNr++;
                    var reg = new Regex(regularExpression, RegexOptions.IgnoreCase);
                    var m = reg.Match(line);
                    if (m.Success)
                    {
                        if (m.Groups.Count == 1)
                            values.Add(new Tuple<string, string>(regularExpression + " (" + lineNr + ")", m.Groups[0].Value));
                        else
                            for (var gid = 1; gid < m.Groups.Count; gid++)
                                values.Add(new Tuple<string, string>(regularExpression + " (" + lineNr + ")", m.Groups[gid].Value));
                    }
                }
            }

            stream.Close();
            return values;
        }

        public static List<Tuple<string, string>> ParseTextFile(string filename, List<string> parseValues, string regularExpression = null, Encoding encoding = null)
        {
            Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            return ParseTextStream(stream, parseValues, regularExpression, encoding);
        }

        //http://www.sacha-robert.ch/html-website-parsen-mit-regular-expression-regex/
        public static List<Tuple<string, string>> ParseWebsite(string url, List<string> parseValues, string regularExpressions = null, Encoding encoding = null)
        {
            var request = WebRequest.Create(url);

            var response = request.GetResponse();
            var result = ParseTextStream(response.GetResponseStream(), parseValues, regularExpressions, encoding);
            response.Close();
            return result;
        }

        #endregion WebsiteParsing

        public static byte[] GetBytesFromString(string str)
        {
            var bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
