/*
 * Keeps the parameter set for a positioning drive as a map from address to value and writes it to
 * the drive one parameter at a time. DownloadFromFile picks a file reader, records and sends each
 * WRITE entry, and on success runs the SDP, VMP and SMP function commands in that order.
 * SaveToDevice resends the recorded map and runs SDP and SMP, and fails if the drive rejects
 * either. TryGetParameter answers from the map or reads the drive and caches the answer.
 */
using System;
using System.Collections.Generic;

using NetworkModule;
using NLog;

namespace MotorDB
{
    public class MotorDBPOS : IMotorDB
    {
        /// <summary>
        /// Function codes passed as the first argument of CmdDrive2Function; only SDP, VMP and SMP
        /// are sent here.
        /// </summary>
        const byte CMD_WRITE = 1;   //< Write(comm.)
        const byte CMD_READ = 2;    //< Read(comm.)
        const byte CMD_VDP = 3;     //< Verify ReadOnly(comm.)
        const byte CMD_VMP = 4;     //< Verify File(comm.)
        const byte CMD_SDP = 5;     //< Save ReadOnly(comm.)
        const byte CMD_SMP = 6;     //< Save File(comm.)
        const byte CMD_VER = 9;     //< Version ReadOnly(comm.)

        /// <summary>
        /// Address-to-value cache. It is never cleared, so values from earlier downloads and reads
        /// stay in it.
        /// </summary>
        private Dictionary<UInt16, int> m_dictParam;

        public MotorDBPOS()
        {
            m_dictParam = new Dictionary<ushort, int>();
        }

        public bool IsLoaded { get; private set; }

        // POS-100 의 소프트웨어 버전이 리드전용 파라미터를 지원하지 않아 
        // 이 명령은 항상 에러를 받는다.
        public DOWNLOAD_RESULT LoadFromDevice(ICommand cmd)
        {
            return DOWNLOAD_RESULT.CMDFAILED;
        }

        public DOWNLOAD_RESULT SaveToDevice(ICommand cmd)
        {
            // IsLoaded is set only by DownloadFromFile, so entries cached by TryGetParameter alone
            // cannot be saved.
            if (false == IsLoaded)
            {
                return DOWNLOAD_RESULT.NOTLOADED;
            }/* Enf of if false == IsLoaded */

            // Stops at the first parameter the drive rejects, leaving the rest unsent and the save
            // commands unissued.
            foreach (KeyValuePair<UInt16, int> data in m_dictParam)
            {
                if (false == cmd.CmdDrive2SetParam(data.Key, data.Value))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }/* End of if CmdDrive2SetParam failed */
            }/* End of foreach param in m_dictParam */

            UInt16 error;
            int data2;
            /* Save to File */
            // A save command the drive rejects gives CMDFAILED and skips the one after it.
            if (false == cmd.CmdDrive2Function(CMD_SDP, 0, 0, out error, out data2))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }/* End of if CmdDrive2Function(SDP) Failed */
            if (false == cmd.CmdDrive2Function(CMD_SMP, 0, 0, out error, out data2))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }/* End of if CmdDrive2Function(SMP) Failed */

            return DOWNLOAD_RESULT.SUCCESS;
        }

        public DOWNLOAD_RESULT DownloadFromFile(ICommand cmd, string file)
        {
            IMotorDBFile mfile = null;
            if (MotorDBFile_SERVO2.Verify(file))
            {
                mfile = new MotorDBFile_SERVO2();
            }
            else if (MotorDBFile_json.Verify(file))
            {
                mfile = new MotorDBFile_json();
            }
            if (null == mfile)
            {
                return DOWNLOAD_RESULT.WRONGFILE;
            }/* Enf of if No Mfile verified */

            DOWNLOAD_RESULT ret = mfile.LoadFile(file);
            if (DOWNLOAD_RESULT.SUCCESS != ret)
            {
                return ret;
            }/* End of if LoadFile Fail */
            IsLoaded = true;

            foreach (MOTORDB_DATA data in mfile.CmdList)
            {
                if (MOTORDB_CMD.WRITE == data.Command)
                {
                    // An address already in the map, from a repeated entry in the file or from an
                    // earlier download or read, takes the new value.
                    m_dictParam[data.Address] = data.Value;
                    // A failed write marks the result, but the loop goes on, so every remaining
                    // entry is still recorded and sent.
                    if (false == cmd.CmdDrive2SetParam(data.Address, data.Value))
                    {
                        ret = DOWNLOAD_RESULT.CMDFAILED;
                    }
                }/* End of if Write Command */
            }/* End of foreach Datum in DB */

            UInt16 error;
            int data2;
            // The save commands run only when every write succeeded. If any of them fails, the
            // method returns CMDFAILED and skips the ones after it.
            if (DOWNLOAD_RESULT.SUCCESS == ret)
            {
                if (false == cmd.CmdDrive2Function(CMD_SDP, 0, 0, out error, out data2))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }/* End of if CmdDrive2Function(SDP) Failed */
                if (false == cmd.CmdDrive2Function(CMD_VMP, 0, 0, out error, out data2))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }/* End of if CmdDrive2Function(VMP) Failed */
                if (false == cmd.CmdDrive2Function(CMD_SMP, 0, 0, out error, out data2))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }/* End of if CmdDrive2Function(SMP) Failed */
            }/* End of if No Error */
            return ret;
        }

        /// <summary>
        /// Returns 0 for an address not in the map.
        /// </summary>
        private int GetParameter(UInt16 index)
        {
            int value = 0;
            m_dictParam.TryGetValue(index, out value);

            return value;
        }

        /// <summary>
        /// Returns the cached value unless update is true or the address is missing; in those cases
        /// it reads the drive and caches the value on success. With no cmd, no read is possible, so
        /// the method returns false with result 0.
        /// </summary>
        public bool TryGetParameter(out int result, ushort index, ICommand cmd = null, bool update = false)
        {
            bool ret = false;
            result = 0;
            if (update || false == m_dictParam.ContainsKey(index))
            {
                ret = (null == cmd ? false : cmd.CmdDrive2GetParam(index, ref result));
                if (ret)
                {
                    m_dictParam[index] = result;
                }
            }
            else
            {
                ret = m_dictParam.TryGetValue(index, out result);
            }
            return ret;
        }

        /// <summary>
        /// Changes only addresses already in the map; an unknown address is ignored rather than
        /// added.
        /// </summary>
        private void SetParameter(UInt16 index, int lValue)
        {
            if (true == m_dictParam.ContainsKey(index))
            {
                m_dictParam[index] = lValue;
            }
        }
    }
}
