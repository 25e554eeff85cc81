/*
 * Starts the library as the host program does: a simulated drive of the family named by the first
 * argument (servo, servo2, pos or step), a download of the parameter file named by the second
 * argument if one is given, then that family's dialog. The simulated step drive reports firmware
 * version 1.0.0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FASTECH;
using Fastech.Shared.Models;
using NetworkModule;

namespace MotorDB.Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string family = args.Length > 0 ? args[0] : string.Empty;
            var drive = new SimulatedDrive { Version = new STEP_VERSION { Version0 = 1, Version1 = 0, Version2 = 0 } };
            var motion = new Motion(drive)
            {
                TargetIDString = "Simulated " + family + " drive",
                IsSERVODrive = family == "servo",
                IsNetBaseDrive = family == "servo2",
                IsPOSDrive = family == "pos",
                IsSTEPDrive = family == "step",
            };
            if (!(motion.IsSERVODrive || motion.IsNetBaseDrive || motion.IsPOSDrive || motion.IsSTEPDrive))
            {
                Console.Error.WriteLine("usage: Example servo|servo2|pos|step [parameter file]");
                return 2;
            }

            if (args.Length > 1)
            {
                MotorDBDownloader.DownloadMotorDB(new List<Motion> { motion }, args[1]);
            }

            if (motion.IsSERVODrive)
            {
                new FormSERVOMotorDB { Command = drive }.ShowDialog();
            }
            else if (motion.IsNetBaseDrive)
            {
                new FormSERVO2MotorDB { Command = drive }.ShowDialog();
            }
            else if (motion.IsPOSDrive)
            {
                motion.MotorParameterCategories = new List<MotorParameterCategory> { Category("StringText_MotorParameter", 0, 1), Category("Origin", 2, 3) };
                new FormMotorParameter { Device = motion }.ShowDialog();
            }
            return 0;
        }

        /// <summary>
        /// A category of two drive parameters: a speed in pps, and a direction with option texts.
        /// </summary>
        static MotorParameterCategory Category(string name, ushort speedAddress, ushort directionAddress)
        {
            var direction = new MotorParameterItem { Address = directionAddress, Name = new TextAttribute("Direction") };
            direction.Options[0] = new TextAttribute("CW");
            direction.Options[1] = new TextAttribute("CCW");
            var category = new MotorParameterCategory { Name = new TextAttribute(name) };
            category.Items.Add(new MotorParameterItem { Address = speedAddress, Name = new TextAttribute("Speed"), Unit = new TextAttribute("pps") });
            category.Items.Add(direction);
            return category;
        }
    }
}
