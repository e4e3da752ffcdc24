using System;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// Its message is a resource key, shown through the global resource manager.
    /// </summary>
    public class AppParseException : AppException
    {
        public AppParseException(string message)
            : base(message)
        {
        }

        public AppParseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
