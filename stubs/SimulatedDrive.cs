/*
 * Stand-in for a motor drive on the other end of the command channel. It keeps what is written
 * and answers it back: a parameter table for the Drive2 calls, one for the Driver calls, the servo
 * parameter image and a firmware version. Calls lists every write and function it took, in order.
 * While Connected is false every call fails, as with a drive that has gone off the network, and a
 * Drive2 function whose code is in RejectedFunctions fails, as with a drive that refuses it.
 */
using System;
using System.Collections.Generic;
using FASTECH;

namespace NetworkModule
{
    public class SimulatedDrive : ICommand
    {
        public bool Connected { get; set; } = true;
        public Dictionary<ushort, int> Drive2Params { get; } = new Dictionary<ushort, int>();
        public Dictionary<ushort, int> DriverParams { get; } = new Dictionary<ushort, int>();
        public SERVO_MOTOR_DB Image { get; } = new SERVO_MOTOR_DB();
        public STEP_VERSION Version { get; set; }
        public List<string> Calls { get; } = new List<string>();
        public HashSet<byte> RejectedFunctions { get; } = new HashSet<byte>();

        public bool CmdGetHiddenParam(ref SERVO_MOTOR_DB motordb)
        {
            if (!Connected) return false;
            if (motordb == null) motordb = new SERVO_MOTOR_DB();
            Array.Copy(Image.Buffer, motordb.Buffer, Image.Buffer.Length);
            return true;
        }

        public bool CmdSetHiddenParam(SERVO_MOTOR_DB motordb)
        {
            if (!Connected) return false;
            Array.Copy(motordb.Buffer, Image.Buffer, Image.Buffer.Length);
            Calls.Add("SetHiddenParam");
            return true;
        }

        public bool CmdDrive2GetParam(ushort address, ref int value)
        {
            return Read(Drive2Params, address, ref value);
        }

        public bool CmdDrive2SetParam(ushort address, int value)
        {
            return Write(Drive2Params, "Drive2SetParam", address, value);
        }

        public bool CmdDrive2Function(byte code, int param1, int param2, out ushort error, out int data)
        {
            error = 0;
            data = 0;
            if (!Connected || RejectedFunctions.Contains(code)) return false;
            Calls.Add(string.Format("Drive2Function {0} {1} {2}", code, param1, param2));
            return true;
        }

        public bool CmdDriverFunction(byte code)
        {
            if (!Connected) return false;
            Calls.Add("DriverFunction " + code);
            return true;
        }

        public bool CmdDriverGetParam(ushort index, ref int value)
        {
            return Read(DriverParams, index, ref value);
        }

        public bool CmdDriverSetParam(ushort index, int value)
        {
            return Write(DriverParams, "DriverSetParam", index, value);
        }

        public bool CmdDriverGetVersion(out STEP_VERSION version)
        {
            version = Version;
            return Connected;
        }

        private bool Read(Dictionary<ushort, int> table, ushort address, ref int value)
        {
            if (!Connected) return false;
            table.TryGetValue(address, out value);
            return true;
        }

        private bool Write(Dictionary<ushort, int> table, string call, ushort address, int value)
        {
            if (!Connected) return false;
            table[address] = value;
            Calls.Add(string.Format("{0} {1} {2}", call, address, value));
            return true;
        }
    }
}
