using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZalriVo.DeviceCheck.Tests
{
    /// <summary>
    /// The checks on the battery, the radios, the lights and the sound.
    /// </summary>
    public class DeviceTests
    {
        [Fact]
        public void Battery_scores_the_charge_lost_during_the_pi_run()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Battery");

            // Waiting until "1 %" is on the screen puts the battery change after the run has
            // begun, so the check sees it as charge lost during the run.
            phone.WaitFor("1 %");
            phone.Do("set battery 0.80");

            // The run is given up to 600 seconds, against WaitFor's default of 10.
            Assert.Contains("Your score is: 3 out of 5", phone.WaitFor("Your battery seems to be OK.", 600));
            phone.Passes(server, "Your battery seems to be OK.", 13, "Battery");
            // The saved result pairs the charge before and after as percentages. Here it starts at
            // 83 and ends at the 80 that the set command gave. That 3-point drop goes with the
            // score of 3 out of 5 asserted above.
            Assert.Equal("83-80", server.Backend.TestResults.Last().Result);
        }

        [Fact]
        public void Battery_on_the_charger_asks_to_remove_it()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // The charger is plugged in before the check starts, so the refusal comes at once
            // rather than partway through a run.
            phone.Do("set charging yes");

            phone.Start("Battery");

            Assert.Contains("Please unplug the device from the charger and restart the test.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");
            // After the refusal the tile shows the fail icon, not the OK icon that Passes looks
            // for.
            Assert.Contains(") Battery (testFail.png)", phone.WaitFor("== Home"));
        }

        [Fact]
        public void Charger_passes_when_charging_through_the_whole_poll()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set charging yes");

            phone.Start("Charger");

            // Charger is test type 20. Passes allows 20 seconds for the dialog, so the whole poll
            // has to fit in that time.
            phone.Passes(server, "Your charger seems to be OK.", 20, "Charger");
        }

        [Fact]
        public void Charger_fails_when_a_poll_is_not_charging()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set charging yes");
            phone.Start("Charger");

            // The phone runs for 3 seconds with the charger in, so the unplug lands in the middle
            // of the poll.
            phone.Do("wait 3");
            phone.Do("set charging no");

            // The dialog is given 15 seconds. The saved status for type 20 is then 3, not the 2 of
            // a pass.
            Assert.Contains("Could not read the charging state. Please try again.", phone.WaitFor("-- Dialog", 15));
            Assert.Equal(3, phone.Status(20));
        }

        [Fact]
        public void FlashLight_turns_the_light_on_and_off()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("Flashlight");

            phone.Passes(server, "Your flashlight seems to be working.", 19, "Flashlight");
            // Printed holds the phone's device reports as lines starting with "* ", so both
            // switches of the light can be checked there.
            Assert.Contains("* Flashlight on\n", phone.Printed);
            Assert.Contains("* Flashlight off\n", phone.Printed);
        }

        [Fact]
        public void FlashLight_missing_is_not_supported()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set supported.flashlight no");

            phone.Start("Flashlight");

            Assert.Contains("This feature is not supported on your device.", phone.WaitFor("-- Dialog"));
            Assert.Equal(4, phone.Status(19));
        }

        [Fact]
        public void Gps_passes_with_a_fresh_real_location()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("GPS");

            phone.Passes(server, "Your GPS seems to be working.", 11, "GPS");
        }

        [Fact]
        public void Gps_refuses_a_mock_location()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // With a mock location reported, the GPS check fails with status 3 instead of passing
            // as test type 11.
            phone.Do("set mockLocation yes");

            phone.Start("GPS");

            Assert.Contains("fake (mock) location service", phone.WaitFor("-- Dialog"));
            Assert.Equal(3, phone.Status(11));
        }

        [Fact]
        public void Haptic_passes_and_saves_both_haptic_statuses()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("Haptic feedback");

            phone.Passes(server, "Your haptic feedback seems to be working.", 25, "Haptic feedback");
            // Haptic feedback saves two test types. Passes covers 25, and this line checks that 26
            // is also saved as 2.
            Assert.Equal(2, phone.Status(26));
            // The two haptic reports must come in this order and on consecutive lines.
            Assert.Contains("* Haptic feedback LongPress\n* Haptic feedback Click\n", phone.Printed);
        }

        [Fact]
        public void Haptic_without_the_vibrate_permission_asks_for_it()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set permission.vibrate denied");

            phone.Start("Haptic feedback");

            Assert.Contains("Please grant the required permission in Settings and return to the app.", phone.WaitFor("-- Dialog"));
            Assert.Equal(5, phone.Status(25));
        }

        [Fact]
        public void Vibrate_vibrates()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("Vibration");

            phone.Passes(server, "Your vibration motor seems to be working.", 12, "Vibration");
            Assert.Contains("* Vibration\n", phone.Printed);
        }

        [Fact]
        public void Vibrate_missing_is_not_supported()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set supported.vibration no");

            phone.Start("Vibration");

            Assert.Contains("This feature is not supported on your device.", phone.WaitFor("-- Dialog"));
            Assert.Equal(4, phone.Status(12));
        }

        [Fact]
        public void Wireless_passes_over_WiFi_when_the_page_answers()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("Wi-Fi");

            phone.Passes(server, "Your Wi-Fi seems to be working.", 9, "Wi-Fi");
            // The Wi-Fi check has to fetch a page from the backend, which shows in the backend's
            // log.
            server.WaitFor("GET page");
        }

        [Fact]
        public void Wireless_without_WiFi_asks_to_connect()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set wifi off");

            phone.Start("Wi-Fi");

            Assert.Contains("Please connect to a Wi-Fi network to complete this test.", phone.WaitFor("-- Dialog"));
            // Without Wi-Fi the check stops before any request, so the backend never logs the page
            // fetch.
            Assert.DoesNotContain("GET page", server.Logged);

            // On Wi-Fi, but the page can't be reached.
            phone.Tap("OK");
            phone.WaitFor("== Home");
            phone.Do("set wifi on");
            // Stopping the backend while Wi-Fi is on makes the page unreachable. The same connect
            // message is expected, so this case cannot be told apart from having no Wi-Fi by its
            // text.
            server.Dispose();
            phone.Start("Wi-Fi");

            phone.WaitFor("Please connect to a Wi-Fi network to complete this test.");
        }

        /// <summary>
        /// Starts a speaker check and gives back the four digits it played.
        /// </summary>
        static string Played(Handset phone, string check, string speaker)
        {
            phone.Start(check);
            // Matches device reports such as "* Speaker plays number4en" and captures the single
            // digit. "Ear speaker" reports don't match the "Speaker" pattern, because the star
            // must be followed directly by the speaker name.
            var plays = new Regex($@"\* {speaker} plays number(\d)en");
            // Polls the output, sending a "wait 0.1" command each round, until four digits have
            // played. After 100 rounds it gives up, and the returned string then has fewer than
            // four digits.
            for (var i = 0; i < 100 && plays.Matches(phone.Printed).Count < 4; i++)
                phone.Do("wait 0.1");
            // The digits are joined in the order they were printed, which is the order the user
            // would have heard them.
            return string.Concat(plays.Matches(phone.Printed).Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void Speaker_passes_with_the_digits_heard()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            var digits = Played(phone, "Speaker", "Speaker");

            // The digits go into the first entry on the Speaker page.
            phone.Type(1, digits);
            phone.Tap("Check");

            phone.Passes(server, "Your speakers seem to be working.", 2, "Speaker");
        }

        [Fact]
        public void Speaker_fails_with_a_wrong_digit()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            var digits = Played(phone, "Speaker", "Speaker");

            // Keeps the first three digits and changes the last one, so the entry is always wrong.
            // For example, "4721" becomes "4722" and "4725" becomes "4721".
            phone.Type(1, digits.Substring(0, 3) + (digits[3] == '1' ? "2" : "1"));
            phone.Tap("Check");

            Assert.Contains("The numbers do not match. Please try again or skip the test.", phone.WaitFor("-- Dialog"));
            Assert.Equal(3, phone.Status(2));
        }

        [Fact]
        public void Speaker_with_nothing_typed_asks_for_the_digits()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            Played(phone, "Speaker", "Speaker");

            phone.Tap("Check");

            Assert.Contains("Please enter all information.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");
            // Dismissing the validation dialog leaves the user on the Speaker page, still with its
            // Check button.
            Assert.Contains("== Speaker", phone.WaitFor("] Check"));
        }

        [Fact]
        public void SpeakerEar_passes_with_the_digits_heard_through_the_ear_speaker()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            var digits = Played(phone, "Ear speaker", "Ear speaker");

            phone.Type(1, digits);
            phone.Tap("Check");

            // The ear speaker is test type 3 but shows the same success message as the main
            // speaker.
            phone.Passes(server, "Your speakers seem to be working.", 3, "Ear speaker");
        }
    }
}
