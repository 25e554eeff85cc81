/*
 * Writes one motor parameter file to every drive in a list, picking a writer by drive family, and
 * reports the outcome in message boxes. The first failure shows an error box and returns false, so
 * later drives are not written. Only when every drive succeeds is a single success box shown and
 * true returned. MOTORDB_DATA pairs a command with a 16-bit address and a value.
 */
using NetworkModule;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace MotorDB
{
    public struct MOTORDB_DATA
    {
        public MOTORDB_CMD Command;
        public ushort Address;
        public int Value;

        public MOTORDB_DATA(MOTORDB_CMD cmd, ushort addr, int value)
        {
            Command = cmd;
            Address = addr;
            Value = value;
        }
    }

    public class MotorDBDownloader
    {
        /// <summary>
        /// A null or empty list returns false with no message; a missing file is reported once,
        /// before any drive is touched.
        /// </summary>
        public static bool DownloadMotorDB(List<Motion> devicelist, string sFileName)
        {
            IMotorDB objMotorDB = null;

            if (devicelist == null || devicelist.Count <= 0)
                return false;

            if (!File.Exists(sFileName))
            {
                MessageBox.Show(Properties.Resources.StringText_Download_FileOpen, Properties.Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            foreach (var device in devicelist)
            {
                objMotorDB = null;
                if (device.DeviceType == DEVICETYPE.MOTION)
                {
                    // Checks run POS, NetBase, servo, then step, so a drive that reports more than
                    // one family gets the first match.
                    if (device.IsPOSDrive)
                    {
                        objMotorDB = new MotorDBPOS();
                    }
                    else if (device.IsNetBaseDrive)
                    {
                        objMotorDB = new MotorDBSERVO2();
                    }                            
                    else if (device.IsSERVODrive)
                    {
                        objMotorDB = new MotorDBSERVO();
                    }
                    else if (device.IsSTEPDrive)
                    {
                        objMotorDB = new MotorDBSTEP();
                    }
                }

                // When no writer has been chosen, the download ends with false and no message.
                if (objMotorDB != null)
                {
                    DOWNLOAD_RESULT result = objMotorDB.DownloadFromFile(device.Command, sFileName);

                    string sMessage;
                    switch (result)
                    {
                        case DOWNLOAD_RESULT.SUCCESS:
                            // continue moves on to the next drive; every other result shows its
                            // message and returns false.
                            continue;

                        case DOWNLOAD_RESULT.FILEOPEN:
                            sMessage = Properties.Resources.StringText_Download_FileOpen;
                            break;

                        case DOWNLOAD_RESULT.WRONGFILE:
                            sMessage = Properties.Resources.StringText_Download_WrongFile;
                            break;

                        case DOWNLOAD_RESULT.FILEVERIFY:
                            sMessage = Properties.Resources.StringText_Download_GeneralFail;
                            break;

                        case DOWNLOAD_RESULT.CMDFAILED:
                            sMessage = Properties.Resources.StringText_Download_CMDFail;
                            break;

                        case DOWNLOAD_RESULT.NOTLOADED:
                            sMessage = Properties.Resources.StringText_Download_NotLoaded;
                            break;

                        default:
                            sMessage = Properties.Resources.StringText_Download_GeneralFail;
                            break;
                    }

                    MessageBox.Show(sMessage, Properties.Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                    return false;
            }

            // Reached only after every drive returned SUCCESS.
            MessageBox.Show(Properties.Resources.StringText_Download_OK, Properties.Resources.StringText_Title);
            return true;
        }
    }
}
