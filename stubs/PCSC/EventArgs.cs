// Stand-in for the types of the PC/SC smart card library that src/PCSC/Events.cs names; no
// served package holds that library and nothing in the program raises these events.
using System;

namespace PCSC
{
    public class CardStatusEventArgs : EventArgs
    {
    }

    public class StatusChangeEventArgs : EventArgs
    {
    }

    public class PCSCException : Exception
    {
    }
}
