/*
 * Wraps the club's REST server for the check-in client. Each public method builds a RestSharp
 * request for one resource and hands it to Execute. Execute adds the credentials and the timeout,
 * sends the request to a base URL chosen from the configured environment and API version, and logs
 * the outcome. The club ID is cut out of the connection key in the constructor and becomes part of
 * every base URL. v0 calls unwrap a single result and v1 calls a list.
 */
using CheckInClient.Exceptions;
using CheckInClient.src.API.Models;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace CheckInClient.src.API
{
    public class LandezaApi
    {
        const String SettingsUrlPart = "devices/settings";
        const String DevicesUrlPart = "devices";
        const String ParticipantUrlPart = "eventparticipants";
        const String EventsUrlPart = "events";
        const String MemberUrlPart = "member";
        const String API_V0 = "v0";
        const String API_V1 = "v1";
        /// <summary>
        /// Lazy match between a literal "CS-" and the next "-"; the lookarounds leave both
        /// delimiters out, so "CS-42-xyz" gives "42" and "CS-12-34-x" gives only "12".
        /// </summary>
        const String RegexClubIDFinder = "(?<=CS-)(.*?)(?=-)";

        private String ConnectionKey;
        /// <summary>
        /// Ends up empty when the key has no CS-…- section, because a failed Match yields an empty
        /// Groups[0].
        /// </summary>
        private String ClubID;

        public LandezaApi(String ConnectionKey)
        {
            this.ConnectionKey = ConnectionKey;

            //Berekenen welke clubID bij de connectionkey hoort
            Regex regex = new Regex(RegexClubIDFinder);

            Match match = regex.Match(ConnectionKey);
            this.ClubID = match.Groups[0].ToString();
        }

        /// <summary>
        /// PUTs the scanned card as JSON to the v0 devices resource and returns the unwrapped
        /// check-in result.
        /// </summary>
        public Checkin CheckinMember(Card ScannedCard)
        {
            RestRequest request = new RestRequest(Method.PUT);
            request.Resource = DevicesUrlPart;
            request.AddJsonBody(ScannedCard);
            APIresult<Checkin> response = Execute<APIresult<Checkin>>(request, API_V0);
            return response.result;
        }

        public DeviceSettings GetDeviceSettings()
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Resource = SettingsUrlPart;
            APIresult<DeviceSettings> response = Execute<APIresult<DeviceSettings>>(request, API_V0);
            return response.result;
        }

        /// <summary>
        /// Returns a list of event participants with the corrsponding participantID
        /// </summary>
        /// <param name="participantID"></param>
        /// <returns></returns>
        public List<EventParticipant> GetEventParticipant(int participantID)
        {
            RestRequest request = new RestRequest(Method.GET);
            // For ID 7 the resource becomes "eventparticipants/7"; fill_guestname=1 is sent
            // alongside the credentials that Execute adds.
            request.Resource = ParticipantUrlPart + "/" + participantID;
            request.AddQueryParameter("fill_guestname", "1");
            APIresultV1<EventParticipant> response = Execute<APIresultV1<EventParticipant>>(request, API_V1);
            return response.result;
        }

        public List<Event> GetEvent(String eventID)
        {
            RestRequest request = new RestRequest(Method.GET);
            // The string ID is concatenated into the path as given.
            request.Resource = EventsUrlPart + "/" + eventID;
            APIresultV1<Event> response = Execute<APIresultV1<Event>>(request, API_V1);
            return response.result;
        }

        public List<ClubMember> GetClubMember(long memberID)
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Resource = MemberUrlPart + "/" + memberID;
            APIresultV1<ClubMember> response = Execute<APIresultV1<ClubMember>>(request, API_V1);
            return response.result;
        }

        /// <summary>
        /// Used by every public call, with T as the response envelope type; the new() constraint
        /// lets RestSharp's generic Execute build T when it deserializes.
        /// </summary>
        private T Execute<T>(RestRequest request, String APIVersion) where T : class, new()
        {
            var client = new RestClient(GetBaseUrl(APIVersion));

            request.RequestFormat = DataFormat.Json;
            // Credentials go as query parameters and are appended after any parameters the caller
            // already added.
            request.AddQueryParameter("api_key", GetApiKey());
            request.AddQueryParameter("club_secret", this.ConnectionKey);
            // The setting is in seconds and RestSharp expects milliseconds, so a value of 10 gives
            // 10000.
            request.Timeout = Properties.Settings.Default.timeout * 1000;

            var response = client.Execute<T>(request);
            // Set only for timeouts and for completed non-OK replies, the two cases that already
            // added a history entry.
            bool writeToHistory = false;
            // The client does not throw on transport failures, so the outcome is read from
            // ResponseStatus; whether to throw is decided after the switch.
            switch (response.ResponseStatus)
            {
                case ResponseStatus.TimedOut:
                    Program.writeLog("Request to " + request.Resource + " timed out");
                    Program.historyForm.newLog("warn", Language.Instance.GetVar("request timedout"), "", "", new string[] { });
                    writeToHistory = true;
                    break;
                case ResponseStatus.Error:
                    Program.writeLog("An error occured while doing the following request: " + request.Resource);
                    break;
                case ResponseStatus.None:
                    Program.writeLog("Request to " + request.Resource + " was not completed");
                    break;
                case ResponseStatus.Aborted:
                    Program.writeLog("Request to " + request.Resource + " was aborted");
                    break;
                case ResponseStatus.Completed:
                    Program.writeLog("Server received request");
                    // Only status 200 counts as success. Anything else, such as 404, is logged and
                    // then falls through to the Data check below.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        Program.writeLog("Statuscode: " + response.StatusCode + " and statusdescription:" + response.StatusDescription);
                        Program.historyForm.newLog("warn", Language.Instance.GetVar("api call failed"), "", "", new string[] { });
                        writeToHistory = true;
                    }
                    break;
            }


            // Transport failures throw here, and so does a call with no Data, such as a non-OK
            // status with an empty body. Otherwise a completed call with a non-OK status is logged,
            // and its deserialized Data is still returned to the caller.
            if ((response.ErrorException != null && response.ResponseStatus != ResponseStatus.Completed) || response.Data == null)
            {
                var ex = new ServerDidNotRespondException("Error retrieving response.  Check inner details for more info.", writeToHistory, response.ErrorException);
                throw ex;
            }

            Program.writeLog("Raw content: "+response.Content);
            return response.Data;
        }

        private String GetApiKey()
        {
            String ApiKey = String.Empty;
            switch (Properties.Settings.Default.environment)
            {
                case "dev":
                    ApiKey = Properties.Settings.Default.api_key_dev;
                    break;
                case "test":
                    ApiKey = Properties.Settings.Default.api_key_test;
                    break;
                case "prod":
                    ApiKey = Properties.Settings.Default.api_key_prod;
                    break;
            }
            return ApiKey;
        }

        /// <summary>
        /// Plain concatenation with no separator before the version. A configured URL ending in "/"
        /// with "v1" and club ID "42" becomes that URL followed by "v1/club/42". An unrecognised
        /// environment leaves only "v1/club/42".
        /// </summary>
        private String GetBaseUrl(String apiVersion)
        {
            String url = String.Empty;
            switch (Properties.Settings.Default.environment)
            {
                case "dev":
                    url = Properties.Settings.Default.server_url_dev;
                    break;
                case "test":
                    url = Properties.Settings.Default.server_url_test;
                    break;
                case "prod":
                    url = Properties.Settings.Default.server_url_prod;
                    break;
            }

            url += apiVersion+"/club/" + this.ClubID;

            return url;
        }
    }
}
