using System.ComponentModel;

#region PCSC
namespace PCSC
{
    /// <summary>
    /// The three card events share one signature, so a handler written for one can be attached to
    /// any of them.
    /// </summary>
    public delegate void CardInitializedEvent(object sender, CardStatusEventArgs e);
    public delegate void CardInsertedEvent(object sender, CardStatusEventArgs e);
    public delegate void CardRemovedEvent(object sender, CardStatusEventArgs e);
    /// <summary>
    /// Monitor failures arrive as the exception itself rather than an EventArgs wrapper, so
    /// handlers read its details directly.
    /// </summary>
    public delegate void MonitorExceptionEvent(object sender, PCSCException ex);
}
#endregion

#region SCLite
namespace PCSC
{
    #region SCardEnums

    /// <summary>
    /// Connecting Protocol
    /// </summary>
    [System.Flags]
    public enum SCardProtocol
    {
        /// <summary>
        /// Protocol is not set.
        /// </summary>
        [Description("Protocol not set")]
        Unset = 0x00,
        /// <summary>
        /// T=0 active protocol.
        /// </summary>
        [Description("T=0 active protocol")]
        T0 = 0x01,

        /// <summary>
        /// T=1 active protocol.
        /// </summary>
        [Description("T=1 active protocol")]
        T1 = 0x02,

        /// <summary>
        /// Raw active protocol.
        /// </summary>
        [Description("Raw active protocol")]
        Raw = 0x04,

        /// <summary>
        /// T=15 protocol.
        /// </summary>
        [Description("T=15 protocol")]
        T15 = 0x08,

        /// <summary>
        /// IFD determines protocol.
        /// </summary>
        [Description("IFD determines protocol")]
        Any = 0x03
    }

    /// <summary>
    /// To determine what to do with the card at the end of the connection
    /// </summary>
    public enum SCardReaderDisposition
    {
        /// <summary>
        /// Do nothing on close.
        /// </summary>
        [Description("Do nothing on close")]
        Leave = 0x00,

        /// <summary>
        /// Reset on close.
        /// </summary>
        [Description("Reset on close")]
        Reset = 0x01,

        /// <summary>
        /// Power down on close.
        /// </summary>
        [Description("Power down on close")]
        Unpower = 0x02,

        /// <summary>
        /// Eject on close.
        /// </summary>
        [Description("Eject on close")]
        Eject = 0x03
    }

    /// <summary>
    /// Scope of the Context
    /// </summary>
    public enum SCardScope
    {
        /// <summary>
        /// Scope in user space.
        /// </summary>
        [Description("Scope in user space")]
        User = 0x0000,

        /// <summary>
        /// Scope in terminal.
        /// </summary>
        [Description("Scope in terminal")]
        Terminal = 0x0001,

        /// <summary>
        /// Scope in system.
        /// </summary>
        [Description("Scope in system")]
        System = 0x0002,

        /// <summary>
        /// Scope is global.
        /// </summary>
        [Description("Scope is global")]
        Global = 0x0003
    }

    /// <summary>
    /// Connection sharing / method
    /// </summary>
    public enum SCardShareMode
    {
        /// <summary>
        /// Exclusive mode only.
        /// </summary>
        [Description("Exclusive mode only")]
        Exclusive = 0x01,

        /// <summary>
        /// Shared mode only.
        /// </summary>
        [Description("Shared mode only")]
        Shared = 0x2,

        /// <summary>
        /// Raw mode only.
        /// </summary>
        [Description("Raw mode only")]
        Direct = 0x03
    }

    /// <summary>
    /// Each member is a single bit and states combine. A reader reporting a powered card holds
    /// Present | Powered, which is 0x0014. Test a state with a mask or HasFlag, not with equality.
    /// No member is zero, so default(SCardState) has no name.
    /// </summary>
    [System.Flags]
    public enum SCardState
    {
        /// <summary>
        /// Unknown state.
        /// </summary>
        [Description("Unknown state")]
        Unknown = 0x0001,

        /// <summary>
        /// Card is absent.
        /// </summary>
        [Description("Card is absent")]
        Absent = 0x0002,

        /// <summary>
        /// Card is present.
        /// </summary>
        [Description("Card is present")]
        Present = 0x0004,

        /// <summary>
        /// Card not powered.
        /// </summary>
        [Description("Card not powered")]
        Swallowed = 0x0008,

        /// <summary>
        /// Card is powered.
        /// </summary>
        [Description("Card is powered")]
        Powered = 0x0010,

        /// <summary>
        /// Ready for PTS.
        /// </summary>
        [Description("Ready for PTS")]
        Negotiable = 0x0020,

        /// <summary>
        /// PTS has been set.
        /// </summary>
        [Description("PTS has been set")]
        Specific = 0x0040
    }

    #endregion

    #region SCardDelegates

    /// <summary>
    /// Event handler that handles status changes on the reader
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void StatusChangeEvent(object sender, StatusChangeEventArgs e);

    #endregion
}
#endregion
