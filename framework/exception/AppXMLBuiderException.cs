using System;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// Its message is a resource key, shown through the global resource manager.
    /// </summary>
    public class AppXMLBuiderException : AppException
    {
        public AppXMLBuiderException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
