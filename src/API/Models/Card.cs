/*
 * JSON body of the check-in PUT: the scanned card ID, a fixed "identification" action, and the
 * application name and version taken from Program.
 */
using System;

namespace CheckInClient.src.API.Models
{
    public class Card
    {      
        public String card_id;
        public String action { get; private set; }
        public String application { get; private set; }
        public String version { get; private set; }

        public Card(String card_id)
        {
            this.card_id = card_id;
            this.action = "identification";
            this.application = Program.application;
            this.version = Program.version;
        }
    }
}
