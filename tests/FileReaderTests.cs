/*
 * Checks the motor parameter file readers against temporary files. Each test writes a file, loads
 * it, and compares the result code, the parsed command list, the file type and the header version
 * with expected values. The SERVO and SERVO2 text formats, the STEP format and the JSON format
 * each get a happy-path check and a table of rule cases. A final test exports a loaded SERVO2 file
 * and reads it back.
 */
using System.Linq;
using Xunit;

namespace MotorDB.Tests
{
    public class FileReaderTests
    {
        /// <summary>
        /// Joins the parsed commands into one space-separated string of Command:Address=Value, so a
        /// whole command list is checked in one assertion; an empty list gives an empty string.
        /// </summary>
        static string Pairs(IMotorDBFile file)
        {
            return string.Join(" ", file.CmdList.Select(d => d.Command + ":" + d.Address + "=" + d.Value));
        }

        [Fact]
        public void ReadersGiveTheCommandsTypeAndVersion()
        {
            // The leading-space "  sa15" and the blank second line are accepted. sa15 sets address
            // 15 and wm4000 gives WRITE:15=4000. cr adds no command. The next wm lands on 16, so
            // each write moves the address on by one.
            string path = TestFiles.Write("Ezi-Servo Bipolar ver.1.2.3", "", "  sa15", "wm4000", "cr", "wm-1", "[END]");
            var servo = new MotorDBFile_SERVO();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, servo.LoadFile(path));
            Assert.True(MotorDBFile_SERVO.Verify(path));
            Assert.Equal("WRITE:15=4000 WRITE:16=-1", Pairs(servo));
            Assert.Equal(MOTORDBFILETYPE.SERVO, servo.FileType);
            // The header "ver.1.2.3" comes back with a space added after "ver.", and its three
            // parts come back as bytes.
            Assert.Equal("Ezi-Servo Bipolar ver. 1.2.3", servo.FileVersion);
            Assert.Equal(new byte[] { 1, 2, 3 }, servo.FileVersionNumber);

            // Unlike sa/wm, MAD12 keeps address 12 for both MDA lines. The line after [END] is not
            // read.
            path = TestFiles.Write("Motor DB for a drive", "MAD12", "MDA-5", "MDA7", "[END]", "anything");
            var servo2 = new MotorDBFile_SERVO2();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, servo2.LoadFile(path));
            Assert.True(MotorDBFile_SERVO2.Verify(path));
            Assert.Equal("WRITE:12=-5 WRITE:12=7", Pairs(servo2));
            Assert.Equal(MOTORDBFILETYPE.SERVO2, servo2.FileType);

            // Several codes may share a line. MA 1 with MD 50 gives WRITE:1=50, and each bare code
            // becomes a command with address and value 0.
            path = TestFiles.Write("VREzi-Step Unipolar Version 2.10.5", "RA LD LP", "MA 1 MD 50", "SP TN");
            var step = new MotorDBFile_STEP();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, step.LoadFile(path));
            Assert.True(MotorDBFile_STEP.Verify(path));
            Assert.Equal("ALARMRESET:0=0 SET_DEFAULT:0=0 LOAD_PARAM:0=0 WRITE:1=50 SAVE_PARAM:0=0 TUNING_DETECT:0=0", Pairs(step));
            Assert.Equal(MOTORDBFILETYPE.STEP, step.FileType);
            // The leading "VR" of the header is not kept in FileVersion.
            Assert.Equal("Ezi-Step Unipolar Version 2.10.5", step.FileVersion);
            Assert.Equal(new byte[] { 2, 10, 5 }, step.FileVersionNumber);

            // Each MDA entry becomes a WRITE of Data to Index, and Product_Type "Ezi-SERVO2" sets
            // the SERVO2 type.
            path = TestFiles.Json("Ezi-SERVO2", TestFiles.Mda(7, 300) + ", " + TestFiles.Mda(8, -2));
            var json = new MotorDBFile_json();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, json.LoadFile(path));
            Assert.True(MotorDBFile_json.Verify(path));
            Assert.Equal("WRITE:7=300 WRITE:8=-2", Pairs(json));
            Assert.Equal(MOTORDBFILETYPE.SERVO2, json.FileType);
        }

        /// <summary>
        /// The second row shows that Product_Type is matched without regard to case. An unmatched
        /// name still loads, as UNKNOWN.
        /// </summary>
        [Theory]
        [InlineData("Ezi-SERVO", MOTORDBFILETYPE.SERVO)]
        [InlineData("ezi-step", MOTORDBFILETYPE.STEP)]
        [InlineData("Ezi-POS", MOTORDBFILETYPE.POS)]
        [InlineData("Ezi-SPEED", MOTORDBFILETYPE.SPEED)]
        [InlineData("Other", MOTORDBFILETYPE.UNKNOWN)]
        public void JsonFileTypeFollowsTheProductType(string productType, MOTORDBFILETYPE type)
        {
            var json = new MotorDBFile_json();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, json.LoadFile(TestFiles.Json(productType, TestFiles.Mda(1, 1))));
            Assert.Equal(type, json.FileType);
        }

        /// <summary>
        /// The rows expect the following. Three lines before the first command fail, while two pass
        /// and lines after [END] are ignored. wm before any sa fails, and so do a non-numeric value
        /// and sa65535. A file of blank lines fails.
        /// </summary>
        [Theory]
        [InlineData(DOWNLOAD_RESULT.WRONGFILE, "a", "b", "c", "sa1", "wm1", "[END]")]
        [InlineData(DOWNLOAD_RESULT.SUCCESS, "a", "b", "sa1", "wm1", "[END]", "after the end", "is not read")]
        [InlineData(DOWNLOAD_RESULT.WRONGFILE, "Ezi-Servo Bipolar ver.1.2.3", "Ezi-Servo Bipolar ver.1.2.3", "Ezi-Servo Bipolar ver.1.2.3", "sa1")]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "wm1", "sa1")]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "sa1", "wm1x")]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "sa65535", "wm1")]
        [InlineData(DOWNLOAD_RESULT.WRONGFILE, " ", "")]
        public void ServoTextReaderRules(DOWNLOAD_RESULT result, params string[] lines)
        {
            Assert.Equal(result, new MotorDBFile_SERVO().LoadFile(TestFiles.Write(lines)));
        }

        /// <summary>
        /// MAD65535 is accepted here although sa65535 fails in the SERVO reader, and MAD65536
        /// fails. A line that is not MAD/MDA fails after commands, and a header alone with no
        /// commands fails.
        /// </summary>
        [Theory]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "MAD1", "MDA1", "free text")]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "MAD65536", "MDA1")]
        [InlineData(DOWNLOAD_RESULT.SUCCESS, "MAD65535", "MDA1")]
        [InlineData(DOWNLOAD_RESULT.WRONGFILE, "a header alone")]
        public void MadMdaReaderRules(DOWNLOAD_RESULT result, params string[] lines)
        {
            Assert.Equal(result, new MotorDBFile_SERVO2().LoadFile(TestFiles.Write(lines)));
        }

        /// <summary>
        /// MA 136 fails. A second MD after one MA, and a non-numeric MA, fail. Unknown words fail
        /// unless they follow "//", and an unknown line after codes fails.
        /// </summary>
        [Theory]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "MA 136 MD 1")]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "MA 10 MD 300 MD 5")]
        [InlineData(DOWNLOAD_RESULT.FILEVERIFY, "MA x")]
        [InlineData(DOWNLOAD_RESULT.WRONGFILE, "MA 3 MD 7 foo bar")]
        [InlineData(DOWNLOAD_RESULT.SUCCESS, "MA 3 MD 7 // foo bar baz")]
        [InlineData(DOWNLOAD_RESULT.WRONGFILE, "Ezi-Step Bipolar", "LP", "foo")]
        public void StepReaderRules(DOWNLOAD_RESULT result, params string[] lines)
        {
            Assert.Equal(result, new MotorDBFile_STEP().LoadFile(TestFiles.Write(lines)));
        }

        /// <summary>
        /// Either header still loads, but FileVersion stays empty and FileVersionNumber stays at
        /// three zeros, because 256 overflows a byte and 1.0 has only two parts.
        /// </summary>
        [Theory]
        [InlineData("Ezi-Step Bipolar Version 1.256.0")]
        [InlineData("Ezi-Step Bipolar Version 1.0")]
        public void StepHeaderVersionIsKeptOnlyWhenThreePartsEachFitAByte(string header)
        {
            var step = new MotorDBFile_STEP();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, step.LoadFile(TestFiles.Write(header, "LP")));
            Assert.Equal("", step.FileVersion);
            Assert.Equal(new byte[3], step.FileVersionNumber);
        }

        [Fact]
        public void JsonReaderRules()
        {
            var json = new MotorDBFile_json();
            // Plain text and a JSON_Ver of 2.0.0 both give FILEOPEN, not WRONGFILE.
            Assert.Equal(DOWNLOAD_RESULT.FILEOPEN, json.LoadFile(TestFiles.Write("MAD1", "MDA1")));
            Assert.Equal(DOWNLOAD_RESULT.FILEOPEN, json.LoadFile(TestFiles.Write("{ \"Info\": { \"Product_Type\": \"Ezi-POS\", \"JSON_Ver\": \"2.0.0\" }, \"Operations\": [] }")));
            string other = "{ \"Operation\": \"MAD\", \"Index\": 1, \"Data\": 1 }";
            // The same MAD entry fails beside one MDA entry but passes beside two, and then only
            // the two MDA entries become commands.
            Assert.Equal(DOWNLOAD_RESULT.WRONGFILE, json.LoadFile(TestFiles.Json("Ezi-POS", TestFiles.Mda(1, 1) + ", " + other)));
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, json.LoadFile(TestFiles.Json("Ezi-POS", TestFiles.Mda(1, 1) + ", " + TestFiles.Mda(2, 2) + ", " + other)));
            Assert.Equal(2, json.CmdList.Count);

            // Verify rejects a file with no Info, and Info with no Operations fails to load.
            Assert.False(MotorDBFile_json.Verify(TestFiles.Write("{ \"Operations\": [" + TestFiles.Mda(1, 1) + "] }")));
            Assert.Equal(DOWNLOAD_RESULT.WRONGFILE, json.LoadFile(TestFiles.Write("{ \"Info\": { \"JSON_Ver\": \"1.0.0\" } }")));
            // Without Product_Type the file still loads, as UNKNOWN.
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, json.LoadFile(TestFiles.Write("{ \"Info\": { \"JSON_Ver\": \"1.0.0\" }, \"Operations\": [" + TestFiles.Mda(1, 1) + "] }")));
            Assert.Equal(MOTORDBFILETYPE.UNKNOWN, json.FileType);
        }

        [Fact]
        public void ExportedMadMdaFileLoadsBackToTheSamePairs()
        {
            var file = new MotorDBFile_SERVO2();
            string exported = System.IO.Path.GetTempFileName();
            // With nothing loaded, export returns false.
            Assert.False(file.ExportToFile(exported));

            // No [END] line is needed. 65535 and int.MaxValue test that the extreme address and
            // value survive the round trip.
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, file.LoadFile(TestFiles.Write("MAD12", "MDA-5", "MDA7", "MAD65535", "MDA2147483647")));
            Assert.True(file.ExportToFile(exported));
            var again = new MotorDBFile_SERVO2();
            Assert.Equal(DOWNLOAD_RESULT.SUCCESS, again.LoadFile(exported));
            Assert.Equal(Pairs(file), Pairs(again));
        }
    }
}
