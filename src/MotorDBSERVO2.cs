/*
 * Caches a SERVO2 drive's parameters by address and moves them between the drive, a parameter file
 * and callers. LoadFromDevice rebuilds the cache from three drive reads. The properties read and
 * change only that cache. SaveToDevice pushes every cached value back and then issues function
 * commands. DownloadFromFile chooses a file reader, writes each WRITE entry to both cache and
 * drive, then runs a fixed function sequence, and IsLoaded gates SaveToDevice until a load or a
 * parsed file has set it.
 */
using System.Collections.Generic;
using System.Linq;
using NetworkModule;

namespace MotorDB
{
    public class MotorDBSERVO2 : IMotorDB
    {
        /// <summary>
        /// Function codes passed as the first argument of CmdDrive2Function; this class sends
        /// CMD_ENCRES, CMD_SDP, CMD_VMP and CMD_SMP.
        /// </summary>
        private const byte CMD_WRITE = 0x01;
        private const byte CMD_READ = 0x02;
        private const byte CMD_VDP = 0x03;
        private const byte CMD_VMP = 0x04;
        private const byte CMD_SDP = 0x05;
        private const byte CMD_SMP = 0x06;
        private const byte CMD_LOAD = 0x07;
        private const byte CMD_ENCRES = 0x08;
        private const byte CMD_VER = 0x09;
        private const byte CMD_MDB = 0x0D;


        public bool IsLoaded { get; private set; }
        /// <summary>
        /// Parameter cache keyed by drive address; it holds only addresses read by LoadFromDevice
        /// or written by DownloadFromFile, and SaveToDevice sends exactly these.
        /// </summary>
        Dictionary<ushort, int> m_dictParam = new Dictionary<ushort, int>();

        const ushort ADDR_ENCRES = 0x37;
        /// <summary>
        /// LoadFromDevice does not read ADDR_FB_STEPSIZE, so Param_FB_StepSize returns 0 and
        /// ignores sets unless a file wrote that address.
        /// </summary>
        const ushort ADDR_FB_STEPSIZE = 0x38;

        const ushort ADDR_MECHTYPE = 1000;
        const ushort ADDR_PITCHSIZE = 1001;

        #region PROPERTIES
        public int Param_EncoderResolution
        {
            get { return GetParameter(ADDR_ENCRES); }
            set { SetParameter(ADDR_ENCRES, value); }
        }
        public int Param_FB_StepSize
        {
            get { return GetParameter(ADDR_FB_STEPSIZE); }
            set { SetParameter(ADDR_FB_STEPSIZE, value); }
        }
        public int Param_MechType
        {
            get { return GetParameter(ADDR_MECHTYPE); }
            set { SetParameter(ADDR_MECHTYPE, value); }
        }
        public int Param_PitchSize
        {
            get { return GetParameter(ADDR_PITCHSIZE); }
            set { SetParameter(ADDR_PITCHSIZE, value); }
        }
        #endregion

        public MotorDBSERVO2()
        {
        }

        #region FUNCTION
        /// <summary>
        /// Load MotorDB from Device
        /// </summary>
        /// <returns></returns>
        public DOWNLOAD_RESULT LoadFromDevice(ICommand cmd)
        {
            // Reset first, so a failed read below returns with IsLoaded false and only the values
            // read so far in the cache.
            IsLoaded = false;
            m_dictParam.Clear();

            int lvalue = 0;

            if (!cmd.CmdDrive2GetParam(ADDR_MECHTYPE, ref lvalue))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }
            m_dictParam[ADDR_MECHTYPE] = lvalue;
            if (!cmd.CmdDrive2GetParam(ADDR_PITCHSIZE, ref lvalue))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }
            m_dictParam[ADDR_PITCHSIZE] = lvalue;
            if (!cmd.CmdDrive2GetParam(ADDR_ENCRES, ref lvalue))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }
            m_dictParam[ADDR_ENCRES] = lvalue;
            IsLoaded = true;
            return DOWNLOAD_RESULT.SUCCESS;
        }

        /// <summary>
        /// Save MotorDB To Device
        /// </summary>
        /// <returns></returns>
        public DOWNLOAD_RESULT SaveToDevice(ICommand cmd)
        {
            if (!IsLoaded ) return DOWNLOAD_RESULT.NOTLOADED;
            foreach(KeyValuePair<ushort, int> pair in m_dictParam)
            {
                if (!cmd.CmdDrive2SetParam(pair.Key, pair.Value))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }
            }
            ushort ret;
            int server_rstatus;
            // Encoder resolution is also sent as the CMD_ENCRES argument after the plain write,
            // only if cached; a failure here returns CMDFAILED even though every write succeeded.
            if (m_dictParam.ContainsKey(ADDR_ENCRES) && !cmd.CmdDrive2Function(CMD_ENCRES, 0, m_dictParam[ADDR_ENCRES], out ret, out server_rstatus))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }
            // A save command the drive rejects gives CMDFAILED and skips the one after it.
            if (!cmd.CmdDrive2Function(CMD_SDP, 0, 0, out ret, out server_rstatus))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }
            if (!cmd.CmdDrive2Function(CMD_SMP, 0, 0, out ret, out server_rstatus))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }
            return DOWNLOAD_RESULT.SUCCESS;
        }

        /// <summary>
        /// Download MotorDB From File
        /// </summary>
        /// <returns></returns>
        public DOWNLOAD_RESULT DownloadFromFile(ICommand cmd, string file)
        {
            IMotorDBFile dbfile = null;
            // The SERVO2 format is tried first, then JSON; a file matching neither gives WRONGFILE
            // without touching the drive.
            if (MotorDBFile_SERVO2.Verify(file))
            {
                dbfile  = new MotorDBFile_SERVO2();
            }
            else if(MotorDBFile_json.Verify(file))
            {
                dbfile = new MotorDBFile_json();
            }
            if (dbfile == null)
            {
                return DOWNLOAD_RESULT.WRONGFILE;
            }
            DOWNLOAD_RESULT ret = dbfile.LoadFile(file);
            if (ret != DOWNLOAD_RESULT.SUCCESS)
            {
                return ret;
            }
            // Set before any write, so the cache counts as loaded even if some writes fail, and
            // SaveToDevice can send them again.
            IsLoaded = true;
            foreach (MOTORDB_DATA cmddata in dbfile.CmdList)
            {
                if (cmddata.Command == MOTORDB_CMD.WRITE)
                {
                    m_dictParam[cmddata.Address] = cmddata.Value;
                    // A failed write is recorded but the loop goes on, so later entries are still
                    // cached and sent; entries other than WRITE are skipped.
                    if (!cmd.CmdDrive2SetParam(cmddata.Address, cmddata.Value))
                    {
                        ret = DOWNLOAD_RESULT.CMDFAILED;
                    }
                }
            }
            // The CMD_SDP, CMD_VMP, CMD_SMP sequence runs only when every write succeeded and
            // stops at the first failing call.
            if (ret == DOWNLOAD_RESULT.SUCCESS)
            {
                ushort return_cmd;
                int server_rstatus;
                if (!cmd.CmdDrive2Function(CMD_SDP, 0, 0, out return_cmd, out server_rstatus))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }
                if (!cmd.CmdDrive2Function(CMD_VMP, 0, 0, out return_cmd, out server_rstatus))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }
                if (!cmd.CmdDrive2Function(CMD_SMP, 0, 0, out return_cmd, out server_rstatus))
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }
            }
            return ret;
        }
        private int GetParameter(ushort index)
        {
            int lvalue = 0;
            // TryGetValue leaves lvalue at 0 when the address is missing, so an absent parameter
            // reads as 0.
            m_dictParam.TryGetValue(index, out lvalue);
            return lvalue;
        }
        private void SetParameter(ushort index, int lValue)
        {
            // Only addresses already cached are changed; a property set before any load is
            // silently dropped.
            if (m_dictParam.ContainsKey(index))
            {
                m_dictParam[index] = lValue;
            }
        }
        public bool TryGetParameter(out int result, ushort index, ICommand cmd = null, bool update = false)
        {
            // Always reports failure with result 0, whatever the index, command or update flag.
            result = 0;
            return false;
        }

        #endregion
    }

}
