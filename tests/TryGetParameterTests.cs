/*
 * Checks how MotorDBSERVO and MotorDBPOS read one parameter through a simulated drive. A read
 * keeps its value and returns it again unless the update flag is passed. A parameter that can't be
 * read gives false and 0.
 */
using MotorDB;
using NetworkModule;
using Xunit;

namespace MotorDB.Tests
{
    public class TryGetParameterTests
    {
        [Fact]
        public void ServoAnswersTheImageWordAndReadsAgainOnUpdate()
        {
            var drive = new SimulatedDrive();
            // Parameter 15 comes from bytes 30 and 31 of the image, low byte first, so 0x34 and
            // 0x12 give 0x1234.
            drive.Image.Buffer[30] = 0x34;
            drive.Image.Buffer[31] = 0x12;
            var servo = new MotorDBSERVO();

            int value;
            Assert.True(servo.TryGetParameter(out value, 15, drive));
            Assert.Equal(0x1234, value);

            drive.Image.Buffer[30] = 0x35;
            // Without the update flag, the changed byte is not seen, and the value read earlier is
            // returned.
            Assert.True(servo.TryGetParameter(out value, 15, drive));
            Assert.Equal(0x1234, value);
            Assert.True(servo.TryGetParameter(out value, 15, drive, true));
            Assert.Equal(0x1235, value);

            // Parameter 84 is not answered, and the out value is 0.
            Assert.False(servo.TryGetParameter(out value, 84, drive));
            Assert.Equal(0, value);
        }

        [Fact]
        public void ServoFailsWithNoImageToRead()
        {
            // With no drive passed, or with a disconnected drive, the read fails.
            var drive = new SimulatedDrive { Connected = false };
            int value;
            Assert.False(new MotorDBSERVO().TryGetParameter(out value, 0));
            Assert.False(new MotorDBSERVO().TryGetParameter(out value, 0, drive));
            Assert.Equal(0, value);
        }

        [Fact]
        public void PosReadsTheDriveOnceAndFailsWhenDisconnected()
        {
            var drive = new SimulatedDrive();
            drive.Drive2Params[7] = 300;
            var pos = new MotorDBPOS();

            int value;
            Assert.True(pos.TryGetParameter(out value, 7, drive));
            Assert.Equal(300, value);

            // Once read, the value is still returned after the drive disconnects, but a forced
            // update then fails and gives 0.
            drive.Connected = false;
            Assert.True(pos.TryGetParameter(out value, 7, drive));
            Assert.Equal(300, value);
            Assert.False(pos.TryGetParameter(out value, 7, drive, true));
            Assert.Equal(0, value);
        }
    }
}
