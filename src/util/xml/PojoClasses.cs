/*
 * Nested data classes for exchanging certificate data as XML, extending the framework's
 * PojoClasses. ArmInfo builds a snapshot for an Arm from three sources: the change id of its
 * latest sync record, per-status certificate counts, and machine details read from WMI and the
 * registry. It exposes the snapshot as XML attributes of an "arm" element. CertificateChangeActs
 * maps a "certificate-change" element and converts itself to the framework's CertificateChange.
 * CertificatePackage groups package metadata with a certificate list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;

namespace JalvaTor.ZalsaLio.util.xml
{
    public class PojoClasses : JalvaTor.Framework.util.xml.PojoClasses
    {

        /// <summary>
        /// Plain holder for a package's header values and its certificates; the list starts empty
        /// rather than null, so callers can add to it without creating it.
        /// </summary>
        public class CertificatePackage
        {
            public string program;
            public string programVersion;
            public string programFullVersion;
            public int belmevelNr;
            public int armNr;
            public DateTime? dateOfCreate;
            public int lastKnownChange;
            public IList<Certificate> certificates = new List<Certificate>();
        }

        /// <summary>
        /// Every field serializes as an attribute of a single arm element; several text fields are
        /// capped at 128, 256 or 1024 characters while being filled.
        /// </summary>
        [XmlRoot("arm")]
        public class ArmInfo
        {
            [XmlAttribute]
            public int lastKnownChange;
            [XmlAttribute]
            public long stat7;
            [XmlAttribute]
            public long stat8;
            [XmlAttribute]
            public long stat9;
            [XmlAttribute]
            public long stat10;
            [XmlAttribute]
            public long stat11;
            [XmlAttribute]
            public string cpu;
            [XmlAttribute]
            public string memory;
            [XmlAttribute]
            public string driveCapacity;
            [XmlAttribute]
            public string freeSpace;
            [XmlAttribute]
            public string osVersion;
            [XmlAttribute]
            public string netVersion;
            [XmlAttribute]
            public string programPath;
            [XmlAttribute]
            public string defaultBrowser;


            public ArmInfo()
                : base() { }
            public ArmInfo(Arm arm)
                : this()
            {
                SetArmInfo(arm);
            }

            /// <summary>
            /// Fills the snapshot in three stages: the latest sync record's change id, then
            /// certificate counts by status, then host details probed from WMI and the registry.
            /// </summary>
            public void SetArmInfo(Arm arm)
            {
                ICertificateManager certificateManager = new CertificateManager();
                IArmSyncInfoManager armSyncInfoManager = new ArmSyncInfoManager();

                ArmSyncInfo armSyncInfo = armSyncInfoManager.GetLastArmSyncInfo(arm);
                if (armSyncInfo != null)
                {
                    this.lastKnownChange = armSyncInfo.LastChangeId;
                }

                // Each row is expected to hold a status code at index 0 and its count at index 1,
                // both boxed ints as the casts require.
                IList<Object[]> certStatusCount = certificateManager.GetCertificatesStatusCount(arm);

                foreach (Object[] status in certStatusCount)
                {
                    if (status != null)
                    {
                        // Only codes 7 to 11 are kept, each in its own field; null rows and other
                        // codes are skipped, and a repeated code overwrites the earlier count.
                        switch ((int)status[0])
                        {
                            case 7:
                                this.stat7 = (int)status[1];
                                break;
                            case 8:
                                this.stat8 = (int)status[1];
                                break;
                            case 9:
                                this.stat9 = (int)status[1];
                                break;
                            case 10:
                                this.stat10 = (int)status[1];
                                break;
                            case 11:
                                this.stat11 = (int)status[1];
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Everything below runs in one try block, so if any probe throws, the rest are not
                // attempted. Fields filled before the failure keep their values and later ones
                // stay null.
                try
                {
                    WqlObjectQuery caption = new WqlObjectQuery("Select * from Win32_Processor");
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(caption);

                    int count = 0;
                    foreach (ManagementObject queryObj in searcher.Get())
                    {
                        // Processor names are joined with trailing spaces, so two processors give
                        // "NameA NameB " before the trim below.
                        this.cpu += queryObj["Name"] + " ";
                        count++;
                    }
                    this.cpu = this.cpu.Trim();
                    if (this.cpu.Length > 128)
                    {
                        this.cpu = this.cpu.Substring(0, 128);
                    }

                    caption = new WqlObjectQuery("SELECT * FROM Win32_OperatingSystem");
                    searcher = new ManagementObjectSearcher(caption);
                    foreach (ManagementObject queryObj in searcher.Get())
                    {
                        // FreePhysicalMemory is reported in kilobytes, so dividing by 1024 gives
                        // megabytes; 8388608 KB becomes "8192".
                        this.memory += (((ulong)queryObj["FreePhysicalMemory"]) / 1024).ToString();
                        this.osVersion += queryObj["Caption"] + " " + queryObj["CSDVersion"];
                    }
                    if (this.osVersion.Length > 256)
                    {
                        this.osVersion = this.osVersion.Trim().Substring(0, 256);
                    }

                    // The directory of the assembly's CodeBase URI comes back with this prefix, as
                    // in "file:\C:\App" for an app in C:\App. Cutting the prefix's length leaves
                    // the local path "C:\App".
                    String prefix = "file:\\";
                    String fullPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                    this.programPath = fullPath.Substring(prefix.Length);
                    if (this.programPath.Length > 1024)
                    {
                        this.programPath = this.programPath.Trim().Substring(0, 1024);
                    }
                    // The two characters right after the prefix are the drive letter and colon,
                    // such as "C:", which select the matching Win32_LogicalDisk instance.
                    string diskPath = "\\root\\cimv2:Win32_LogicalDisk.DeviceID='" + fullPath.Substring(fullPath.IndexOf(prefix) + prefix.Length, 2) + "'";

                    ManagementObject disk = new ManagementObject(diskPath);
                    // Size and FreeSpace are in bytes; dividing by 1024 * 1024 gives whole
                    // megabytes, so 500107862016 bytes becomes "476940".
                    this.driveCapacity = ((ulong)disk["Size"] / (1024 * 1024)).ToString();
                    this.freeSpace = ((ulong)disk["FreeSpace"] / (1024 * 1024)).ToString();


                    // Subkey names under the NDP key are joined with spaces as the list of
                    // installed .NET Framework entries, capped at 128 characters.
                    Microsoft.Win32.RegistryKey netFramework = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP", false);
                    foreach (String name in netFramework.GetSubKeyNames())
                    {
                        this.netVersion += name + " ";
                    }
                    this.netVersion = this.netVersion.Trim();
                    if (this.netVersion.Length > 128)
                    {
                        this.netVersion = this.netVersion.Substring(0, 128);
                    }


                    // The default value of the http open command is the command line registered to
                    // open web links; it is stored trimmed and capped at 1024 characters.
                    this.defaultBrowser = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\http\shell\open\command", null, null).ToString().Trim();
                    if (this.defaultBrowser.Length > 1024)
                    {
                        this.defaultBrowser = this.defaultBrowser.Substring(0, 1024);
                    }
                }
                catch (Exception)
                {

                }

            }
        }

        /// <summary>
        /// Mirrors one certificate-change element; the date travels through XmlDate as a string,
        /// while the serializer ignores the DateTime field itself.
        /// </summary>
        [XmlRoot("certificate-change")]
        public class CertificateChangeActs
        {
            [XmlAttribute]
            public int id;

            [XmlIgnore]
            public DateTime date;

            [XmlAttribute]
            public string oldReferenceNo;
            [XmlAttribute]
            public int oldStatus;
            [XmlAttribute]
            public string newReferenceNo;
            [XmlAttribute]
            public int newStatus;

            [XmlAttribute("oldBlankNo")]
            public string oldBlankNoStr;
            [XmlAttribute("newBlankNo")]
            public string newBlankNoStr;

            [XmlAttribute("date")]
            public string XmlDate
            {
                get
                {
                    // The format is day.month.year hour:minute in the invariant culture, so
                    // seconds are dropped on write and the setter throws FormatException on any
                    // other layout.
                    return date.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
                }
                set
                {
                    date = DateTime.ParseExact(value, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Copies every field, including the parsed date and both blank number strings, into a
            /// new framework CertificateChange.
            /// </summary>
            public JalvaTor.Framework.util.xml.PojoClasses.CertificateChange GetCertificateChange()
            {
                return new JalvaTor.Framework.util.xml.PojoClasses.CertificateChange()
                {
                    id = id,
                    date = date,
                    oldReferenceNo = oldReferenceNo,
                    oldStatus = oldStatus,
                    newReferenceNo = newReferenceNo,
                    newStatus = newStatus,
                    oldBlankNoStr = oldBlankNoStr,
                    newBlankNoStr = newBlankNoStr,
                };
            }
        }



    }

}
