using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CheckInClient.Tests
{
    /// <summary>
    /// Starts the program once, as Main does, against the stand-ins of stubs/start.sh: the web
    /// service on localhost:18080 and the serial pairs, card reader /dev/ttyUSB0, relay
    /// /dev/ttyUSB1 and receipt printer /dev/ttyUSB2.
    /// </summary>
    public class Kiosk : IDisposable
    {
        public const string Stubs = "/tmp/checkin-stubs";
        public static readonly Color Ok1 = Color.FromArgb(238, 238, 238), Ok2 = Color.FromArgb(255, 255, 255);
        public static readonly Color Warn = Color.FromArgb(255, 223, 146), Reject = Color.FromArgb(255, 193, 193);
        private Thread ui;

        public Kiosk()
        {
            Assert.True((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("libptyserial"), "run bash stubs/start.sh and the tests with its LD_PRELOAD");
            // Set before anything reads the card reader actions, which are loaded once; these
            // override what an earlier run's Configuration test saved.
            Properties.Settings.Default.card_readers = new StringCollection {
                "{\"name\":\"Front door\",\"checkinApiKey\":\"CS-42-frontdesk\",\"cardReaderSerial\":\"/dev/ttyUSB0\",\"readerName\":\"/dev/ttyUSB0\",\"relayEnabled\":true,\"comPortName\":\"/dev/ttyUSB1\",\"relayNumber\":3,\"enableRelayFailedConnection\":true,\"relayTriggerTime\":0.05}",
                "{\"name\":\"Desk\",\"checkinApiKey\":\"CS-42-frontdesk\",\"cardReaderSerial\":\"/dev/ttyS9\",\"readerName\":\"/dev/ttyS9\",\"relayEnabled\":false}" };
            Properties.Settings.Default.card_reader_for_screen = "Front door";
            Properties.Settings.Default.client_screen = 0;
            Properties.Settings.Default.background_showing_time = 1;
            Properties.Settings.Default.receipt_printer_comport = "/dev/ttyUSB2";
            Properties.Settings.Default.checkin_popup = false;
            Properties.Settings.Default.language = 1;
            Properties.Settings.Default.debug_mode = false;

            ui = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            WaitFor(() => Program.welcomeScreen != null && Program.welcomeScreen.IsHandleCreated);
        }

        public void Dispose()
        {
            Program.historyForm.Invoke(new Action(Program.Instance.CloseApplication));
            ui.Join(5000);
        }

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// Writes the card line at the reader's device end and raises Reader_Serial's handler for
        /// the port, as Windows does when the bytes arrive.
        /// </summary>
        public static void Scan(string card)
        {
            SerialPort port = Reader_Serial.ComPorts.Find(p => p.PortName == "/dev/ttyUSB0");
            using (FileStream reader = new FileStream(Stubs + "/reader", FileMode.Open, FileAccess.Write))
            {
                byte[] line = Encoding.ASCII.GetBytes(card + "\r\n");
                reader.Write(line, 0, line.Length);
            }
            WaitFor(() => port.BytesToRead >= card.Length + 2);
            typeof(Reader_Serial).GetMethod("comPort_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Reader_Serial.Instance, new object[] { port, null });
        }

        /// <summary>
        /// What the program sends to the relay board or printer end while the action runs, once
        /// at least the given number of bytes arrived (none: after a short wait).
        /// </summary>
        public static byte[] Sent(string device, int expected, Action action)
        {
            string path = Stubs + "/" + device + ".out";
            long start = new FileInfo(path).Length;
            action();
            if (expected > 0) WaitFor(() => new FileInfo(path).Length - start >= expected);
            Thread.Sleep(300);
            return File.ReadAllBytes(path).Skip((int)start).ToArray();
        }

        public static int Post(string path, string json)
        {
            using (HttpClient client = new HttpClient())
            {
                return (int)client.PostAsync("http://localhost:18081" + path, new StringContent(json)).Result.StatusCode;
            }
        }

        public static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }
    }

    [CollectionDefinition("Kiosk")]
    public class KioskCollection : ICollectionFixture<Kiosk>
    {
    }
}
