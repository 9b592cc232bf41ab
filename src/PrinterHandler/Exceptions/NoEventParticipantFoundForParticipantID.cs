/*
 * Declares an exception type with no fields of its own, built only through the base Exception
 * constructors.
 */
using System;

namespace CheckInClient.src.PrinterHandler.Exceptions
{
    public class NoEventParticipantFoundForParticipantID : Exception
    {
        public NoEventParticipantFoundForParticipantID()
        {

        }

        public NoEventParticipantFoundForParticipantID(string message)
            : base(message)
        {

        }

        /// <summary>
        /// The inner exception is kept as InnerException, so the earlier failure travels with this
        /// one.
        /// </summary>
        public NoEventParticipantFoundForParticipantID(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
