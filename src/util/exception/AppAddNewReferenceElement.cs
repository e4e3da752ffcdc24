/*
 * Exception type that passes its message to AppException and adds nothing.
 */
using System;
using JalvaTor.Framework.exception;

namespace JalvaTor.ZalsaLio.util.exception
{
    class AppAddNewReferenceElement : AppException
    {
        public AppAddNewReferenceElement(String message)
            : base(message)
        {
        }
    }
}
