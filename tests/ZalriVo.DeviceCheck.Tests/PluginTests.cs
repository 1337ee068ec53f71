/*
 * Covers the checks that read a platform sensor, Bluetooth, NFC, speech, the fingerprint reader
 * and root detection on a simulated handset. Before Start, tests set the simulated hardware with
 * "set" commands. They then either feed an input and expect Passes, or expect a dialog message and
 * a stored status for the check's test type. The sensor checks go through StartSensor so that
 * readings are sent only once the handset reports the sensor on. The Theory rows pair each check
 * label with the same test type the single-check tests use.
 */
using Xunit;

namespace ZalriVo.DeviceCheck.Tests
{
    /// <summary>
    /// The checks on Shiny's sensors and radios, speech, the fingerprint and the root detector.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// Starts a check, which turns its sensor on two seconds later.
        /// </summary>
        static void StartSensor(Handset phone, string check, string sensor)
        {
            phone.Start(check);
            // Waiting for this report keeps readings from being sent before the sensor is on.
            phone.WaitForReport($"The {sensor} sensor is on");
        }

        [Fact]
        public void Ambient_passes_when_the_light_changes()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            StartSensor(phone, "Ambient light", "ambient");

            // Two equal readings do not pass the check, and the third, which differs, does.
            phone.Do("sensor ambient 120");
            phone.Do("sensor ambient 120");
            Assert.DoesNotContain("-- Dialog", phone.Screen);
            phone.Do("sensor ambient 80");

            phone.Passes(server, "Your ambient light sensor seems to be working.", 34, "Ambient light");
        }

        [Theory]
        [InlineData("Barometer", "barometer 1013", "Your barometer seems to be working.", 23)]
        [InlineData("Humidity sensor", "humidity 40", "Your humidity sensor seems to be working.", 33)]
        [InlineData("Temperature", "temperature 21.5", "Your temperature sensor seems to be working.", 31)]
        [InlineData("Magnetometer", "magnetometer 20 -5 40", "Your magnetometer seems to be working.", 28)]
        [InlineData("Proximity", "proximity near", "Your proximity sensor seems to be working.", 18)]
        public void A_sensor_passes_on_its_reading(string check, string reading, string message, int testType)
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // The sensor name is the reading's first word, so "magnetometer 20 -5 40" waits for
            // "The magnetometer sensor is on".
            StartSensor(phone, check, reading.Split(' ')[0]);

            phone.Do("sensor " + reading);

            phone.Passes(server, message, testType, check);
        }

        [Theory]
        [InlineData("Ambient light", "ambient", 34)]
        [InlineData("Barometer", "barometer", 23)]
        [InlineData("Humidity sensor", "humidity", 33)]
        [InlineData("Temperature", "temperature", 31)]
        [InlineData("Magnetometer", "magnetometer", 28)]
        public void A_missing_sensor_is_not_supported(string check, string sensor, int testType)
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // Marks the sensor as absent before the check starts, so the check stops at once with
            // the not-supported dialog and status 4.
            phone.Do($"set supported.{sensor} no");

            phone.Start(check);

            Assert.Contains("This feature is not supported on your device.", phone.WaitFor("-- Dialog"));
            Assert.Equal(4, phone.Status(testType));
        }

        [Fact]
        public void Proximity_waits_while_nothing_is_near()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            StartSensor(phone, "Proximity", "proximity");

            // A far reading keeps the check waiting, with no dialog and status 3.
            phone.Do("sensor proximity far");

            Assert.DoesNotContain("-- Dialog", phone.Screen);
            Assert.Equal(3, phone.Status(18));
        }

        [Fact]
        public void Bluetooth_passes_when_available()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            // With the default simulated radio the check passes without further input.
            phone.Start("Bluetooth");

            phone.Passes(server, "Your Bluetooth seems to be working.", 10, "Bluetooth");
        }

        [Fact]
        public void Bluetooth_disabled_asks_to_enable_it()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // A Disabled radio gives the not-enabled message rather than the permission one, but
            // status is still 5.
            phone.Do("set bluetooth Disabled");

            phone.Start("Bluetooth");

            Assert.Contains("This feature is not enabled on your device. Please enable it and try again.", phone.WaitFor("-- Dialog"));
            Assert.Equal(5, phone.Status(10));
        }

        [Fact]
        public void NFC_passes_when_available()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("NFC");

            phone.Passes(server, "Your NFC seems to be working.", 32, "NFC");
        }

        [Fact]
        public void NFC_denied_asks_for_the_permission()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // A Denied NFC state gives the permission dialog with status 5.
            phone.Do("set nfc Denied");

            phone.Start("NFC");

            Assert.Contains("Please grant the required permission in Settings and return to the app.", phone.WaitFor("-- Dialog"));
            Assert.Equal(5, phone.Status(32));
        }

        [Fact]
        public void Microphone_passes_when_three_of_the_words_are_said()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Microphone");
            // Speech is sent only after the handset reports it is listening.
            phone.WaitForReport("Microphone listening");

            // Three of the expected words pass the check, even with the first word capitalised.
            phone.Do("say Alarm taxi design");

            phone.Passes(server, "Your microphone seems to be working.", 1, "Microphone");
        }

        [Fact]
        public void Microphone_asks_again_when_fewer_words_are_said()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Microphone");
            phone.WaitForReport("Microphone listening");

            // This phrase does not count as three of the words, so the check asks again and status
            // stays 3.
            phone.Do("say alarm taxi, logo");

            Assert.Contains("We could not catch the words you said. Please try again.", phone.WaitFor("-- Dialog"));
            Assert.Equal(3, phone.Status(1));
        }

        [Fact]
        public void Microphone_times_out_when_nothing_is_said()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            // Nothing is said after Start, so the listening times out.
            phone.Start("Microphone");

            Assert.Contains("The test timed out. Please try again.", phone.WaitFor("-- Dialog"));
            phone.Tap("OK");
            // After the timeout the tile still shows testNotRun, although status 1 is stored for
            // test type 1.
            Assert.Contains(") Microphone (testNotRun.png)", phone.WaitFor("== Home"));
            Assert.Equal(1, phone.Status(1));
        }

        [Fact]
        public void Biometric_passes_with_the_enrolled_finger()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("Biometric");

            phone.Passes(server, "Your biometric sensor seems to be working.", 30, "Biometric");
            // The text of the fingerprint prompt is recorded in Printed.
            Assert.Contains("* Fingerprint prompt: Please verify your identity", phone.Printed);
        }

        [Fact]
        public void Biometric_without_a_sensor_is_not_supported()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // With no fingerprint sensor the check reports not supported and stores status 4.
            phone.Do("set finger none");

            phone.Start("Biometric");

            Assert.Contains("This feature is not supported on your device.", phone.WaitFor("-- Dialog"));
            Assert.Equal(4, phone.Status(30));
        }

        [Fact]
        public void Biometric_refuses_another_finger()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // A finger that does not match gives the permission message and status 5, the same
            // pair as a refused permission.
            phone.Do("set finger nomatch");

            phone.Start("Biometric");

            Assert.Contains("Please grant the required permission in Settings and return to the app.", phone.WaitFor("-- Dialog"));
            Assert.Equal(5, phone.Status(30));
        }

        [Fact]
        public void Root_passes_on_a_phone_that_is_not_rooted()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);

            phone.Start("Root / Jailbreak");

            phone.Passes(server, "No root or jailbreak signature was found.", 29, "Root / Jailbreak");
        }

        [Fact]
        public void Root_fails_on_a_rooted_phone()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            // On a rooted phone the check fails, showing this dialog and storing status 3 for test
            // type 29.
            phone.Do("set rooted yes");

            phone.Start("Root / Jailbreak");

            Assert.Contains("Your device seems to be rooted or jailbroken.", phone.WaitFor("-- Dialog"));
            Assert.Equal(3, phone.Status(29));
        }
    }
}
