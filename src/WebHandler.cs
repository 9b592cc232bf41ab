using System;
using System.Media;
using System.Linq;
using CheckInClient.src.API.Models;

namespace CheckInClient
{
    class WebHandler
    {
        public static string card_id { get; set; }
        public static string club_subdomain = "";
        public static string club_avatar = "";
        /// <summary>
        /// Set whenever a check-in result asks for the relay, and cleared only after a
        /// relay-enabled reader cycles it, so a request that arrives without such a reader stays
        /// pending for the next one.
        /// </summary>
        public static bool open_relay = false;

        private static WebHandler singletonInstance = null;

        private WebHandler()
        {
        }

        /// <summary>
        /// Creates the single shared instance on first access; the constructor is private, so this
        /// getter is the only way to obtain one.
        /// </summary>
        public static WebHandler Instance
        {
            get
            {
                if (singletonInstance == null)
                {
                    singletonInstance = new WebHandler();
                }

                return singletonInstance;
            }
        }

        /// <summary>
        /// Takes a parsed server check-in and the reader it came from; a null cRA means the
        /// activity poller. It logs the result, updates the welcome screen, plays a sound and may
        /// cycle a relay, in that order.
        /// </summary>
        public void HandleCheckin(Checkin CheckinResult, CardReaderActionSetting cRA)
        {
            Program.writeLog("Got response...");

            try
            {
                string name = "", avatar = "", member_url = "";
                // With no member, name, avatar and URL stay empty strings rather than null.
                if(CheckinResult.member != null)
                {
                    name = CheckinResult.member.name;
                    avatar = CheckinResult.member.avatar;
                    member_url = CheckinResult.member.member_url;
                }

                // Null entries are removed from both message lists in place, before they are
                // turned into arrays for the history and welcome screens.
                CheckinResult.client_message.RemoveAll(delegate (String cmsg)
                {
                    return (cmsg == null);
                });

                CheckinResult.employee_message.RemoveAll(delegate (String emsg)
                {
                    return (emsg == null);
                });

                Program.historyForm.newLog(CheckinResult.status, name, avatar, member_url, CheckinResult.employee_message.ToArray<String>());

                // The screen shows the person either for the poller, or when client_screen is 0 or
                // more and this reader is the one configured for the screen. For example,
                // client_screen -1 with the matching reader falls through to the advertisement
                // branch.
                if ((Properties.Settings.Default.client_screen >= 0 && cRA != null && cRA.name == Properties.Settings.Default.card_reader_for_screen) || cRA == null)
                {
                    //Its allowed to use the screen for this client and its the correct one or its the activity poller
                    if (Program.welcomeScreen != null)
                    {
                        Program.welcomeScreen.newPerson(CheckinResult.status, name, avatar, CheckinResult.client_message.ToArray<String>());
                    }
                }
                else if (Program.welcomeScreen != null)
                {
                    //Its NOT allowed to use the screen for this client, so we show the advertisement
                    if (cRA.name == Properties.Settings.Default.card_reader_for_screen)
                    {
                        //Only the correct client show advertisement, the others should just do nothing
                        Program.welcomeScreen.showAdvertisement();
                    }
                }

                // Any status other than "ok" brings up the history form if it is hidden.
                if (CheckinResult.status != "ok" && !Program.historyForm.Visible)
                {
                    Program.historyForm.ShowThreadSafe();
                }

                if(CheckinResult.open_relay)
                {
                    open_relay = true;
                }

                PlaySound(CheckinResult.status);

                if(cRA != null && cRA.relayEnabled && open_relay)
                {
                    RelayController rc = new RelayController();
                    rc.cycleRelay(cRA.comPortName, cRA.relayNumber, cRA.relayTriggerTime);
                    open_relay = false;
                }
            }
            catch (Exception ex)
            {
                Program.writeLog("Error while interpreting json response from the server: " + ex.ToString());
            }
        }

        /// <summary>
        /// Plays only when the checkin_sound setting is on. "warn" and "reject" also show the
        /// history form, and any other status plays nothing.
        /// </summary>
        private void PlaySound(string resultStatus)
        {
            if (Properties.Settings.Default.checkin_sound)
            {
                SoundPlayer soundPlayer = new SoundPlayer();
                switch (resultStatus)
                {
                    case "ok":
                        soundPlayer.Stream = Properties.Resources.audio_succes;
                        soundPlayer.Play();
                        break;
                    case "warn":
                        soundPlayer.Stream = Properties.Resources.audio_notification;
                        soundPlayer.Play();
                        Program.historyForm.ShowThreadSafe();
                        break;
                    case "reject":
                        soundPlayer.Stream = Properties.Resources.audio_error;
                        soundPlayer.Play();
                        Program.historyForm.ShowThreadSafe();
                        break;
                }
            }
        }
    }
}
