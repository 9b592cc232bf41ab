/*
 * Member record from the v1 member endpoint, filled by property name from the JSON reply. The
 * receipt handler uses it for the participant, joining firstname and lastname, and also for the
 * event's instructor.
 */
using System;

namespace CheckInClient.src.API.Models
{
    public class ClubMember
    {
        public long member_id { get; set; }
        public String club_member_id { get; set; }
        public String firstname { get; set; }
        public String lastname { get; set; }
        public String email { get; set; }
        public bool active { get; set; }
        public String gender { get; set; }
        public long member_since { get; set; }
        public long timestamp_edit { get; set; }
        public String birthday { get; set; }
        public String lang { get; set; }
        public String zip { get; set; }
        public String street { get; set; }
        public String place { get; set; }
        public String phone { get; set; }
        public String mobile { get; set; }
        public int club_id { get; set; }
        public String rfid_tag { get; set; }
        public Boolean is_pro { get; set; }
    }
}
