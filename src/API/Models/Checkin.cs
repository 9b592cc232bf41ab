/*
 * Check-in result unwrapped by CheckinMember; its properties are filled by name from the server's
 * JSON reply.
 */
using System;
using System.Collections.Generic;

namespace CheckInClient.src.API.Models
{
    public class Checkin
    {
        public String status { get; set; }
        public bool open_relay { get; set; }
        public List<String> client_message { get; set; }
        public List<String> employee_message { get; set; }
        public Member member { get; set; }
    }
}
