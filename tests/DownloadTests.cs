/*
 * Runs MotorDBDownloader.DownloadMotorDB for each drive family with text and JSON parameter files.
 * Each test checks the values written, the drive's call log and the message texts. Every download
 * goes through the Download helper, which also checks that the returned flag is true exactly when
 * the only message is the success text. Failures are expected to stop the download before the
 * failing drive is written, and to leave later drives untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FASTECH;
using NetworkModule;
using Xunit;

namespace MotorDB.Tests
{
    public class DownloadTests
    {
        const string OK = "Succeed to write motor parameter.";
        const string WrongFile = "unsuitable motor parameter file.";
        /// <summary>
        /// After the parameter writes, NetBase and POS downloads are expected to call functions 5,
        /// 4 and 6 in this order.
        /// </summary>
        static readonly string[] SaveFunctions = { "Drive2Function 5 0 0", "Drive2Function 4 0 0", "Drive2Function 6 0 0" };

        static List<string> Download(string file, params Motion[] drives)
        {
            bool result = false;
            var boxes = Ui.Run(() => result = MotorDBDownloader.DownloadMotorDB(drives.ToList(), file));
            // Ties the returned bool to the messages: true only when the single message is OK, so
            // an empty message list must come with false.
            Assert.Equal(boxes.SequenceEqual(new[] { OK }), result);
            return boxes;
        }

        static short Word(SimulatedDrive drive, int index)
        {
            // Word index 15 is read from bytes 30 and 31 of the image.
            return BitConverter.ToInt16(drive.Image.Buffer, index * 2);
        }

        [Fact]
        public void ServoDriveTakesTheImageOfATextOrJsonFile()
        {
            var text = new SimulatedDrive();
            // "sa" sets the address and each "wm" writes there and moves on, so 4000 goes to word
            // 15 and -1 to word 16. Word 80 lies in the encoder block, after 30 drive and 20 motor
            // words of the 84.
            string file = TestFiles.Write("Ezi-Servo Bipolar ver.1.2.3", "sa15", "wm4000", "wm-1", "sa80", "wm7", "[END]");
            Assert.Equal(new[] { OK }, Download(file, new Motion(text) { IsSERVODrive = true }));
            Assert.Equal(new short[] { 4000, -1, 7 }, new[] { Word(text, 15), Word(text, 16), Word(text, 80) });

            var json = new SimulatedDrive();
            file = TestFiles.Json("Ezi-SERVO", TestFiles.Mda(20, 55));
            Assert.Equal(new[] { OK }, Download(file, new Motion(json) { IsSERVODrive = true }));
            Assert.Equal(55, Word(json, 20));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NetBaseAndPosDrivesTakeEachAddressAndSave(bool pos)
        {
            var text = new SimulatedDrive();
            // Unlike "wm", "MDA" does not advance: both MDA1 and MDA2 write address 3, and the
            // later 2 remains.
            string file = TestFiles.Write("MAD12", "MDA-5", "MAD3", "MDA1", "MDA2", "[END]");
            Assert.Equal(new[] { OK }, Download(file, new Motion(text) { IsPOSDrive = pos, IsNetBaseDrive = !pos }));
            Assert.Equal(-5, text.Drive2Params[12]);
            Assert.Equal(2, text.Drive2Params[3]);
            // The first three calls are the writes to 12, 3 and 3; the save functions follow.
            Assert.Equal(SaveFunctions, text.Calls.Skip(3));

            var json = new SimulatedDrive();
            file = TestFiles.Json("Ezi-POS", TestFiles.Mda(7, 300));
            Assert.Equal(new[] { OK }, Download(file, new Motion(json) { IsPOSDrive = pos, IsNetBaseDrive = !pos }));
            // A JSON file yields exactly one write, followed by the same save functions.
            Assert.Equal(new[] { "Drive2SetParam 7 300" }.Concat(SaveFunctions), json.Calls);
        }

        [Fact]
        public void StepDriveTakesAFileOfItsVersionInFileOrder()
        {
            var drive = new SimulatedDrive { Version = new STEP_VERSION { Version0 = 1, Version1 = 0, Version2 = 0 } };
            // The header version matches the drive's 1.0.0. The text after "//" does not affect
            // the write of 50 to index 1.
            string file = TestFiles.Write("Ezi-Step Bipolar Version 1.0.0", "RA LD", "LP", "MA 1 MD 50  // run current", "MA 20 MD 7", "SP TN");
            Assert.Equal(new[] { OK }, Download(file, new Motion(drive) { IsSTEPDrive = true }));
            // Calls follow the file's line order, with the writes between the leading functions
            // and the final one.
            Assert.Equal(new[] { "DriverFunction 0", "DriverFunction 3", "DriverFunction 4", "DriverSetParam 1 50", "DriverSetParam 20 7", "DriverFunction 5" }, drive.Calls);

            var other = new SimulatedDrive { Version = new STEP_VERSION { Version0 = 1, Version1 = 1, Version2 = 0 } };
            // A drive reporting 1.1.0 refuses the same file before any call, even the leading
            // functions.
            Assert.Equal(new[] { WrongFile }, Download(file, new Motion(other) { IsSTEPDrive = true }));
            Assert.Empty(other.Calls);
        }

        [Fact]
        public void MissingOrUnsuitableFileIsReportedBeforeAnyWrite()
        {
            var drive = new SimulatedDrive();
            var servo = new Motion(drive) { IsSERVODrive = true };
            Assert.Equal(new[] { "fail to read motor parameter file." }, Download("/nonexistent/motor.txt", servo));
            // A step file given to a servo drive is reported as unsuitable, and nothing is
            // written.
            Assert.Equal(new[] { WrongFile }, Download(TestFiles.Write("Ezi-Step Bipolar Version 1.0.0", "MA 1 MD 50"), servo));
            Assert.Empty(drive.Calls);
        }

        [Fact]
        public void DownloadStopsAtTheFirstDriveThatFails()
        {
            // An empty drive list shows no message and returns false.
            Assert.Empty(Download(TestFiles.Write("MAD1", "MDA1")));

            var first = new SimulatedDrive();
            var failing = new SimulatedDrive { Connected = false };
            var last = new SimulatedDrive();
            var drives = new[] { first, failing, last }.Select(d => new Motion(d) { IsPOSDrive = true }).ToArray();
            Assert.Equal(new[] { "CMD Failed." }, Download(TestFiles.Write("MAD1", "MDA1"), drives));
            Assert.Equal(1, first.Drive2Params[1]);
            // The first drive is written before the disconnected second one fails. The third gets
            // no call, and only "CMD Failed." is shown.
            Assert.Empty(last.Calls);

            var noFamily = new SimulatedDrive();
            // A drive with no family flag set ends the download with no message and a false
            // result, and it receives no call.
            Assert.Empty(Download(TestFiles.Write("MAD1", "MDA1"), new Motion(new SimulatedDrive()) { IsPOSDrive = true }, new Motion(noFamily)));
            Assert.Empty(noFamily.Calls);
        }
    }
}
