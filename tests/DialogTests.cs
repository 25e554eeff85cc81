/*
 * Opens the three dialogs on a UI thread through Ui.Run and checks what they show and write
 * against a SimulatedDrive. Ui.ShowDialog runs an action while the dialog is open and returns its
 * DialogResult. The list Ui.Run returns is compared with message texts. Each dialog reads the
 * drive when it opens and writes back on OK. A failed read ends it with Cancel; a bad value or
 * failed write leaves it open with a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fastech.Shared.Controls;
using Fastech.Shared.Models;
using NetworkModule;
using Xunit;

namespace MotorDB.Tests
{
    public class DialogTests
    {
        [Fact]
        public void ServoEditorShowsTheImageAndWritesEditsBack()
        {
            var drive = new SimulatedDrive();
            drive.Image.Buffer[32] = 120;     // drive word 16, back EMF
            DialogResult result = DialogResult.None;
            var boxes = Ui.Run(() =>
            {
                var form = new FormSERVOMotorDB { Command = drive };
                result = Ui.ShowDialog(form, () =>
                {
                    Assert.Equal("120", Ui.Find<TextBox>(form, "textBoxADVParam4").Text);
                    // OK starts disabled and is enabled only once a value has been edited.
                    Assert.False(Ui.Find<Button>(form, "buttonOK").Enabled);
                    Ui.Type(form, "textBoxParam3", "4000");
                    Assert.True(Ui.Find<Button>(form, "buttonOK").Enabled);
                    Ui.Find<Button>(form, "buttonOK").PerformClick();
                });
            });
            Assert.Empty(boxes);
            Assert.Equal(DialogResult.OK, result);
            // The motor block starts after the 30 drive words (SERVO_PARAM_SIZE), so motor word 15
            // is image word 45, at byte offset 90.
            Assert.Equal(4000, BitConverter.ToInt16(drive.Image.Buffer, (30 + 15) * 2));    // motor word 15, encoder resolution

            // A second dialog on the same drive reads 4000, so the write reached the image the
            // dialog loads from.
            Ui.Run(() =>
            {
                var form = new FormSERVOMotorDB { Command = drive };
                Ui.ShowDialog(form, () =>
                {
                    Assert.Equal("4000", Ui.Find<TextBox>(form, "textBoxParam3").Text);
                    form.Close();
                });
            });
        }

        [Fact]
        public void ServoEditorCancelsWhenTheDriveCannotBeRead()
        {
            var drive = new SimulatedDrive { Connected = false };
            DialogResult result = DialogResult.None;
            var boxes = Ui.Run(() => result = Ui.ShowDialog(new FormSERVOMotorDB { Command = drive }, () => { }));
            // The empty action never closes the dialog: the failed read itself shows the message
            // and ends the dialog with Cancel.
            Assert.Equal(new[] { "load parameter from server failed." }, boxes);
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void ServoEditorStaysOpenWhenAValueIsNotANumberOrTheSaveFails()
        {
            var drive = new SimulatedDrive();
            bool openAfterOK = false;
            var boxes = Ui.Run(() =>
            {
                var form = new FormSERVOMotorDB { Command = drive };
                Ui.ShowDialog(form, () =>
                {
                    Ui.Type(form, "textBoxParam3", "12a");
                    Ui.Find<Button>(form, "buttonOK").PerformClick();
                    // A value that is not a number is rejected before any call reaches the drive.
                    Assert.Empty(drive.Calls);
                    drive.Connected = false;
                    Ui.Type(form, "textBoxParam3", "4000");
                    Ui.Find<Button>(form, "buttonOK").PerformClick();
                    // After the failed write, the form is still visible with no DialogResult, so
                    // it stays open for another try.
                    openAfterOK = form.Visible && form.DialogResult == DialogResult.None;
                    form.Close();
                });
            });
            Assert.Equal(new[] { "invalid parameter value.", "save parameter to server failed." }, boxes);
            Assert.True(openAfterOK);
        }

        [Fact]
        public void ThreeValueEditorShowsTheDriveValuesAndWritesThemBack()
        {
            var drive = new SimulatedDrive();
            // Address 1000 selects the mechanism radio button (2 checks radioButtonMechType2),
            // 1001 fills the pitch size and 0x37 the encoder resolution.
            drive.Drive2Params[1000] = 2;
            drive.Drive2Params[1001] = 5;
            drive.Drive2Params[0x37] = 10000;
            DialogResult result = DialogResult.None;
            var boxes = Ui.Run(() =>
            {
                var form = new FormSERVO2MotorDB { Command = drive };
                result = Ui.ShowDialog(form, () =>
                {
                    Assert.True(Ui.Find<RadioButton>(form, "radioButtonMechType2").Checked);
                    Assert.Equal("5", Ui.Find<TextBox>(form, "textBoxPitchSize").Text);
                    Assert.Equal("10000", Ui.Find<TextBox>(form, "textBoxEncRes").Text);
                    Assert.False(Ui.Find<Button>(form, "buttonOK").Enabled);
                    // Choosing type 1 is expected to write 1 to address 1000.
                    Ui.Find<RadioButton>(form, "radioButtonMechType1").Checked = true;
                    Ui.Type(form, "textBoxPitchSize", "8");
                    Ui.Find<Button>(form, "buttonOK").PerformClick();
                });
            });
            Assert.Empty(boxes);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(1, drive.Drive2Params[1000]);
            Assert.Equal(8, drive.Drive2Params[1001]);
            Assert.Equal(10000, drive.Drive2Params[0x37]);
            Assert.Contains("Drive2Function 8 0 10000", drive.Calls);
        }

        [Fact]
        public void ThreeValueEditorShowsTheFailureBoxes()
        {
            var drive = new SimulatedDrive { Connected = false };
            DialogResult result = DialogResult.None;
            var boxes = Ui.Run(() => result = Ui.ShowDialog(new FormSERVO2MotorDB { Command = drive }, () => { }));
            Assert.Equal(DialogResult.Cancel, result);

            drive.Connected = true;
            // The second run's messages are appended, so the final check sees all three failures
            // in the order they occurred.
            boxes.AddRange(Ui.Run(() =>
            {
                var form = new FormSERVO2MotorDB { Command = drive };
                Ui.ShowDialog(form, () =>
                {
                    Ui.Type(form, "textBoxPitchSize", "12a");
                    Ui.Find<Button>(form, "buttonOK").PerformClick();
                    Assert.Empty(drive.Calls);
                    drive.Connected = false;
                    Ui.Type(form, "textBoxPitchSize", "8");
                    Ui.Find<Button>(form, "buttonOK").PerformClick();
                    form.Close();
                });
            }));
            Assert.Equal(new[] { "load parameter from server failed.", "invalid parameter value.", "save parameter to server failed." }, boxes);
        }

        /// <summary>
        /// Builds a POS motion with two categories of one item each. The direction item has an
        /// option text only for value 1, so a raw 1 shows as "CCW".
        /// </summary>
        static Motion PosDrive(SimulatedDrive drive)
        {
            var speed = new MotorParameterItem { Address = 0, Name = new TextAttribute("Speed"), Unit = new TextAttribute("pps") };
            var direction = new MotorParameterItem { Address = 1, Name = new TextAttribute("Direction") };
            direction.Options[1] = new TextAttribute("CCW");
            var motion = new Motion(drive) { IsPOSDrive = true, TargetIDString = "POS #1" };
            motion.MotorParameterCategories = new List<MotorParameterCategory>
            {
                new MotorParameterCategory { Name = new TextAttribute("StringText_MotorParameter") },
                new MotorParameterCategory { Name = new TextAttribute("Origin") },
            };
            motion.MotorParameterCategories[0].Items.Add(speed);
            motion.MotorParameterCategories[1].Items.Add(direction);
            return motion;
        }

        static List<LabelTextControl> Rows(Control parent)
        {
            // Each control's direct rows come first, then those of each child's subtree in control
            // order, so rows[0] is the speed row in these forms.
            var rows = parent.Controls.OfType<LabelTextControl>().ToList();
            foreach (Control child in parent.Controls)
                rows.AddRange(Rows(child));
            return rows;
        }

        [Fact]
        public void ViewerShowsThePosDriveValuesAndReadsAgainOnRefresh()
        {
            var drive = new SimulatedDrive();
            drive.Drive2Params[0] = 3000;
            drive.Drive2Params[1] = 1;
            Ui.Run(() =>
            {
                var form = new FormMotorParameter { Device = PosDrive(drive) };
                Ui.ShowDialog(form, () =>
                {
                    // The category group boxes sit inside the first child of middlePanel. The
                    // first name is a resource key and is shown as "Motor Parameter".
                    var groups = Ui.Find<Panel>(form, "middlePanel").Controls[0].Controls.OfType<GroupBox>();
                    Assert.Equal(new[] { "Motor Parameter", "Origin" }, groups.Select(g => g.Text));
                    var rows = Rows(form);
                    Assert.Equal(new[] { "Speed", "Direction" }, rows.Select(r => r.Title));
                    // A value without an option shows as the raw number plus its unit. A value
                    // with an option shows only the option text.
                    Assert.Equal(new[] { "3000 pps", "CCW" }, rows.Select(r => r.Content));
                    // The tool tip keeps the raw number without the unit.
                    Assert.Equal("3000", rows[0].ToolTipText);
                    Assert.True(rows[0].ContentReadOnly);

                    drive.Drive2Params[0] = 4000;
                    Ui.Find<Button>(form, "refreshButton").PerformClick();
                    // The row taken before the refresh shows the new value, so refresh rereads the
                    // drive and updates the existing rows rather than building new ones.
                    Assert.Equal("4000 pps", rows[0].Content);
                    form.Close();
                });
            });
        }

        [Fact]
        public void ViewerShowsNoValuesWithoutAPosDrive()
        {
            var motion = PosDrive(new SimulatedDrive());
            // With the family no longer POS, no value is read: each row shows "----", plus the
            // unit where there is one, and the tool tip explains why.
            motion.IsPOSDrive = false;
            motion.IsSERVODrive = true;
            Ui.Run(() =>
            {
                var form = new FormMotorParameter { Device = motion };
                // The rows exist before the form is shown, so they are built once Device is set.
                var rows = Rows(form);
                Assert.Equal(new[] { "---- pps", "----" }, rows.Select(r => r.Content));
                Assert.Equal("motor not support.", rows[0].ToolTipText);

                form = new FormMotorParameter();
                // With no Device there are no rows, only a single label in middlePanel.
                Assert.Empty(Rows(form));
                Assert.Equal("motor parameter not found.", Ui.Find<Panel>(form, "middlePanel").Controls.OfType<Label>().Single().Text);
            });
        }

        [Fact]
        public void ViewerClosesWhenTheDriveHasDisconnected()
        {
            var drive = new SimulatedDrive();
            bool openWhileConnected = false;
            Ui.Run(() =>
            {
                var form = new FormMotorParameter { Device = PosDrive(drive) };
                Ui.ShowDialog(form, () =>
                {
                    // While the drive is connected, UpdateDeviceList leaves the dialog open.
                    form.UpdateDeviceList();
                    openWhileConnected = form.Visible;
                    drive.Connected = false;
                    // The action never calls Close, so ShowDialog returns only if this call, made
                    // after the disconnect, ends the dialog.
                    form.UpdateDeviceList();
                });
            });
            Assert.True(openWhileConnected);
        }
    }
}
