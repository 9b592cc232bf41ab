/*
 * Checks state that the program sets up at start through the fixture: the club subdomain from the
 * device settings, portal URLs, the language list and the tray menu texts in each language,
 * logging that happens only in debug mode, and the card reader actions parsed from the
 * card_readers setting.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CheckInClient.Tests
{
    [Collection("Kiosk")]
    public class ProgramTests
    {
        [Fact]
        public void StartsInTheTrayWithTheDeviceSettingsAndTheChosenLanguage()
        {
            Assert.Equal("sportclub", WebHandler.club_subdomain);
            // The portal URL is the server URL with portal/ and the subdomain appended. An empty
            // subdomain gives an empty string.
            Assert.Equal("http://localhost:18080/portal/sportclub/", Program.getPortalURL(WebHandler.club_subdomain));
            Assert.Equal("", Program.getPortalURL(""));
            Assert.Equal(new[] { "English", "Nederlands" }, Language.Instance.languages);

            // The empty texts are the separators between menu items.
            Assert.Equal(new[] { "History", "", "Configuration", "", "Exit" }, new ContextMenus().Create().Items.Cast<ToolStripItem>().Select(i => i.Text));
            // The language setting counts from 1 in the order of the languages array, so 2 selects
            // Nederlands.
            Properties.Settings.Default.language = 2;
            try
            {
                Assert.Equal(new[] { "Geschiedenis", "", "Configuratie", "", "Afsluiten" }, new ContextMenus().Create().Items.Cast<ToolStripItem>().Select(i => i.Text));
            }
            finally
            {
                Properties.Settings.Default.language = 1;
            }
        }

        [Fact]
        public void WritesTheLogOnlyInDebugMode()
        {
            // writeLog uses log.txt in the working directory, so the file is deleted first to
            // start from nothing.
            File.Delete("log.txt");
            Program.writeLog("quiet");
            Assert.False(File.Exists("log.txt"));

            Properties.Settings.Default.debug_mode = true;
            try
            {
                Program.writeLog("heard");
            }
            finally
            {
                Properties.Settings.Default.debug_mode = false;
            }
            // Only the call made in debug mode wrote a line, and that line ends with a space and
            // the message.
            Assert.EndsWith(" heard", File.ReadAllLines("log.txt").Single());
        }

        [Fact]
        public void LoadsTheCardReaderActionsAndFindsThemByReaderName()
        {
            Assert.Equal(new[] { "Front door", "Desk" }, RetrieveCardreaders.cardReaderActionSettingList.Select(a => a.name));
            CardReaderActionSetting frontDoor = RetrieveCardreaders.getCardReaderActionByReaderName("/dev/ttyUSB0");
            Assert.Equal("Front door", frontDoor.name);
            Assert.Equal("/dev/ttyUSB1", frontDoor.comPortName);
            Assert.Equal(3, frontDoor.relayNumber);
            Assert.Equal(0.05, frontDoor.relayTriggerTime);
            Assert.True(frontDoor.relayEnabled);
            // An unknown reader name gives null rather than an exception.
            Assert.Null(RetrieveCardreaders.getCardReaderActionByReaderName("/dev/ttyUSB7"));
            // The attached readers are the machine's serial ports.
            Assert.Equal("/dev/ttyUSB0", RetrieveCardreaders.cardReaders["/dev/ttyUSB0"]);
        }
    }
}
