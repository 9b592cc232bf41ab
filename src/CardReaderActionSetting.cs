/*
 * Stores the settings for one card reader as a data contract: its checkin API key, an action
 * string, and relay options (port, relay number, trigger time). The constructor gives every member
 * a default, and the readerName setter defers to a name already known for the reader's serial.
 */
using System;
using System.Runtime.Serialization;

namespace CheckInClient
{
    [DataContract]
    public class CardReaderActionSetting
    {
        public CardReaderActionSetting()
        {
            type = "";
            name = "";
            checkinApiKey = "";
            cardReaderSerial = "";
            readerName = "";
            action = "";
            relayEnabled = false;
            comPortName = "";
            relayNumber = -1;
            enableRelayFailedConnection = true;
            relayTriggerTime = 0.05;
        }

        [DataMember]
        public String type { get; set; }

        [DataMember]
        public String name { get; set; }

        [DataMember]
        public String checkinApiKey { get; set; }

        [DataMember]
        public String cardReaderSerial { get; set; }

        private String mReaderName;
        [DataMember]
        public String readerName {
            get
            {
                return mReaderName;
            }
            set
            {
                String name = "";
                // If RetrieveCardreaders.cardReaders holds a name under cardReaderSerial, that
                // name is kept and the assigned value is dropped, so cardReaderSerial has to be
                // set first; the constructor sets it before readerName.
                if(RetrieveCardreaders.cardReaders.TryGetValue(cardReaderSerial, out name) )
                {
                    mReaderName = name;
                }
                else
                {
                    mReaderName = value;
                }

            }
        }

        [DataMember]
        public String action { get; set; }

        [DataMember]
        public Boolean relayEnabled { get; set; }

        [DataMember]
        public string comPortName { get; set; }

        [DataMember]
        public int relayNumber { get; set; }

        [DataMember]
        public bool enableRelayFailedConnection { get; set; }

        [DataMember]
        public double relayTriggerTime { get; set; }
    }
}
