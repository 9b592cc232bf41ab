/*
 * Turns an event participant ID into a printed receipt. It fetches the participant, its event and,
 * when set, the instructor through LandezaApi, then builds the receipt text. The text is sent as
 * ASCII bytes to the point-of-sale printer on the configured COM port. Each required lookup must
 * return exactly one record or it throws. HandleEventParticipantID is the entry point and catches
 * and logs every exception, so no failure reaches its caller.
 */
using CheckInClient.src.API;
using CheckInClient.src.API.Models;
using CheckInClient.src.PrinterHandler.Exceptions;
using System;
using System.Text;

namespace CheckInClient.src.PrinterHandler
{
    public class PrintEventReceiptHandler
    {
        LandezaApi apiHandler;
        public PrintEventReceiptHandler(LandezaApi api)
        {
            this.apiHandler = api;
        }

        public void HandleEventParticipantID(int participentID)
        {
            try
            {
                Program.writeLog("Printing event participant receipt for ID "+participentID);
                var participantResult = apiHandler.GetEventParticipant(participentID);
                
                // Zero results throw the dedicated not-found type and several throw a plain
                // Exception; both end in the catch below.
                if(participantResult.Count == 0)
                {
                    throw new NoEventParticipantFoundForParticipantID("No event participant found for ID: "+ participentID);
                }
                else if(participantResult.Count > 1)
                {
                    throw new Exception("More then one participant found for ID: " + participentID);
                }

                EventParticipant participant = participantResult[0];
                // The event is fetched before the guest/member split because both branches need
                // its instructor_id.
                Event eventData = GetEvent(participant.event_id);

                // member_id 0 marks a guest, who has no member record to fetch.
                if(participant.member_id == 0)
                {
                    Program.writeLog("It's a guest");
                    PrintGuest(participant, eventData, GetInstructor(eventData.instructor_id));
                }
                else
                {
                    Program.writeLog("It's a member");
                    PrintMember(participant, eventData, GetInstructor(eventData.instructor_id));
                }

                

            }
            catch(Exception exe)
            {
                // This includes ServerDidNotRespondException from the API. The failed print stops
                // here and is only written to the log, message and full stack.
                Program.writeLog("Exception occured during handling of event participant with ID: "+participentID);
                Program.writeLog(exe.Message);
                Program.writeLog(exe.ToString());
            }
        }

        private void PrintGuest(EventParticipant guest, Event eventData, ClubMember instructor)
        {
            // The guest's user_name is followed by the localized guest label in parentheses.
            String name = guest.user_name + " ("+Language.Instance.GetVar("guest")+")";
            GuestEventReceipt receipt = new GuestEventReceipt(instructor, eventData, guest.notes, name);
            PrintReceipt(receipt.GetReceiptText());
        }

        private void PrintMember(EventParticipant member, Event eventData, ClubMember instructor)
        {
            // A member needs one more API call to get a name, and a missing member aborts the
            // print through the outer catch.
            ClubMember clubMember = GetMember(member.member_id);
            // Members use the same GuestEventReceipt type as guests, with firstname and lastname
            // joined by a space.
            GuestEventReceipt receipt = new GuestEventReceipt(instructor, eventData, member.notes, clubMember.firstname+" "+clubMember.lastname);
            PrintReceipt(receipt.GetReceiptText());
        }

        /// <summary>
        /// Returns null both for ID 0 and when no such member exists. A duplicate result or a
        /// server failure is not caught here and aborts the whole print.
        /// </summary>
        private ClubMember GetInstructor(int instructorID)
        {
            if(instructorID != 0)
            {
                try
                {
                    return GetMember(instructorID);
                }
                catch(NoMemberFoundForMemberIDException exe)
                {
                    Program.writeLog("No instructor found");
                    Program.writeLog(exe.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unwraps the v1 list the same way GetEvent does: one entry is returned, and zero or
        /// several throw.
        /// </summary>
        private ClubMember GetMember(long memberID)
        {
            var memberQry = apiHandler.GetClubMember(memberID);

            if(memberQry.Count == 0)
            {
                throw new NoMemberFoundForMemberIDException("No member found for the member id: "+memberID);
            }else if(memberQry.Count > 1)
            {
                throw new Exception("More then one member found for the member id: " + memberID);
            }


            return memberQry[0];
        }

        private Event GetEvent(string eventID)
        {
            var eventQry = apiHandler.GetEvent(eventID);

            if(eventQry.Count == 0)
            {
                throw new NoEventFoundForEventIDException("No event found for the event id: "+eventID);
            }else if(eventQry.Count > 1)
            {
                throw new Exception("More then one event found for the event id: "+eventID);
            }

            return eventQry[0];
        }

        private void PrintReceipt(String receipt)
        {
            Program.writeLog("Sending receipt bytes to printer");
            String comportName = Properties.Settings.Default.receipt_printer_comport;
            // Encoding.ASCII turns every character outside 7-bit ASCII, such as accented letters
            // in names, into '?'.
            byte[] printingBytes = Encoding.ASCII.GetBytes(receipt);
            PointOfSaleListener.Instance.StartPrinting(printingBytes, comportName);
        }
    }
}
