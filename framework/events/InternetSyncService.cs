using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml;

namespace JalvaTor.Framework.events
{
    /// <summary>
    /// Sync with the central server over HTTP: sends a workplace's certificate packet (POST
    /// packet?arm=id, answered with the change file, empty when there is none) and receives the
    /// reference files (GET files, a list of name and version; GET file?name=) newer than the
    /// versions the workplace keeps, raising ReferenceFileRecieve for each.
    /// </summary>
    public class InternetSyncService
    {
        public delegate void ReferenceFileRecieveEventHandler(object sender, InternetSyncEventArgs.ReferenceFileRecieveEventArgs e);

        public event ReferenceFileRecieveEventHandler ReferenceFileRecieve;

        private readonly string server;

        /// <param name="server">Address of the server, e.g. http://127.0.0.1:8085/</param>
        public InternetSyncService(string server)
        {
            this.server = server.EndsWith("/") ? server : server + "/";
        }

        /// <summary>
        /// Sends the packet; returns the change file the server answers with.
        /// </summary>
        public string SendCertificatePackage(Arm arm, string packet)
        {
            try
            {
                return Client().UploadString(server + "packet?arm=" + arm.Id, packet);
            }
            catch (WebException ex)
            {
                throw new AppException("error_sync_send", ex);
            }
        }

        /// <summary>
        /// Receives each reference file whose version on the server is greater than the one the
        /// arm keeps; files the arm keeps no version of are not its references.
        /// </summary>
        public void RecieveReferenceFiles(Arm arm)
        {
            IArmFileVersionManager versionManager = ArmFileVersionManager.Instance;
            foreach (PojoClasses.FileVersion file in GetFileVersions())
            {
                ArmFileVersion kept = versionManager.GetArmFileVersion(arm, file.name);
                if (kept == null || int.Parse(file.version) <= kept.Version)
                {
                    continue;
                }
                string content;
                try
                {
                    content = Client().DownloadString(server + "file?name=" + Uri.EscapeDataString(file.name));
                }
                catch (WebException ex)
                {
                    throw new AppException("error_sync_recieve_file", ex);
                }
                if (ReferenceFileRecieve != null)
                {
                    ReferenceFileRecieve(this, new InternetSyncEventArgs.ReferenceFileRecieveEventArgs(
                        new MemoryStream(Encoding.UTF8.GetBytes(content)), file));
                }
            }
        }

        private IList<PojoClasses.FileVersion> GetFileVersions()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(Client().DownloadString(server + "files"));
            }
            catch (Exception ex)
            {
                throw new AppException("error_sync_recieve_file", ex);
            }
            IList<PojoClasses.FileVersion> files = new List<PojoClasses.FileVersion>();
            foreach (XmlElement file in doc.DocumentElement.SelectNodes("file"))
            {
                files.Add(new PojoClasses.FileVersion { name = file.GetAttribute("name"), version = file.GetAttribute("version") });
            }
            return files;
        }

        private static WebClient Client()
        {
            return new WebClient { Encoding = Encoding.UTF8 };
        }
    }
}
