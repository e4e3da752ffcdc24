/*
 * Checks the exchange between a workplace and a central server process, and the reading of what
 * the server sends. A full sync sends the unsynced certificates as a packet file, applies the
 * server's change list once, removes old certificates named by a clean entry and downloads only
 * newer reference files. Reference loads that fail on bad XML or a row the table cannot take leave
 * the table and its version number as they were. A certificate package is built as XML, zipped and
 * AES-encrypted the way the server sends one, then parsed back field by field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using JalvaTor.Framework.events;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util.xml;
using Xunit;
using XmlParser = JalvaTor.ZalsaLio.util.xml.XmlParser;

namespace GZEXP.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// Field initializers run for every test instance, so each test gets its own started
        /// workplace.
        /// </summary>
        private readonly Arm arm = CertificateData.StartArm();

        /// <summary>
        /// Two OK-code rows in the DATAPACKET form the reference loader reads.
        /// </summary>
        private const string Okcods = @"<DATAPACKET Version=""2.0""><ROWDATA>
            <ROW code=""0101"" title=""Лошади""/><ROW code=""0102"" title=""Крупный рогатый скот""/></ROWDATA></DATAPACKET>";

        private static string Change(int id, string oldRef, string newRef, int oldStatus, int newStatus, string oldBlank, string newBlank)
        {
            // Placeholders {1} and {2} are the old and new reference numbers, {3} and {4} the
            // statuses, {5} and {6} the blank numbers; Change(7, RefNo(2), RefNo(9), 7, 9, "B2",
            // "NEWB2") moves certificate 2 to RefNo(9) with status 9.
            return string.Format(@"<certificate-change id=""{0}"" date=""01.12.2026 10:00"" oldReferenceNo=""{1}"" oldStatus=""{3}""
                newReferenceNo=""{2}"" newStatus=""{4}"" oldBlankNo=""{5}"" newBlankNo=""{6}""/>", id, oldRef, newRef, oldStatus, newStatus, oldBlank, newBlank);
        }

        [Fact]
        public void ASyncSendsTheUnsyncedAppliesTheChangesAndTakesNewerReferences()
        {
            // Local versions: okcod.xml 0 and wmi.xml 5.
            TestDatabase.Execute("insert into ARM_FILE_VERSION (ID, ARM, FILENAME, VERSION) values (1, 1, 'okcod.xml', 0), (2, 1, 'wmi.xml', 5)");
            CertificateData.Add(1, CertificateData.RefNo(1), 7, sender: "ООО Альфа");
            CertificateData.Add(2, CertificateData.RefNo(2), 7);
            // Certificate 2 is already marked as synced.
            TestDatabase.Execute("update CERTIFICATE set SYNC = 1 where ID = 2");
            // Certificate 3 has status 11 and was created before the date of the clean entry.
            CertificateData.Add(3, CertificateData.RefNo(3), 11, created: new DateTime(2020, 1, 1));
            using (CentralServerProcess server = new CentralServerProcess())
            using (MainWindow window = new MainWindow())
            {
                server.Put("changes/arm1.xml", "<changes><clean date=\"01.01.2021 00:00\"/>"
                    + Change(7, CertificateData.RefNo(2), CertificateData.RefNo(9), 7, 9, "B2", "NEWB2") + "</changes>");
                server.Put("references/okcod.xml", Okcods);
                // The server's okcod version 3 is newer than the local 0, so the file is
                // downloaded; wmi.xml is 5 on both sides and is skipped.
                server.Put("references/okcod.xml.version", "3");
                server.Put("references/wmi.xml", "<DATAPACKET><ROWDATA><ROW code=\"W\" title=\"T\" address=\"A\"/></ROWDATA></DATAPACKET>");
                server.Put("references/wmi.xml.version", "5");

                window.List.OnSyncCertificate();

                // Exactly one packet file is written for workplace 1.
                string packet = File.ReadAllText(Directory.GetFiles(Path.Combine(server.Data, "packets", "arm1")).Single());
                Assert.Contains("ООО Альфа", packet);
                Assert.Contains(CertificateData.RefNo(1), packet);
                // The already synced certificate 2 is not sent again, and the sent certificate 1
                // is now marked synced.
                Assert.DoesNotContain(CertificateData.RefNo(2), packet);
                Assert.Equal(1L, Convert.ToInt64(TestDatabase.Scalar("select SYNC from CERTIFICATE where ID = 1")));
                // Change 7 gives certificate 2 reference RefNo(9), blank NEWB2 and status 9.
                Assert.Equal(CertificateData.RefNo(9) + " NEWB2 9", TestDatabase.Scalar("select REFERENCENO || ' ' || BLANKNO || ' ' || STATUS from CERTIFICATE where ID = 2"));
                Assert.Equal(new[] { CertificateData.RefNo(1), CertificateData.RefNo(9) }, window.Column("ColumnReferenceNo").OrderBy(r => r));
                // The clean entry removed certificate 3.
                Assert.Equal(0L, TestDatabase.Scalar("select count(*) from CERTIFICATE where ID = 3"));
                // The id of the last applied change is kept, 7 here.
                Assert.Equal(7, TestDatabase.Scalar("select LASTCHANGEID from ARM_SYNC_INFO"));
                Assert.Equal(2L, TestDatabase.Scalar("select count(*) from COD_OK"));
                Assert.Equal(3, TestDatabase.Scalar("select VERSION from ARM_FILE_VERSION where FILENAME = 'okcod.xml'"));
                // The skipped WMI file left the table empty.
                Assert.Equal(0L, TestDatabase.Scalar("select count(*) from WMI"));

                // Change 7 would turn status 7 into 9 again; after a second sync it stays 7, so a
                // change already recorded in LASTCHANGEID is not reapplied.
                TestDatabase.Execute("update CERTIFICATE set STATUS = 7 where ID = 2");
                window.List.OnSyncCertificate();
                Assert.Equal(7, TestDatabase.Scalar("select STATUS from CERTIFICATE where ID = 2"));
                // The second sync still writes a second packet file.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(server.Data, "packets", "arm1")).Length);
            }
        }

        [Fact]
        public void ASyncWithoutTheServerLeavesTheCertificatesUnsynced()
        {
            CertificateData.Add(1, CertificateData.RefNo(1), 7);
            using (MainWindow window = new MainWindow())
            {
                // With no server running the sync ends in an error message, closed here with OK.
                Modal.Run(() => window.List.OnSyncCertificate(), Modal.Close<JalvaTor.ZalsaLio.Forms.messages.FrmErrorMessage>(System.Windows.Forms.DialogResult.OK));
            }
            // A failed sync leaves certificate 1 unsynced.
            Assert.Equal(0L, Convert.ToInt64(TestDatabase.Scalar("select SYNC from CERTIFICATE where ID = 1")));
        }

        private static InternetSyncEventArgs.ReferenceFileRecieveEventArgs Received(string name, string version, string content)
        {
            // Wraps the text in a UTF-8 stream with the file name and version the server would
            // report.
            return new InternetSyncEventArgs.ReferenceFileRecieveEventArgs(new MemoryStream(Encoding.UTF8.GetBytes(content)),
                new PojoClasses.FileVersion { name = name, version = version });
        }

        [Fact]
        public void AMalformedReferenceFileLeavesTheTableAsItWas()
        {
            TestDatabase.Execute("insert into ARM_FILE_VERSION (ID, ARM, FILENAME, VERSION) values (1, 1, 'okcod.xml', 1), (2, 1, 'wmi.xml', 1)");
            // The first, valid loads give two OK codes, one WMI row and version 2 for both files.
            OkcodManager.Instance.UpdateReference(arm, Received("okcod.xml", "2", Okcods));
            WmiManager.Instance.UpdateReference(arm, Received("wmi.xml", "2", "<DATAPACKET><ROWDATA><ROW code=\"W\" title=\"T\" address=\"A\"/></ROWDATA></DATAPACKET>"));

            // A row without a title and a truncated file each fail with AppParseException.
            Assert.Throws<AppParseException>(() => OkcodManager.Instance.UpdateReference(arm, Received("okcod.xml", "3", "<DATAPACKET><ROWDATA><ROW code=\"1\"/></ROWDATA></DATAPACKET>")));
            Assert.Throws<AppParseException>(() => WmiManager.Instance.UpdateReference(arm, Received("wmi.xml", "3", "<DATAPACKET><ROWDATA>")));

            Assert.Equal(2L, TestDatabase.Scalar("select count(*) from COD_OK"));
            Assert.Equal(1L, TestDatabase.Scalar("select count(*) from WMI"));
            // The table contents and the stored version are the same as after the valid load.
            Assert.Equal(2, TestDatabase.Scalar("select VERSION from ARM_FILE_VERSION where FILENAME = 'okcod.xml'"));
            // A row the table cannot take (a code over 20 characters) stops the load: the version stays.
            Assert.ThrowsAny<AppException>(() => WmiManager.Instance.UpdateReference(arm, Received("wmi.xml", "3",
                "<DATAPACKET><ROWDATA><ROW code=\"" + new string('W', 21) + "\" title=\"T\" address=\"A\"/></ROWDATA></DATAPACKET>")));
            Assert.Equal(2, TestDatabase.Scalar("select VERSION from ARM_FILE_VERSION where FILENAME = 'wmi.xml'"));
            // A code that is not a number, "x" here, is read as 0.
            Assert.Equal(new[] { "0" }, XmlParser.ParseEcod("<DATAPACKET><ROWDATA><ROW code=\"x\" ru=\"Ящик\"/></ROWDATA></DATAPACKET>", "ecod.xsd").Select(e => e.Code.ToString()));
        }

        /// <summary>
        /// Encrypts a package the way the central server sends one to a workplace.
        /// </summary>
        private static string Package(string xml, string key)
        {
            // The archive is opened with leaveOpen true, so the memory stream stays readable once
            // disposing the archive has written the zip directory.
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("package.xml").Open(), new UTF8Encoding(false)))
            {
                writer.Write(xml);
            }
            string file = Path.GetTempFileName();
            using (Aes aes = Aes.Create())
            {
                // The AES key is the SHA-256 hash of the key string, 32 bytes and so AES-256;
                // Aes.Create defaults to CBC with PKCS7 padding and a random IV.
                aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] data = aes.CreateEncryptor().TransformFinalBlock(zip.ToArray(), 0, (int)zip.Length);
                // The file holds the 16-byte IV followed by the ciphertext, so the reader must
                // take the IV from the front.
                File.WriteAllBytes(file, aes.IV.Concat(data).ToArray());
            }
            return file;
        }

        [Fact]
        public void APackageIsBuiltAndReadBackFromItsEncryptedFile()
        {
            Certificate certificate = new Certificate
            {
                ReferenceNo = CertificateData.RefNo(1), BlankNo = "B1", Status = 7, Sender = "ООО Альфа", Customer = "ЗАО Бета",
                Conclusion = "Соответствует", Created = new DateTime(2026, 12, 1, 10, 0, 0), Issued = new DateTime(2026, 12, 2)
            };
            certificate.Items.Add(new CertificateItem { Title = "Сахар", Code = "0101", Quantity = "5", Certificate = certificate });
            certificate.Producers.Add(new Producer { Title = "Завод", Wmi = "W1", Certificate = certificate });
            // Items and producers point back to their certificate, as the package builder expects.
            string xml = XmlBuilder.BuildCertificatePackageForLocalFile(new List<Certificate> { certificate }, arm);

            // The parser gets the file path, the workplace and the schema name.
            PojoClasses.CertificatePackage package = XmlParser.ParseCertificatePackage(Package(xml, "key-1"), arm, "certificatePackage.xsd");

            Certificate read = package.certificates.Single();
            // Every field, and the workplace passed to the parser, comes back equal.
            Assert.Equal(new object[] { certificate.ReferenceNo, "B1", 7, "ООО Альфа", "ЗАО Бета", certificate.Created, certificate.Issued, arm },
                new object[] { read.ReferenceNo, read.BlankNo, read.Status, read.Sender, read.Customer, read.Created, read.Issued, read.Arm });
            // Each parsed item points to the parsed certificate object itself.
            Assert.Same(read, read.Items.Single().Certificate);
            Assert.Equal("Сахар 5", read.Items[0].Title + " " + read.Items[0].Quantity);
            Assert.Equal("W1", read.Producers.Single().Wmi);
            // A package encrypted under another key string fails with AppParseException.
            Assert.Throws<AppParseException>(() => XmlParser.ParseCertificatePackage(Package(xml, "other key"), arm, "certificatePackage.xsd"));
            // An "x" put in front of the issued date makes that attribute unparseable and gives
            // the package error message.
            string badRow = xml.Replace("issued=\"", "issued=\"x");
            Assert.Equal("error_parsing_certificatePackage",
                Assert.Throws<AppParseException>(() => XmlParser.ParseCertificatePackage(Package(badRow, "key-1"), arm, "certificatePackage.xsd")).Message);
        }
    }
}
