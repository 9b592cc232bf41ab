/*
 * Builds the plain-text booking receipt for one event participant, 48 characters wide, from the
 * values given to the constructor; GetReceiptText only returns the text and prints nothing.
 */
using CheckInClient.src.API.Models;
using System;

namespace CheckInClient.src.PrinterHandler
{
    /// <summary>
    /// The booking receipt of one event participant, in the 48-column layout of the point of sale
    /// receipts.
    /// </summary>
    public class GuestEventReceipt
    {
        private ClubMember instructor;
        private Event eventData;
        private String notes;
        private String name;

        public GuestEventReceipt(ClubMember instructor, Event eventData, String notes, String name)
        {
            this.instructor = instructor;
            this.eventData = eventData;
            this.notes = notes;
            this.name = name;
        }

        public String GetReceiptText()
        {
            String line = new String('=', 48);
            String receipt = line + "\n";
            // Centers the title: with a 10-character title, PadLeft((48 + 10) / 2) = PadLeft(29)
            // adds 19 spaces before it; a title of 48 or more gets no padding.
            receipt += eventData.title.PadLeft((48 + eventData.title.Length) / 2) + "\n";
            receipt += line + "\n";
            // Label left-aligned in 16 columns, value right-aligned in 32, together the 48; a
            // longer value runs past the edge.
            receipt += String.Format("{0,-16}{1,32}\n", Language.Instance.GetVar("start"), eventData.start);
            receipt += String.Format("{0,-16}{1,32}\n", Language.Instance.GetVar("end"), eventData.end);
            receipt += String.Format("{0,-16}{1,32}\n", Language.Instance.GetVar("name"), name);
            if (instructor != null)
            {
                receipt += String.Format("{0,-16}{1,32}\n", Language.Instance.GetVar("instructor"), instructor.firstname + " " + instructor.lastname);
            }
            receipt += Language.Instance.GetVar("notes") + " " + notes + "\n";
            receipt += line + "\n\n\n";
            return receipt;
        }
    }
}
