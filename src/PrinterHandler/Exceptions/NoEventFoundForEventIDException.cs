/*
 * Declares an exception type that carries no state beyond Exception; each constructor passes its
 * arguments unchanged to the matching base constructor.
 */
using System;


namespace CheckInClient.src.PrinterHandler.Exceptions
{
    public class NoEventFoundForEventIDException :Exception
    {
        public NoEventFoundForEventIDException()
        {

        }

        public NoEventFoundForEventIDException(string message)
            : base(message)
        {

        }

        public NoEventFoundForEventIDException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
