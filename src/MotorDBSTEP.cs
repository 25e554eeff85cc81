/*
 * Keeps a step drive's parameters in a cache keyed by parameter index and moves them between drive
 * and file. The constructor registers which indexes belong to the drive and motor tables;
 * LoadFromDevice reads exactly those indexes after sending function 4. SaveToDevice sends function
 * 4, writes every cached value and then sends function 5. DownloadFromFile picks a reader by
 * verifying the file, refuses files whose three-part version differs from the drive's, then
 * replays the file's commands in order, mapping command kinds to driver function codes. IsLoaded
 * is set only by a complete LoadFromDevice, and SaveToDevice depends on it.
 */
using FASTECH;
using MotorDB.Properties;
using NetworkModule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MotorDB
{
    public class MotorDBSTEP : IMotorDB
    {
        /// <summary>
        /// Description P0 : Motor revolution per the resolution
        /// Unit : steps/rev
        /// </summary>
        private const ushort
           DB_Resolution_Tab = 0;

        /// <summary>
        /// Each constant is a parameter index passed to CmdDriverGetParam and CmdDriverSetParam;
        /// LoadFromDevice reads only indexes registered in the constructor's two name tables.
        /// </summary>
        private const ushort
            /// <summary>
            /// Description : Current for stop
            /// Unit : %
            /// </summary>
            DB_StopCurrent_Percent = 1;
        private const ushort
            ///// <summary>
            ///// Description : Factor which indicates increasing direction of machine
            ///// Unit : .
            ///// </summary>
            DB_MotionDir_Flag = 2;
        private const ushort
            ///// <summary>
            ///// Description : Factor which indicates mode of operation
            ///// Unit : .
            ///// </summary>
            DB_PulseMode_Flag = 3;
        private const ushort
            /// <summary>
            /// Description : Factor which indicates 'about coil discompressor setting
            /// Unit : .
            /// </summary>
            DB_DSO_On_Flag = 4;
        private const ushort
            ///// <summary>
            ///// Description : Factor which indicates Rotation Command Polarity
            ///// Unit : .
            ///// </summary>
            DB_RotPolarity_Flag = 5;
        private const ushort
            /// <summary>
            /// Description : Factor which indicates Alarm Signal Polarity
            /// Unit : .
            /// </summary>
            DB_AlarmPolarity_Flag = 6;
        private const ushort
            /// <summary>
            /// Description : Factor which indicates Alarm Reset Command Polarity
            /// Unit : .
            /// </summary>
            DB_AlarmResetPolarity_Flag = 7;
        private const ushort
            /// <summary>
            /// Description :  Motor alarm when driver current output exceeds this valu
            /// Unit : V
            /// </summary>
            DB_MOSFET_Alarm_Max_U_V = 9;
        private const ushort
            /// <summary>
            /// Description : Rau On
            /// Unit : .
            /// </summary>
            DB_MOSFET_ResistorOn_U_V = 10;
        /// <summary>
        /// DB_VarRW_SerialComm_bps, DB_VarRO_MOSFET_Actual_U_V_x_x and the two DB_VarRO_DSO_Error
        /// indexes are not registered in the constructor, so LoadFromDevice never reads them,
        /// though a file WRITE can still set them.
        /// </summary>
        private const ushort
            DB_UndervoltageAlarm_U_V = 11,
        /// <summary>
        /// Description : Serial communication speed
        /// Unit : .
        /// </summary>
        DB_VarRW_SerialComm_bps = 19,
        ///// <summary>
        ///// Description : Motor set command data using for selecting the Hybrid Step Motor Super-Pipnet
        ///// Unit : .
        ///// </summary>
        DB_Motor_No = 20,
        /// <summary>
        /// Description : Start Current
        /// Unit : mA
        /// </summary>
        DB_Motor_I_mA = 23,
        /// <summary>
        /// Description : Motor coil resistance per phase
        /// Unit : Ohm
        /// </summary>
        DB_Motor_R_Ohm_x_xxx = 24,
        /// <summary>
        /// Description : Motor coil inductance per phase 
        /// Unit : mH
        /// </summary>
        DB_Motor_L_mH_x_xxx = 25,
        /// <summary>
        /// Description : Counter-Electromotive Constant
        /// Unit : V/kHz
        /// </summary>
        DB_Motor_Ce_VdkHz_x_xx = 26,
        ///// <summary>
        ///// Description : Factor which indicates whether the detecting procedure has been performed well. Change to 0 after the completion of the detecting procedure.
        ///// Unit : .
        ///// </summary>
        DB_LockControl_FC1 = 29,
        ///// <summary>
        ///// Description : To match the start-up current of the pipnet and motor. (A relationship of lower start-up current parameter value and lower LCM gain is proportional. This means that the smaller the LCM parameter value would cause the farther the pipnet to go out of the lock range.
        ///// Unit : .
        ///// </summary>
        DB_LockControl_Gain = 31,
        /// <summary>
        /// Description : Minimum frequency of coil compressor setting
        /// Unit : Hz
        /// </summary>
        DB_DSO_MinCoil_F_Hz = 32,
        DB_DSO_C1 = 33,
        DB_DSO_C1_E = 34,
        DB_DSO_C2 = 35,
        DB_DSO_C2_E = 36,
        DB_DSO_C3 = 37,
        DB_DSO_C3_E = 38,
        DB_DSO_C4 = 39,
        DB_DSO_C4_E = 40,
        DB_DSO_C5 = 41,
        DB_DSO_C5_E = 42,
        /// <summary>
        /// Description : Coil compressor constant K
        /// Unit : .
        /// </summary>
        DB_DSO_ZWin_x_xxx = 43,
        /// <summary>
        /// Description : Frequency at which the coil-compressor starts to work
        /// Unit : Hz
        /// </summary>
        DB_DSO_FiStart_F_Hz = 44,
        DB_VarRO_MOSFET_Actual_U_V_x_x = 48,
        /// <summary>
        /// Description : Internal :Parameter of coil compressor constant K
        /// Unit : .
        /// </summary>
        DB_DSO_Const_x_xxx = 51,
        /// <summary>
        /// Description : Internal :Coil compressor error before Parameter setting
        /// Unit : %
        /// </summary>
        DB_VarRO_DSO_ErrorBefore_Percent_x_x = 52,
        ///// <summary>
        ///// Description : Internal :Coil compressor error after parameter setting
        ///// Unit : %
        ///// </summary>
        DB_VarRO_DSO_ErrorAfter_Percent_x_x = 53,
        ///// <summary>
        ///// Description : Internal : CW direction in 2phase synchronize parameter
        ///// Unit : .
        ///// </summary>
        DB_CorrectionA_2_x_xxxxx = 54,
        ///// <summary>
        ///// Description : Internal :  CCW direction in 2phase synchronize parameter
        ///// Unit : .
        ///// </summary>
        DB_CorrectionA_4_x_xxxxx = 55,
        /// <summary>
        /// Description : Internal : Phase difference of power to the motor ( 2 ) (Advance)
        /// Unit : mRad
        /// </summary>
        DB_CorrectionF_2_mRAD = 56,
        DB_CorrectionF_4_CW_mRAD = 57,
        /// <summary>
        /// Description : Internal : Application factor of current correction parameter
        /// Unit : .
        /// </summary>
        DB_Correction_On_Flag = 58,
        DB_CC_Mode = 61,
        DB_CorrectionStShift_x_xxxxx = 62,
        ///// <summary>
        ///// Description : Internal : Place fine correction
        ///// Unit : .
        ///// </summary>
        DB_CorrectionA_1_x_xxxxx = 63,
        DB_CorrectionF_1_mRAD = 64,
        DB_DCDCOn_Flag = 65,
        DB_CorrectionF_4_CCW_mRAD = 66,
        DB_DSO_VoltageMin_U_V = 67,
        DB_DSO_VoltageMax_U_V = 68;

        /// <summary>
        /// MAX COUNT
        /// </summary>
        public const int MAX_PARAMETER_COUNT = 69;

        public bool IsLoaded { get; private set; }
        /// <summary>
        /// Parameter cache keyed by index; SaveToDevice writes every entry it holds, whether it
        /// came from the drive or from a file.
        /// </summary>
        Dictionary<ushort,int> m_dictParam = new Dictionary<ushort, int>();
        /// <summary>
        /// The keys of this table and the next choose which indexes LoadFromDevice reads, drive
        /// table first. Add throws ArgumentException on a repeated key, so each index may appear
        /// only once per table.
        /// </summary>
        Dictionary<ushort, string> m_dictDriveParamName = new Dictionary<ushort, string>();
        Dictionary<ushort, string> m_dictMotorParamName = new Dictionary<ushort, string>();


        /// <summary>
        /// Registers 11 drive-side and 34 motor-side indexes, so a full LoadFromDevice performs 45
        /// reads.
        /// </summary>
        public MotorDBSTEP()
        {
            m_dictDriveParamName.Add(DB_Resolution_Tab, "Resolution_Tab");
            m_dictDriveParamName.Add(DB_StopCurrent_Percent, "StopCurrent_Percent");
            m_dictDriveParamName.Add(DB_MotionDir_Flag, "MotionDir_Flag");
            m_dictDriveParamName.Add(DB_PulseMode_Flag, "PulseMode_Flag");
            m_dictDriveParamName.Add(DB_RotPolarity_Flag, "RotPolarity_Flag");
            m_dictDriveParamName.Add(DB_AlarmPolarity_Flag, "AlarmPolarity_Flag");
            m_dictDriveParamName.Add(DB_AlarmResetPolarity_Flag, "AlarmResetPolarity_Flag");
            m_dictDriveParamName.Add(DB_MOSFET_Alarm_Max_U_V, "MOSFET_Alarm_Max_U_V");
            m_dictDriveParamName.Add(DB_MOSFET_ResistorOn_U_V, "MOSFET_ResistorOn_U_V");
            m_dictDriveParamName.Add(DB_UndervoltageAlarm_U_V, "UndervoltageAlarm_U_V");
            m_dictDriveParamName.Add(DB_DCDCOn_Flag, "DCDCOn_Flag");
            m_dictMotorParamName.Add(DB_Motor_No, "Motor_No");
            m_dictMotorParamName.Add(DB_Motor_I_mA, "Motor_I_mA");
            m_dictMotorParamName.Add(DB_Motor_R_Ohm_x_xxx, "Motor_R_Ohm_x_xxx");
            m_dictMotorParamName.Add(DB_Motor_L_mH_x_xxx, "Motor_L_mH_x_xxx");
            m_dictMotorParamName.Add(DB_Motor_Ce_VdkHz_x_xx, "Motor_Ce_VdkHz_x_xx");
            m_dictMotorParamName.Add(DB_CC_Mode, "CC_Mode");
            m_dictMotorParamName.Add(DB_CorrectionA_2_x_xxxxx, "CorrectionA_2_x_xxxxx");
            m_dictMotorParamName.Add(DB_CorrectionA_4_x_xxxxx, "CorrectionA_4_x_xxxxx");
            m_dictMotorParamName.Add(DB_CorrectionF_2_mRAD, "CorrectionF_2_mRAD");
            m_dictMotorParamName.Add(DB_CorrectionF_4_CW_mRAD, "CorrectionF_4_CW_mRAD");
            m_dictMotorParamName.Add(DB_Correction_On_Flag, "Correction_On_Flag");
            m_dictMotorParamName.Add(DB_CorrectionStShift_x_xxxxx, "CorrectionStShift_x_xxxxx");
            m_dictMotorParamName.Add(DB_CorrectionA_1_x_xxxxx, "CorrectionA_1_x_xxxxx");
            m_dictMotorParamName.Add(DB_CorrectionF_1_mRAD, "CorrectionF_1_mRAD");
            m_dictMotorParamName.Add(DB_CorrectionF_4_CCW_mRAD, "CorrectionF_4_CCW_mRAD");
            m_dictMotorParamName.Add(DB_LockControl_FC1, "LockControl_FC1");
            m_dictMotorParamName.Add(DB_LockControl_Gain, "LockControl_Gain");

            // DSO_On_Flag is read with the motor table even though its index 4 sits among the
            // drive flags.
            m_dictMotorParamName.Add(DB_DSO_On_Flag, "DSO_On_Flag");
            m_dictMotorParamName.Add(DB_DSO_VoltageMin_U_V ,"DSO_VoltageMin_U_V");
            m_dictMotorParamName.Add(DB_DSO_VoltageMax_U_V, "DSO_VoltageMax_U_V");
            m_dictMotorParamName.Add(DB_DSO_MinCoil_F_Hz, "DSO_MinCoil_F_Hz");
            m_dictMotorParamName.Add(DB_DSO_C1, "DSO_C1");
            m_dictMotorParamName.Add(DB_DSO_C1_E, "DSO_C1_E");
            m_dictMotorParamName.Add(DB_DSO_C2, "DSO_C2");
            m_dictMotorParamName.Add(DB_DSO_C2_E, "DSO_C2_E");
            m_dictMotorParamName.Add(DB_DSO_C3, "DSO_C3");
            m_dictMotorParamName.Add(DB_DSO_C3_E, "DSO_C3_E");
            m_dictMotorParamName.Add(DB_DSO_C4, "DSO_C4");
            m_dictMotorParamName.Add(DB_DSO_C4_E, "DSO_C4_E");
            m_dictMotorParamName.Add(DB_DSO_C5, "DSO_C5");
            m_dictMotorParamName.Add(DB_DSO_C5_E, "DSO_C5_E");

            m_dictMotorParamName.Add(DB_DSO_ZWin_x_xxx, "DSO_ZWin_x_xxx");
            m_dictMotorParamName.Add(DB_DSO_FiStart_F_Hz, "DSO_FiStart_F_Hz");

            m_dictMotorParamName.Add(DB_DSO_Const_x_xxx, "DSO_Const_x_xxx");

            m_dictParam.Clear();
        }

        #region FUNCTION
        /// <summary>
        /// Load MotorDB from Device
        /// </summary>
        /// <returns></returns>
        public DOWNLOAD_RESULT LoadFromDevice(ICommand cmd)
        {
            // With no command object nothing can be read, so the cache and IsLoaded are left as
            // they were.
            if (cmd == null) return DOWNLOAD_RESULT.CMDFAILED;
            // Function 4, the code DownloadFromFile sends for LOAD_PARAM, runs before any read; if
            // it fails, the old cache and IsLoaded survive because clearing comes only afterwards.
            if (!cmd.CmdDriverFunction(4)) return DOWNLOAD_RESULT.CMDFAILED;
            m_dictParam.Clear();
            IsLoaded = false;


            int lvalue = 0;

            // The first failed read returns CMDFAILED with IsLoaded false and only the values read
            // so far cached.
            foreach (ushort index in m_dictDriveParamName.Keys)
            {

                // Reset before each read so every stored value starts from 0 rather than the
                // previous index's value.
                lvalue = 0;
                if (!cmd.CmdDriverGetParam(index, ref lvalue) )
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }
                m_dictParam[index] = lvalue;
            }

            foreach (ushort index in m_dictMotorParamName.Keys)
            {

                lvalue = 0;
                if (!cmd.CmdDriverGetParam(index, ref lvalue)  )
                {
                    return DOWNLOAD_RESULT.CMDFAILED;
                }
                m_dictParam[index] = lvalue;
            }
            IsLoaded = true;
            return DOWNLOAD_RESULT.SUCCESS;
        }

        /// <summary>
        /// Save MotorDB To Device
        /// </summary>
        /// <returns></returns>
        public DOWNLOAD_RESULT SaveToDevice(ICommand cmd)
        {
            if (cmd == null) return DOWNLOAD_RESULT.CMDFAILED;
            // A cache that was never filled, or was cleared by a failed load, gives NOTLOADED
            // before anything is sent.
            if (!IsLoaded || m_dictParam.Count <= 0) return DOWNLOAD_RESULT.NOTLOADED;
            // Function 4 is sent before writing, as in LoadFromDevice, and a failure aborts before
            // any write.
            if (!cmd.CmdDriverFunction(4)) return DOWNLOAD_RESULT.CMDFAILED;

            // Every cached index is written, including ones DownloadFromFile added; the first
            // failed write returns at once and function 5 is not sent.
            foreach (ushort index in m_dictParam.Keys)
            {
                if (!cmd.CmdDriverSetParam(index, m_dictParam[index]))
                    return DOWNLOAD_RESULT.CMDFAILED;
            }
            // Function 5, the code DownloadFromFile sends for SAVE_PARAM, runs only after all
            // writes succeed.
            if (!cmd.CmdDriverFunction(5)) return DOWNLOAD_RESULT.CMDFAILED;
            return DOWNLOAD_RESULT.SUCCESS;
        }

        /// <summary>
        /// Download MotorDB From File
        /// </summary>
        /// <returns></returns>
        public DOWNLOAD_RESULT DownloadFromFile( ICommand cmd,string file)
        {
            IMotorDBFile dbfile = null;
            // The step format is tried first, then JSON; a file matching neither gives WRONGFILE
            // without contacting the drive.
            if (MotorDBFile_STEP.Verify(file))
            {
                dbfile = new MotorDBFile_STEP();
            }
            else if (MotorDBFile_json.Verify(file))
            {
                dbfile = new MotorDBFile_json();
            }
            if (dbfile == null) return DOWNLOAD_RESULT.WRONGFILE;
            DOWNLOAD_RESULT ret = dbfile.LoadFile(file);
            if ( ret != DOWNLOAD_RESULT.SUCCESS)
            {
                return ret;
            }
            // An empty version string is rejected as FILEVERIFY before the drive is asked for its
            // version.
            if (dbfile.FileVersion.Length <= 0) return DOWNLOAD_RESULT.FILEVERIFY;
            // FileVersionNumber must hold at least three bytes here. A mismatch, a failed version
            // read or a null cmd all give WRONGFILE before anything is written.
            if( !CompareVersion(cmd, dbfile.FileVersionNumber[0] ,dbfile.FileVersionNumber[1],dbfile.FileVersionNumber[2]))
            {
                return DOWNLOAD_RESULT.WRONGFILE;
            }
            // Commands run in file order, so a file can frame its writes, for example LOAD_PARAM,
            // then WRITE entries, then SAVE_PARAM, matching what SaveToDevice sends.
            foreach (MOTORDB_DATA cmddata in dbfile.CmdList)
            {
                switch (cmddata.Command)
                {
                    case MOTORDB_CMD.WRITE:
                        // The cache is updated even when the drive write fails. IsLoaded is not
                        // set here, so SaveToDevice still needs an earlier complete
                        // LoadFromDevice.
                        m_dictParam[cmddata.Address] = cmddata.Value;
                        if(cmd != null)
                        {
                            if (!cmd.CmdDriverSetParam(cmddata.Address, cmddata.Value))
                            {
                                // The failure is recorded and the loop continues, so every
                                // remaining entry is still tried and CMDFAILED is returned at the
                                // end.
                                ret = DOWNLOAD_RESULT.CMDFAILED;
                            }
                        }
                        break;
                    // Function results are not checked; the codes sent are ALARMRESET 0,
                    // SET_DEFAULT 3, LOAD_PARAM 4 and SAVE_PARAM 5.
                    case MOTORDB_CMD.ALARMRESET:
                        cmd.CmdDriverFunction(0);
                        break;
                    case MOTORDB_CMD.SET_DEFAULT:
                        cmd.CmdDriverFunction(3);
                        break;
                    case MOTORDB_CMD.LOAD_PARAM:
                        cmd.CmdDriverFunction(4);
                        break;
                    case MOTORDB_CMD.SAVE_PARAM:
                        cmd.CmdDriverFunction(5);
                        break;
                    // TUNING_DETECT and unknown kinds are accepted but send nothing to the drive.
                    case MOTORDB_CMD.TUNING_DETECT:
                        break;
                    default:
                        break;
                }
            }
            // Here ret is SUCCESS unless some WRITE failed, because load errors returned earlier.
            return ret;
        }
        public int GetParameter(ushort index, ref int lValue)
        {
            // Always returns 0 and leaves lValue unchanged; the cache is not consulted.
            return 0;
        }
        public bool SetParameter(ushort index, ref int lValue)
        {
            // Always returns false and leaves the cache unchanged.
            return false;
        }
        public bool TryGetParameter(out int result, ushort index, ICommand cmd = null, bool update = false)
        {
            // Always reports failure with result 0, whatever the index, command or update flag.
            result = 0;
            return false;
        }

        /// <summary>
        /// Compares all three version bytes exactly; for example a file at 1.2.3 against a drive
        /// reporting 1.2.4 returns false, and so does a failed version read.
        /// </summary>
        private bool CompareVersion(ICommand cmd, byte vernum0, byte vernum1, byte vernum2)
        {
            if (cmd == null || !cmd.CmdDriverGetVersion(out STEP_VERSION sversion))
            {
                return false;
            }
            if (sversion.Version0 != vernum0 || sversion.Version1 != vernum1 || sversion.Version2 != vernum2)
            {
                return false;
            }
            return true;
        }
        #endregion 
    }

    
}
