/*
 * Checks that the shared welcome screen shows a new person's panel with the warn colour, name,
 * newline-joined messages and avatar. It then checks that, once the timer passes, the panel hides
 * and the background holds an image other than the loader.
 */
using System.Windows.Forms;
using Xunit;

namespace CheckInClient.Tests
{
    /// <summary>
    /// xUnit never runs classes in one collection in parallel, so tests touching the shared screen
    /// stay serialized.
    /// </summary>
    [Collection("Kiosk")]
    public class WelcomeScreenTests
    {
        [Fact]
        public void NewPersonGoesBackToTheAdvertisementAfterTheSetSeconds()
        {
            ScreenWelcome screen = Program.welcomeScreen;
            Control person = Kiosk.Find(screen, "personPanel");
            PictureBox background = (PictureBox)Kiosk.Find(screen, "backgroundPictureBox");
            screen.showLoader();
            // The loader image is kept so the wait below can tell when the background has been
            // replaced.
            System.Drawing.Image loader = background.Image;

            screen.newPerson("warn", "Bram de Vries", "http://localhost:18080/images/bram.png", new[] { "Welcome, Bram!", "Please visit the front desk." });
            Assert.True(person.Visible);
            Assert.Equal(Kiosk.Warn, person.BackColor);
            Assert.Equal("Bram de Vries", Kiosk.Find(screen, "nameLabel").Text);
            Assert.Equal("Welcome, Bram!\nPlease visit the front desk.", Kiosk.Find(screen, "messageLabel").Text);
            Assert.NotNull(((PictureBox)Kiosk.Find(screen, "avatarPictureBox")).Image);

            // background_showing_time is 1 second here.
            Kiosk.WaitFor(() => background.Image != loader);
            Assert.False(person.Visible);
            Assert.NotNull(background.Image);
        }
    }
}
