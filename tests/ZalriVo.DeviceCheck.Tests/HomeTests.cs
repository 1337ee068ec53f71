/*
 * Drives the home screen of a simulated handset against a test server and checks its tiles, its
 * device info, opening a check, the menu settings and the About dialog. Each test builds a Server
 * and a Handset on Home, acts through Tap and Do, and then reads Screen, the text WaitFor returns,
 * Printed, or the phone's database through Query. A tile is a line such as "[n] (icon.png) Label
 * (status.png)", and assertions compare the status icon name. The restart tests dispose the first
 * Handset and open a new one on the same backend and data folder.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZalriVo.DeviceCheck.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// Pulls the status icon name from one check's tile line, so "[4] (vib.png) Vibration
        /// (testOK.png)" with check "Vibration" gives "testOK". The label goes into the pattern
        /// unescaped and must match the whole text between the two icons.
        /// </summary>
        static string Tile(string screen, string check) =>
            Regex.Match(screen, $@"^\[\d+\] \(\w+\.png\) {check} \((\w+)\.png\)$", RegexOptions.Multiline).Groups[1].Value;

        [Fact]
        public void A_new_phone_shows_every_check_not_run()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            // Uses the same tile pattern with any label, so each tile line is matched once and
            // group 1 holds its status icon.
            var tiles = Regex.Matches(phone.Screen, @"^\[\d+\] \(\w+\.png\) .* \((\w+)\.png\)$", RegexOptions.Multiline);

            // Both the count and each status are checked, so a missing tile or a stray saved
            // result fails this test.
            Assert.Equal(27, tiles.Count);
            Assert.All(tiles, tile => Assert.Equal("testNotRun", tile.Groups[1].Value));
        }

        [Fact]
        public void Home_stores_and_posts_the_device_info()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            // Waits for the server to log the stored device info before reading the table, so the
            // local rows and the posted records are both complete when they are compared.
            server.WaitFor("device-info: stored");
            // group_concat joins the rows as "typeId=value" pairs, so one string compares all
            // seven rows.
            var rows = phone.Query(db => db.ExecuteScalar<string>("select group_concat(DeviceInfoTypeId || '=' || Value, ', ') from DeviceInfoDbEntity"));
            Assert.Equal("1=SP-1, 2=StandIn, 3=Stand-in phone, 4=11, 5=Android, 6=Phone, 7=Physical", rows);
            // The backend records are formatted the same way and must match the local rows in
            // content and order.
            Assert.Equal(rows, string.Join(", ", server.Backend.DeviceInfos.Select(d => $"{d.TypeId}={d.Value}")));
        }

        /// <summary>
        /// Runs a check from its tile and leaves it with the dialog's button, or Back when it shows
        /// no dialog.
        /// </summary>
        static void RunCheck(Handset phone, string check, string button = "OK")
        {
            phone.Tap(check);
            phone.Tap("Start");
            if (button == null)
            {
                phone.Do("back");
            }
            else
            {
                phone.WaitFor("-- Dialog");
                phone.Tap(button);
            }
            // A run ends only when Home is back, so the next RunCheck taps its tile on Home.
            phone.WaitFor("== Home");
        }

        [Fact]
        public void Each_check_shows_its_saved_status_on_its_tile()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // Both settings are made before any check runs, so Flashlight finds no flashlight and
            // Root / Jailbreak sees a rooted phone.
            phone.Do("set supported.flashlight no");
            phone.Do("set rooted yes");

            RunCheck(phone, "Vibration");
            RunCheck(phone, "Flashlight");
            RunCheck(phone, "Root / Jailbreak");
            RunCheck(phone, "Haptic feedback");
            // Buttons is left with Back and no key pressed, and its tile then shows testFail.
            RunCheck(phone, "Buttons", null);

            var screen = phone.Screen;
            Assert.Equal("testOK", Tile(screen, "Vibration"));
            Assert.Equal("testNotSupported", Tile(screen, "Flashlight"));
            Assert.Equal("testFail", Tile(screen, "Root / Jailbreak"));
            Assert.Equal("testOK", Tile(screen, "Haptic feedback"));
            Assert.Equal("testFail", Tile(screen, "Buttons"));
            Assert.Equal("testNotRun", Tile(screen, "Compass"));
        }

        [Fact]
        public void A_tile_opens_its_check_and_back_returns_to_Home()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Tap("Compass");
            Assert.Contains("This test checks your compass.", phone.WaitFor("== Compass"));
            // The header's left-angle icon leaves the check without starting it.
            phone.Tap("(icon AngleLeft)");

            phone.WaitFor("== Home");
            // 21 is the test type that the Compass pass test in MotionTests uses. The check was
            // opened but not started, so it has no stored row.
            Assert.Null(phone.Query(db => db.ExecuteScalar<int?>("select TestStatus from TestDbEntity where TestType = ?", 21)));
        }

        static void Choose(Handset phone, string option)
        {
            // The option is tapped only after the menu is on screen, with one second of waiting on
            // the handset in between.
            phone.Tap("(icon Bars)");
            phone.WaitFor("-- Menu");
            phone.Do("wait 1");
            phone.Tap(option);
        }

        [Fact]
        public void The_menu_switches_the_theme_and_the_choice_survives_a_restart()
        {
            using var server = new Server();
            string folder;
            using (var phone = Handset.OnHome(server))
            {
                // The Home header shows the background colour, so the theme is read from it:
                // #FFFFFF for Light and #121212 for Dark.
                Assert.Contains("== Home #FFFFFF", phone.Screen);
                Choose(phone, "Dark");
                phone.WaitFor("== Home #121212");
                Assert.DoesNotContain("-- Menu", phone.Screen);
                // The folder is read before the Handset is disposed because the restarted Handset
                // opens the same folder.
                folder = phone.DataFolder;
            }

            // A new Handset on the same backend and folder acts as a restart, and it must come up
            // dark.
            using (var phone = new Handset(server.Backend, folder))
            {
                phone.WaitFor("== Home #121212");
                Choose(phone, "Light");
                phone.WaitFor("== Home #FFFFFF");
            }
        }

        [Fact]
        public void The_menu_switches_the_language_and_the_choice_survives_a_restart()
        {
            using var server = new Server();
            string folder;
            using (var phone = Handset.OnHome(server))
            {
                Choose(phone, "Türkçe");
                Assert.Contains("Ortam ışığı", phone.WaitFor("Ana sayfa"));
                phone.Tap("(icon Bars)");
                Assert.Contains("Hakkımızda", phone.WaitFor("-- Menu"));
                folder = phone.DataFolder;
            }

            using (var phone = new Handset(server.Backend, folder))
            {
                phone.WaitFor("Ana sayfa");
                // After the restart the tile is tapped by its Turkish label. The screen header
                // stays "== Compass", and the Start button reads "Başla".
                phone.Tap("Pusula");
                Assert.Contains("] Başla", phone.WaitFor("== Compass"));
                phone.Tap("(icon AngleLeft)");
                phone.WaitFor("== Home");
                Choose(phone, "English");
                // Back in English, the home title is a line of its own, next to the Ambient light
                // tile.
                Assert.Contains("\nHome\n", phone.WaitFor("Ambient light"));
            }
        }

        [Fact]
        public void About_shows_the_version_and_address_and_Yes_opens_mail()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            Choose(phone, "About us");
            var about = phone.WaitFor("Would you like to write to us?");
            Assert.Contains("Version\n1.0", about);
            Assert.Contains("info@support.example", about);
            // The About dialog offers only Yes and No, with no OK button.
            Assert.DoesNotContain("] OK", about);
            phone.Tap("Yes");

            phone.WaitFor("-- Menu");
            // Yes returns to the menu and hands a mailto link for the shown address to the
            // launcher, which Printed records.
            Assert.Contains("* Launcher opens mailto:info@support.example", phone.Printed);
        }

        [Fact]
        public void About_No_just_closes_the_dialog()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // The address-card icon opens the same About dialog as the "About us" label.
            Choose(phone, "(icon AddressCard)");
            phone.WaitFor("Would you like to write to us?");

            phone.Tap("No");

            Assert.DoesNotContain("Would you like", phone.WaitFor("-- Menu"));
            // No returns to the menu without any launcher call.
            Assert.DoesNotContain("Launcher", phone.Printed);
        }
    }
}
