/*
 * Reads lines of card data from serial ports and turns each line into a checkin request. OpenPorts
 * sets every port in ComPorts to 9600 baud, 8N1 with no handshake, tries to open it and attaches
 * comPort_DataReceived, so ComPorts has to be filled first. The handler finds the reader's setting
 * by port name, shows loading indicators, gathers text in the shared serialBuffer and passes each
 * complete line to ProcessLine. ProcessLine calls the checkin API with that setting's key and
 * hands the result to WebHandler.
 */
using CheckInClient.Exceptions;
using CheckInClient.src.API;
using CheckInClient.src.API.Models;
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace CheckInClient
{
   class Reader_Serial
    {
        /// <summary>
        /// Text not yet ended by CR or LF waits here between DataReceived events; being static, it
        /// is shared by every port.
        /// </summary>
        static private string serialBuffer = "";

        private Reader_Serial()
        {

        }

        public static List<SerialPort> ComPorts = new List<SerialPort>();

        static Reader_Serial singleton_instance = null;

        /// <summary>
        /// Created on first access; with the constructor private, this property is the only way to
        /// get an instance.
        /// </summary>
        public static Reader_Serial Instance
        {
            get
            {
                if (singleton_instance == null)
                {
                    singleton_instance = new Reader_Serial();
                }

                return singleton_instance;
            }
        }

        public void OpenPorts()
        {
            foreach (SerialPort sp in ComPorts)
            {
                sp.BaudRate = 9600;
                sp.DataBits = 8;
                sp.Parity = Parity.None;
                sp.StopBits = StopBits.One;
                sp.Handshake = Handshake.None;

                try
                {
                    sp.Open();
                }
                catch (Exception e)
                {
                    Program.writeLog("Failed to open " + sp.PortName + ": " + e.Message);
                }
                sp.DataReceived += comPort_DataReceived;
               
            }
        }

        public void closePorts()
        {
            foreach (SerialPort sp in ComPorts)
            {
                if (sp.IsOpen)
                {
                    sp.Close();
                }
            }
        }

        private void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort sp = (SerialPort)sender;
            // The setting is looked up by the port's name, and its name decides below whether the
            // welcome screen shows its loader.
            CardReaderActionSetting cRA = RetrieveCardreaders.getCardReaderActionByReaderName(sp.PortName);
            if (Properties.Settings.Default.checkin_popup)
            {
                Program.historyForm.showInfo("Loading", "", "Resources/loading.png", new string[] { "Loading" });
            }
            
            if (Program.welcomeScreen != null)
            {
                if (cRA.name == Properties.Settings.Default.card_reader_for_screen)
                {
                    Program.welcomeScreen.showLoader();
                }
            }

            while (sp.BytesToRead > 0)
            {
                String receivedString = "";
                // The array is sized to the bytes waiting right now; anything arriving later is
                // read by the next pass of the loop.
                byte[] buffer = new byte[sp.BytesToRead];

                int read = sp.Read(buffer, 0, buffer.Length);

                if (read > 0)
                {
                    serialBuffer += Encoding.UTF8.GetString(buffer, 0, read);
                    byte[] newLineBytes = Encoding.ASCII.GetBytes("\r\n");

                    // Example: chunk "AB12\r\n" leaves serialBuffer "AB12\r\n"; the CR takes
                    // "AB12" and leaves "\n", then the LF takes an empty line that ProcessLine
                    // ignores.
                    for (int i = 0; i < buffer.Length; i++)
                    {
                        if (buffer[i] == newLineBytes[0] || buffer[i] == newLineBytes[1])
                        {
                            // Each line ending takes one line off the buffer, and what follows the
                            // last one waits for the rest of its line.
                            int lineEnd = serialBuffer.IndexOfAny(new char[] { '\r', '\n' });
                            receivedString = serialBuffer.Substring(0, lineEnd).Trim();
                            serialBuffer = serialBuffer.Substring(lineEnd + 1);
                            Program.writeLog("Sending inputdata : '" + receivedString + "' to ProcessLine()");
                            ProcessLine(cRA, receivedString);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        static void ProcessLine(CardReaderActionSetting cRA, string inputData)
        {
            // Empty or null lines do nothing, which drops the empty piece between a CR and its LF.
            if (inputData != "" && inputData != null)
            {
                // Control characters U+0000 to U+001F are removed anywhere in the line, while Trim
                // earlier only cut whitespace at its ends.
                inputData = Regex.Replace(inputData, @"[\u0000-\u001F]", string.Empty);
                Card card = new Card(inputData);
                Program.writeLog("Doing webrequest on card: " + card.card_id);
                try
                {
                    LandezaApi api = new LandezaApi(cRA.checkinApiKey);
                    Checkin checkin = api.CheckinMember(card);
                    WebHandler.Instance.HandleCheckin(checkin, cRA);
                }
                catch (ServerDidNotRespondException e)
                {
                    Program.writeLog("The server didn't receive the checkin request, inner error:" + e.InnerException);
                    if (e.WriteToHistory)
                    {
                        Program.historyForm.newLog("warn", Language.Instance.GetVar("server inaccessible"));
                    }
                    if (cRA != null)
                    {
                        // When the server could not be reached, the relay is still cycled if the
                        // setting enables both the relay and its use on failed connections.
                        if (cRA.relayEnabled && cRA.enableRelayFailedConnection)
                        {
                            RelayController relayController = new RelayController();
                            relayController.cycleRelay(cRA.comPortName, cRA.relayNumber, cRA.relayTriggerTime);
                        }
                    }
                    
                }
                catch (Exception e)
                {
                    // Any other failure is only logged: no history entry and no relay.
                    Program.writeLog("Failed while doing request for checkin: " + e.Message);
                }
            }
        }
    }
}
