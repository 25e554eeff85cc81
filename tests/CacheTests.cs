/*
 * Checks the four parameter caches against a SimulatedDrive, and the order their calls need: each
 * cache is loaded from the drive (or, for POS, from a file), values are changed, and SaveToDevice
 * is expected to write back. Each test then inspects what the drive holds and its Calls log. The
 * servo cache works on the whole parameter image, the three-value cache on single Drive2
 * addresses, the step cache on Driver indexes. The POS cache only replays what a file gave it.
 */
using System;
using System.Linq;
using NetworkModule;
using Xunit;

namespace MotorDB.Tests
{
    public class CacheTests
    {
        [Fact]
        public void ServoCacheWritesBackTheWholeImageWithTheChange()
        {
            var drive = new SimulatedDrive();
            // On a little-endian machine, as BitConverter reads it, byte 6 is the low byte of word
            // 3: the cache never edits that word, so reading 77 there after the save shows the
            // loaded image is written back whole.
            drive.Image.Buffer[6] = 77;
            var servo = new MotorDBSERVO();
            // Saving before any load is expected to give NOTLOADED, so a cache never writes a
            // drive with values it did not read.
            Assert.Equal(DOWNLOAD_RESULT.NOTLOADED, servo.SaveToDevice(drive));

            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, servo.LoadFromDevice(drive));
            servo.Param_BackEMF = 99;
            servo.Param_StopCurrent = 10;
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, servo.SaveToDevice(drive));
            Assert.Equal(77, BitConverter.ToInt16(drive.Image.Buffer, 3 * 2));
            // BackEMF lands in drive word 16, byte offset 32.
            Assert.Equal(99, BitConverter.ToInt16(drive.Image.Buffer, 16 * 2));
            // StopCurrent set to 10 is expected as 0xA0 (160) in word 10, so that word does not
            // hold the plain number.
            Assert.Equal(0xA0, BitConverter.ToInt16(drive.Image.Buffer, 10 * 2));
        }

        [Fact]
        public void Servo2CacheWritesBackTheThreeValues()
        {
            var drive = new SimulatedDrive();
            drive.Drive2Params[1000] = 1;
            drive.Drive2Params[1001] = 5;
            drive.Drive2Params[0x37] = 10000;
            var servo2 = new MotorDBSERVO2();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, servo2.LoadFromDevice(drive));
            servo2.Param_PitchSize = 9;
            servo2.Param_FB_StepSize = 3;
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, servo2.SaveToDevice(drive));
            // Only the pitch size, 9 at address 1001, changes; 1000 and 0x37 keep their loaded
            // values, and 0x38 is never written even though FB_StepSize was set.
            Assert.Equal(new[] { 1, 9, 10000 }, new ushort[] { 1000, 1001, 0x37 }.Select(a => drive.Drive2Params[a]));
            Assert.False(drive.Drive2Params.ContainsKey(0x38));
            // Loading only reads, so Calls[0..2] are the three writes and entry 3 is function 8
            // carrying the encoder value 10000 as its second parameter.
            Assert.Equal("Drive2Function 8 0 10000", drive.Calls[3]);
            drive.RejectedFunctions.Add(6);
            // Refusing function 6 alone is enough to make the save report CMDFAILED.
            Assert.Equal(DOWNLOAD_RESULT.CMDFAILED, servo2.SaveToDevice(drive));

            drive.Connected = false;
            Assert.Equal(DOWNLOAD_RESULT.CMDFAILED, servo2.LoadFromDevice(drive));
            // After a failed load, saving gives NOTLOADED rather than writing the earlier values.
            Assert.Equal(DOWNLOAD_RESULT.NOTLOADED, servo2.SaveToDevice(drive));
        }

        [Fact]
        public void StepCacheReadsAndWritesItsRegisteredIndexes()
        {
            var drive = new SimulatedDrive();
            drive.DriverParams[1] = 50;
            var step = new MotorDBSTEP();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, step.LoadFromDevice(drive));
            // The drive's copy is changed after the load, so the 50 expected below must come from
            // the cache.
            drive.DriverParams[1] = 0;
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, step.SaveToDevice(drive));
            // Reads never add entries, so 45 entries mean the save wrote 45 distinct indexes,
            // including index 1.
            Assert.Equal(45, drive.DriverParams.Count);
            Assert.Equal(50, drive.DriverParams[1]);
            Assert.Equal("DriverFunction 4", drive.Calls.First());
            Assert.Equal("DriverFunction 5", drive.Calls.Last());
            // The 48 calls open with function 4 and close with function 5.
            Assert.Equal(48, drive.Calls.Count);
        }

        [Fact]
        public void PosCacheRefusesToLoadFromTheDrive()
        {
            // Even a connected drive is refused: the POS cache never reads the drive.
            Assert.Equal(DOWNLOAD_RESULT.CMDFAILED, new MotorDBPOS().LoadFromDevice(new SimulatedDrive()));
        }

        [Fact]
        public void PosCacheSavesWhatAFileWroteAndReportsARefusedSave()
        {
            var drive = new SimulatedDrive();
            var pos = new MotorDBPOS();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, pos.DownloadFromFile(drive, TestFiles.Write("MAD12", "MDA-5")));
            // The log is cleared, so only calls made by SaveToDevice are compared.
            drive.Calls.Clear();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, pos.SaveToDevice(drive));
            // The save replays the single address and value from the file, then calls function 5
            // and then function 6.
            Assert.Equal(new[] { "Drive2SetParam 12 -5", "Drive2Function 5 0 0", "Drive2Function 6 0 0" }, drive.Calls);

            drive.RejectedFunctions.Add(5);
            Assert.Equal(DOWNLOAD_RESULT.CMDFAILED, pos.SaveToDevice(drive));
        }
    }
}
