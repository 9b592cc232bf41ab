/*
 * Entry point of a tray application: Main puts up the tray icon with its context menu and runs the
 * message loop without a main window. init creates the avatars folder and opens a serial port for
 * each card reader action that names a reader. It then fetches the device settings with one
 * action's key, sets the web handler's club data, starts the point of sale listener, and shows the
 * welcome screen when a client screen is set. CloseApplication closes the ports, stops the
 * listener and removes the tray icon before exiting; writeLog is shared by all parts.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using CheckInClient.src.API;
using CheckInClient.src.API.Models;

namespace CheckInClient
{
    /// <summary>
    /// Starts the client in the tray and joins the card readers, the web service, the point of
    /// sale listener and the screens.
    /// </summary>
    class Program
    {
        public static ScreenHistory historyForm;
        public static ScreenWelcome welcomeScreen;
        public static string application = typeof(Program).Assembly.GetName().Name;
        public static string version = typeof(Program).Assembly.GetName().Version.ToString();

        private static Program singleton_instance = null;
        /// <summary>
        /// writeLog is called from the listener thread as well as the UI thread; the lock keeps
        /// appends to log.txt from interleaving.
        /// </summary>
        private static object logLock = new object();
        private NotifyIcon trayIcon;

        public static Program Instance
        {
            get
            {
                if (singleton_instance == null)
                {
                    singleton_instance = new Program();
                }
                return singleton_instance;
            }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            NotifyIcon trayIcon = new NotifyIcon();
            trayIcon.ContextMenuStrip = new ContextMenus().start();
            trayIcon.Icon = historyForm.Icon;
            trayIcon.Text = application;
            trayIcon.Visible = true;
            // Stored on the singleton so CloseApplication can hide and dispose it.
            Instance.trayIcon = trayIcon;

            // Run without a form keeps the loop going until Application.Exit in CloseApplication.
            Application.Run();
        }

        public void init()
        {
            Directory.CreateDirectory("avatars");
            historyForm = ScreenHistory.Instance;

            foreach (CardReaderActionSetting cRA in RetrieveCardreaders.cardReaderActionSettingList)
            {
                if (!String.IsNullOrEmpty(cRA.readerName))
                {
                    // Actions with no reader name get no port.
                    Reader_Serial.ComPorts.Add(new SerialPort(cRA.readerName));
                }
            }
            Reader_Serial.Instance.OpenPorts();

            // The device settings belong to the action of the client screen, else to the first.
            CardReaderActionSetting screenAction = RetrieveCardreaders.cardReaderActionSettingList.Find(c => c.name == Properties.Settings.Default.card_reader_for_screen)
                ?? RetrieveCardreaders.cardReaderActionSettingList.FirstOrDefault();
            DeviceSettings deviceSettings = null;
            if (screenAction != null)
            {
                try
                {
                    LandezaApi api = new LandezaApi(screenAction.checkinApiKey);
                    deviceSettings = api.GetDeviceSettings();
                    WebHandler.club_subdomain = deviceSettings.subdomain;
                    WebHandler.club_avatar = deviceSettings.club_logo;
                    // If fetching the settings throws, the listener is never started and the
                    // welcome screen gets no backgrounds.
                    PointOfSaleListener.Instance.Start(deviceSettings.port, api);
                }
                catch (Exception e)
                {
                    writeLog("Failed to get the device settings: " + e.Message);
                }
            }

            // A negative client_screen leaves welcomeScreen null.
            if (Properties.Settings.Default.client_screen >= 0)
            {
                welcomeScreen = new ScreenWelcome(deviceSettings == null ? null : deviceSettings.backgrounds);
                welcomeScreen.Show();
            }
        }

        public void CloseApplication()
        {
            Reader_Serial.Instance.closePorts();
            PointOfSaleListener.Instance.Stop();
            if (trayIcon != null)
            {
                trayIcon.Visible = false;
                trayIcon.Dispose();
            }
            Application.Exit();
        }

        public static void writeLog(string message)
        {
            if (Properties.Settings.Default.debug_mode)
            {
                lock (logLock)
                {
                    // Each line starts with the local time to the millisecond; nothing is written
                    // unless debug_mode is on.
                    File.AppendAllText("log.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// The setting portal_url holds {0} where the club's subdomain goes.
        /// </summary>
        public static string getPortalURL(string subdomain)
        {
            // Without a subdomain no portal URL can be formed, so an empty string is returned.
            if (String.IsNullOrEmpty(subdomain))
            {
                return "";
            }
            return String.Format(Properties.Settings.Default.portal_url, subdomain);
        }
    }
}
