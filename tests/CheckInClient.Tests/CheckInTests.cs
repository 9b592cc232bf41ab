/*
 * Drives check-ins end to end through the shared Kiosk fixture. A card line written at the reader
 * device goes through Reader_Serial to the web service, and each test checks the row that
 * ScreenHistory shows and the bytes that reach the relay board end. Kiosk.Sent counts only bytes
 * appended after its action starts, so relay output from earlier tests is ignored. All tests share
 * one running program and its settings, so a test that changes a setting puts it back in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CheckInClient.Exceptions;
using CheckInClient.src.API;
using CheckInClient.src.API.Models;
using Xunit;

namespace CheckInClient.Tests
{
    [Collection("Kiosk")]
    public class CheckInTests
    {
        /// <summary>
        /// The six bytes that one pulse of the Front door action sends to the relay end. Sent waits
        /// for six bytes, and the test compares everything that arrived.
        /// </summary>
        private static readonly byte[] Pulse = { 0xFF, 3, 1, 0xFF, 3, 0 };

        /// <summary>
        /// Text of the name label in ScreenHistory's currentPanel, which each test reads after its
        /// action.
        /// </summary>
        private static string RowName()
        {
            return Program.historyForm.currentPanel.Controls["name"].Text;
        }

        [Fact]
        public void ScanOfAnOkMemberShowsTheRowAndPulsesTheRelay()
        {
            // Card 1001 is an ok member. Sent returns only once all six pulse bytes have arrived.
            byte[] relay = Kiosk.Sent("relay", 6, () => Kiosk.Scan("1001"));

            Assert.Equal(Pulse, relay);
            Assert.Equal("Anna Jansen", RowName());
            // Either of the two ok backgrounds is accepted, since this test doesn't fix which one
            // the row gets.
            Assert.Contains(Program.historyForm.currentPanel.BackColor, new[] { Kiosk.Ok1, Kiosk.Ok2 });
            Assert.Contains("All-in, valid until 2027-06-30", Program.historyForm.currentPanel.Controls["time"].Text);
            Assert.NotNull(((PictureBox)Program.historyForm.currentPanel.Controls["picture"]).Image);
        }

        [Theory]
        [InlineData("1002", "Bram de Vries", "warn")]
        [InlineData("9999", "Unknown card: 9999", "reject")]
        public void ScanOfAWarnOrUnknownCardShowsItsColourAndNoPulse(string card, string name, string status)
        {
            // The window is hidden first, so the Visible check below shows that a warn or reject
            // scan brings the history window back.
            Program.historyForm.HideThreadSafe();
            // With zero expected bytes, Sent just waits its fixed 300 ms, so any relay output that
            // did come would still be caught.
            byte[] relay = Kiosk.Sent("relay", 0, () => Kiosk.Scan(card));

            Assert.Empty(relay);
            Assert.Equal(name, RowName());
            Assert.Equal(status == "warn" ? Kiosk.Warn : Kiosk.Reject, Program.historyForm.currentPanel.BackColor);
            Assert.True(Program.historyForm.Visible);
        }

        [Fact]
        public void TheConnectionKeyPicksTheClubAndAWrongOneIsLogged()
        {
            // The key's club answers with device settings whose port is 18081, the same port
            // Kiosk.Post sends its requests to.
            Assert.Equal(18081, new LandezaApi("CS-42-frontdesk").GetDeviceSettings().port);

            // Club 7 is not the stand-in's club: the call completes with 401 and no result.
            Assert.Null(new LandezaApi("CS-7-frontdesk").CheckinMember(new Card("1001")));
            // The 401 shows up as a warn-coloured row, not as an exception.
            Assert.Equal("API call failed", RowName());
            Assert.Equal(Kiosk.Warn, Program.historyForm.currentPanel.BackColor);
        }

        [Theory]
        [InlineData("http://localhost:1/")]
        // A server that answers every call with 500 and no body.
        [InlineData("http://localhost:18082/")]
        public void AnUnreachableOrFailingServerThrowsAndStillPulsesTheRelay(string server)
        {
            // This listener answers every request with 500. Its thread ends when Close makes
            // GetContext throw, which the empty catch swallows.
            HttpListener failing = new HttpListener();
            failing.Prefixes.Add("http://localhost:18082/");
            failing.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerResponse response = failing.GetContext().Response;
                        response.StatusCode = 500;
                        response.Close();
                    }
                }
                catch (Exception) { }
            }).Start();
            // LandezaApi calls the server named in this setting. The first case points it where
            // nothing is expected to listen.
            Properties.Settings.Default["server_url_dev"] = server;
            try
            {
                // A refused connection and a 500 both end in ServerDidNotRespondException.
                Assert.Throws<ServerDidNotRespondException>(() => new LandezaApi("CS-42-frontdesk").GetDeviceSettings());
                // Front door has enableRelayFailedConnection set, so the scan still pulses while
                // the server can't be used.
                Assert.Equal(Pulse, Kiosk.Sent("relay", 6, () => Kiosk.Scan("1001")));
            }
            finally
            {
                // Points the setting back at the fixture's server, so later tests reach it again.
                Properties.Settings.Default["server_url_dev"] = "http://localhost:18080/";
                failing.Close();
            }
        }

        [Fact]
        public void ARelayThatFailsDuringItsTriggerTimeIsFreedForTheNextScan()
        {
            // A separate controller on the Front door relay port, run with a trigger time of 0.5
            // s.
            RelayController relay = new RelayController();
            relay.cycleRelay("/dev/ttyUSB1", 3, 0.5);
            // The board goes away before the off command.
            ((SerialPort)typeof(RelayController).GetField("serialPort", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(relay)).Close();
            // Waits past the 0.5 s trigger time, so the off step runs against the closed port.
            Thread.Sleep(1000);

            // The next scan must still get the port and send a full pulse.
            Assert.Equal(Pulse, Kiosk.Sent("relay", 6, () => Kiosk.Scan("1001")));
        }

        [Fact]
        public void OpenRelayIsKeptUntilAReaderWithARelayFires()
        {
            // Sent through Desk, whose relayEnabled is false, so this open_relay can't be acted on
            // at once.
            Checkin ok = new Checkin { status = "ok", open_relay = true, client_message = new List<string>(), employee_message = new List<string>() };
            Checkin reject = new Checkin { status = "reject", open_relay = false, client_message = new List<string>(), employee_message = new List<string>() };
            CardReaderActionSetting desk = RetrieveCardreaders.cardReaderActionSettingList[1];
            CardReaderActionSetting frontDoor = RetrieveCardreaders.cardReaderActionSettingList[0];

            // Nothing is sent, and WebHandler.open_relay stays set as a pending request.
            Assert.Empty(Kiosk.Sent("relay", 0, () => WebHandler.Instance.HandleCheckin(ok, desk)));
            Assert.True(WebHandler.open_relay);

            // Even a reject at Front door pulses because of the pending flag, and the flag is
            // cleared afterwards.
            Assert.Equal(Pulse, Kiosk.Sent("relay", 6, () => WebHandler.Instance.HandleCheckin(reject, frontDoor)));
            Assert.False(WebHandler.open_relay);
        }
    }
}
