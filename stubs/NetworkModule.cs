/*
 * Stand-in for the host program's network module: the command channel to a drive, the device
 * that a dialog is given, and the Motion device that the downloader picks a writer for.
 */
using System;
using System.Collections.Generic;
using FASTECH;
using Fastech.Shared.Models;

namespace NetworkModule
{
    public interface ICommand
    {
        bool CmdGetHiddenParam(ref SERVO_MOTOR_DB motordb);
        bool CmdSetHiddenParam(SERVO_MOTOR_DB motordb);
        bool CmdDrive2GetParam(ushort address, ref int value);
        bool CmdDrive2SetParam(ushort address, int value);
        bool CmdDrive2Function(byte code, int param1, int param2, out ushort error, out int data);
        bool CmdDriverFunction(byte code);
        bool CmdDriverGetParam(ushort index, ref int value);
        bool CmdDriverSetParam(ushort index, int value);
        bool CmdDriverGetVersion(out STEP_VERSION version);
    }

    public enum DEVICETYPE
    {
        MOTION
    }

    public interface IDevice
    {
        bool IsConnected { get; }
        bool IsVirtual { get; }
        string TargetIDString { get; }
        ICommand Command { get; }
    }

    /// <summary>
    /// A motion drive on the network, reached through a simulated drive; its family is set by the
    /// caller, as the host sets it from what the drive reports.
    /// </summary>
    public class Motion : IDevice
    {
        private readonly SimulatedDrive m_drive;

        public Motion(SimulatedDrive drive)
        {
            m_drive = drive;
        }

        public DEVICETYPE DeviceType { get { return DEVICETYPE.MOTION; } }
        public bool IsConnected { get { return m_drive.Connected; } }
        public bool IsVirtual { get; set; }
        public string TargetIDString { get; set; }
        public ICommand Command { get { return m_drive; } }

        public bool IsPOSDrive { get; set; }
        public bool IsNetBaseDrive { get; set; }
        public bool IsSERVODrive { get; set; }
        public bool IsSTEPDrive { get; set; }

        public List<MotorParameterCategory> MotorParameterCategories { get; set; }
    }

    public class DeviceEventArgs : EventArgs
    {
    }
}
