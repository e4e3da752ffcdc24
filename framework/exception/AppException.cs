using System;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// Its message is a resource key, shown through the global resource manager.
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string message)
            : base(message)
        {
        }

        public AppException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
