using System;
using System.IO;
using JalvaTor.Framework.util.xml;

namespace JalvaTor.Framework.events
{
    /// <summary>
    /// Events of the sync with the central server.
    /// </summary>
    public class InternetSyncEventArgs : EventArgs
    {
        /// <summary>
        /// A reference file received from the server.
        /// </summary>
        public class ReferenceFileRecieveEventArgs : EventArgs
        {
            public ReferenceFileRecieveEventArgs(Stream content, PojoClasses.FileVersion fileVersion)
            {
                Content = content;
                FileVersion = fileVersion;
            }

            public Stream Content { get; private set; }

            public PojoClasses.FileVersion FileVersion { get; private set; }
        }
    }
}
