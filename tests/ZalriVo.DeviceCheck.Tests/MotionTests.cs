/*
 * Covers the sensor-driven checks, the hardware keys and the touch grid on a simulated handset.
 * Each test opens Home on a fresh Server, starts one check with Start, and feeds readings, key
 * presses or touches through Do. It then ends with Passes, which takes the expected message, the
 * check's test type and its tile label. Where a check passes at a threshold, the test first
 * asserts that no dialog shows one input short of it.
 */
using System.Linq;
using Xunit;

namespace ZalriVo.DeviceCheck.Tests
{
    /// <summary>
    /// The checks on the motion sensors, the buttons and the screen.
    /// </summary>
    public class MotionTests
    {
        [Fact]
        public void Accelerometer_passes_after_31_readings_that_move()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Accelerometer");

            // repeat covers both commands, so this sends 30 readings that alternate 0.5 and 0 on
            // x. The single reading after them is the 31st, and it passes the check.
            phone.Do("repeat 15 sensor accelerometer 0.5 0 0 ; sensor accelerometer 0 0 0");
            Assert.DoesNotContain("-- Dialog", phone.Screen);
            phone.Do("sensor accelerometer 0 0.2 0");

            phone.Passes(server, "Your accelerometer seems to be working.", 17, "Accelerometer");
        }

        [Fact]
        public void Accelerometer_without_the_body_sensors_permission_asks_for_it()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Do("set permission.bodySensors denied");

            phone.Start("Accelerometer");

            Assert.Contains("Please grant the required permission in Settings and return to the app.", phone.WaitFor("-- Dialog"));
            // A refused permission ends the check with this dialog and stores status 5 for test
            // type 17.
            Assert.Equal(5, phone.Status(17));
        }

        [Fact]
        public void Shake_passes_on_a_shake()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Shake");

            phone.Do("sensor accelerometer 0 0 1");
            // A jump on x from 0 to -2.5 between two readings is enough to pass the shake check.
            phone.Do("sensor accelerometer -2.5 0 1");

            phone.Passes(server, "Shake detection seems to be working.", 24, "Shake");
        }

        [Fact]
        public void Gyroscope_passes_after_31_readings_that_move()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Gyroscope");

            // 16 repeats of two readings give 32, which is past the 31 the check needs.
            phone.Do("repeat 16 sensor gyroscope 0 0 0.3 ; sensor gyroscope 0 0 0");

            phone.Passes(server, "Your gyroscope seems to be working.", 14, "Gyroscope");
        }

        [Fact]
        public void Compass_passes_after_more_than_100_readings()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Compass");

            // 100 equal readings are not yet enough, and the 101st passes the check.
            phone.Do("repeat 100 sensor compass 90");
            Assert.DoesNotContain("-- Dialog", phone.Screen);
            phone.Do("sensor compass 91");

            phone.Passes(server, "Your compass seems to be working.", 21, "Compass");
        }

        [Fact]
        public void Orientation_passes_once_portrait_and_landscape_are_seen()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Orientation sensor");

            phone.Do("sensor orientation 0 0 0 1");
            Assert.DoesNotContain("-- Dialog", phone.Screen);
            // The first reading comes in portrait and the second after the switch to landscape,
            // which completes the check.
            phone.Do("set orientation landscape");
            phone.Do("sensor orientation 0 0 0.7 0.7");

            phone.Passes(server, "Your orientation sensor seems to be working.", 27, "Orientation sensor");
        }

        [Fact]
        public void Buttons_pass_once_volume_up_volume_down_and_power_are_pressed()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Buttons");
            // The number of split pieces minus one counts the testFail icons, one for each of the
            // three keys before any press.
            Assert.Equal(3, phone.Screen.Split("(testFail.png)").Length - 1);

            phone.Do("key volumeDown");
            phone.Do("key power");
            // Each pressed key turns its icon to testOK, so two show here and the check waits for
            // the third.
            Assert.Equal(2, phone.Screen.Split("(testOK.png)").Length - 1);
            phone.Do("key volumeUp");

            phone.Passes(server, "Your buttons seem to be working.", 6, "Buttons");
            // The pass also stores status 2 for test types 7 and 8 alongside type 6.
            Assert.Equal(2, phone.Status(7));
            Assert.Equal(2, phone.Status(8));
        }

        /// <summary>
        /// Touches the screen every 150 pixels, closer than the grid's cells, so every cell gets one.
        /// </summary>
        static void TouchEverywhere(Handset phone)
        {
            // The points run from 75 to 2325 down and from 75 to 975 across, giving 16 rows by 7
            // columns, or 112 touches.
            for (var y = 75; y < 2340; y += 150)
                for (var x = 75; x < 1080; x += 150)
                    phone.Do($"touch {x} {y}");
        }

        [Fact]
        public void Touch_passes_once_every_cell_is_touched()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Touch screen");
            phone.Do("wait 0.6");

            TouchEverywhere(phone);

            phone.Passes(server, "Your touch screen seems to be working.", 22, "Touch screen");
        }

        [Fact]
        public void Touch_does_not_pass_while_a_cell_is_left()
        {
            using var server = new Server();
            using var phone = Handset.OnHome(server);
            phone.Start("Touch screen");
            phone.Do("wait 0.6");

            // Two touches leave cells untouched, so half a second later no dialog shows and test
            // type 22 still has status 3.
            phone.Do("touch 300 600");
            phone.Do("touch 900 2000");
            phone.Do("wait 0.5");

            Assert.DoesNotContain("-- Dialog", phone.Screen);
            Assert.Equal(3, phone.Status(22));
        }
    }
}
