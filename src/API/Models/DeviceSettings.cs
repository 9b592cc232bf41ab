/*
 * Settings unwrapped by GetDeviceSettings, filled by property name from the v0 JSON reply.
 */
using System;
using System.Collections.Generic;

namespace CheckInClient.src.API.Models
{
    public class DeviceSettings
    {
        public String subdomain { get; set; }
        public String club_logo { get; set; }
        public int port { get; set; }
        public List<String> backgrounds { get; set; }
    }
}
