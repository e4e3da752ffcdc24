using System;

namespace JalvaTor.Framework.exception
{
    /// <summary>
    /// Its message is a resource key, shown through the global resource manager.
    /// </summary>
    public class ReferenceNrGenerateException : AppException
    {
        public ReferenceNrGenerateException(string message)
            : base(message)
        {
        }
    }
}
