/*
 * Holds a card reader's name and serial number, both given at construction and settable
 * afterwards.
 */
namespace CheckInClient
{
    public class CardReader
    {
        public CardReader(string readerName, string serialNo)
        {
            this.name = readerName;
            this.serial = serialNo;
        }

        public string serial { get; set; }
        public string name { get; set; }
    }
}
