/*
 * Shared result codes, file types and command kinds for parameter files, plus the reader contract
 * whose LoadFile fills CmdList and the version data that device classes check and replay.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;


namespace MotorDB
{
    public enum DOWNLOAD_RESULT
    {
        SUCCESS,
        CMDFAILED,
        FILEVERIFY,
        WRONGFILE,
        FILEOPEN,
        NOTLOADED
    }
    public enum MOTORDBFILETYPE
    {
        EMPTY,
        SERVO,
        STEP,
        SERVO2,
        POS,
        SPEED,
        UNKNOWN
    }
    public enum MOTORDB_CMD
    {
        NONE,
        WRITE,
        ALARMRESET,
        SET_DEFAULT,
        LOAD_PARAM,
        SAVE_PARAM,
        TUNING_DETECT,
    }

    public interface IMotorDBFile
    {
        bool Loaded { get; }
        MOTORDBFILETYPE FileType { get;}
        List<MOTORDB_DATA> CmdList { get; }

        string FileVersion { get; }
        /// <summary>
        /// The device classes read indexes 0 to 2 as the version components compared with the
        /// drive.
        /// </summary>
        byte[] FileVersionNumber { get; }

        DOWNLOAD_RESULT LoadFile(string sfilepathname);
        bool ExportToFile(string sfilepathname);
    }
}
