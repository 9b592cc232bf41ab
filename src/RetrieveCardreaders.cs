using System.Collections.Generic;
using System.IO.Ports;
using System.Web.Script.Serialization;

namespace CheckInClient
{
    class RetrieveCardreaders
    {
        /// <summary>
        /// The serial of each card reader attached now, mapped to its name. The readers are serial
        /// ports, so a port's name is both its serial and its name. This is filled before the
        /// actions below, whose readerName setter reads it.
        /// </summary>
        public static Dictionary<string, string> cardReaders = getCardReaders();

        /// <summary>
        /// Loaded once from the setting card_readers, where saveSettings stores each action as a
        /// JSON string.
        /// </summary>
        public static List<CardReaderActionSetting> cardReaderActionSettingList = getCardReaderActionSettings();

        private static Dictionary<string, string> getCardReaders()
        {
            Dictionary<string, string> readers = new Dictionary<string, string>();
            foreach (string portName in SerialPort.GetPortNames())
            {
                CardReader cardReader = new CardReader(portName, portName);
                readers[cardReader.serial] = cardReader.name;
            }
            return readers;
        }

        private static List<CardReaderActionSetting> getCardReaderActionSettings()
        {
            List<CardReaderActionSetting> actions = new List<CardReaderActionSetting>();
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            foreach (string json in Properties.Settings.Default.card_readers)
            {
                actions.Add(jsonSerializer.Deserialize<CardReaderActionSetting>(json));
            }
            return actions;
        }

        public static CardReaderActionSetting getCardReaderActionByReaderName(string readerName)
        {
            return cardReaderActionSettingList.Find(c => c.readerName == readerName);
        }
    }
}
