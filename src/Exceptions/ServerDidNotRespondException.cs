using System;

namespace CheckInClient.Exceptions
{
    public class ServerDidNotRespondException : Exception
    {
        /// <summary>
        /// Execute sets this to true only after it has itself added a timeout or failed call entry
        /// to the history form.
        /// </summary>
        public bool WriteToHistory { get; private set; }

        public ServerDidNotRespondException(bool LogToHistory)
        {
            this.WriteToHistory = LogToHistory;
        }

        public ServerDidNotRespondException(String message, bool LogToHistory) : base(message)
        {
            this.WriteToHistory = LogToHistory;
        }

        public ServerDidNotRespondException(String message, bool LogToHistory, Exception inner) : base(message, inner)
        {
            this.WriteToHistory = LogToHistory;

        }
    }
}
