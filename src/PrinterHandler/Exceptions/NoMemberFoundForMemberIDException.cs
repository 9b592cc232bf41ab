/*
 * Declares an exception type adding nothing to Exception; its constructors take no arguments, a
 * message, or a message and inner exception.
 */
using System;

namespace CheckInClient.src.PrinterHandler.Exceptions
{
     public class NoMemberFoundForMemberIDException : Exception
    {
        /// <summary>
        /// Without a message, Message falls back to the default text Exception supplies.
        /// </summary>
        public NoMemberFoundForMemberIDException()
        {

        }

        public NoMemberFoundForMemberIDException(string message)
            : base(message)
        {

        }

        public NoMemberFoundForMemberIDException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
