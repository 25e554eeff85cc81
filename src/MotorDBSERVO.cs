/*
 * Holds one servo parameter image as a flat byte buffer and moves it between a parameter file,
 * this object and a connected drive. DownloadFromFile picks a file reader by format, copies each
 * WRITE entry into a fresh buffer as 16-bit words, then hands off to SaveToDevice, which sends the
 * whole image in one call. LoadFromDevice fills the same buffer from the drive instead. The buffer
 * holds three consecutive blocks (drive, motor and encoder), each addressed in 16-bit words from
 * its own start, with a few entries taking two words. Nested bit-field classes unpack packed
 * words, and the Param_ properties edit one field by reading a word, changing bits and writing the
 * word back, so one of the load methods must run before any accessor.
 */
using System;
using System.Text;

using NetworkModule;
using NLog;

namespace MotorDB
{
    public class MotorDBSERVO : IMotorDB
    {
        /// <summary>
        /// The parameter image shared by every method here. It is null until a load succeeds and is
        /// reset to null at the start of each DownloadFromFile, so a rejected file leaves nothing
        /// to save.
        /// </summary>
        private FASTECH.SERVO_MOTOR_DB m_MotorDB;

        public MotorDBSERVO()
        {

        }

        public bool IsLoaded { get; private set; }
        /// <summary>
        /// Reads the image from the drive into m_MotorDB. IsLoaded is cleared first, so a failed
        /// read returns CMDFAILED and leaves the object marked as not loaded even if an earlier
        /// load had succeeded.
        /// </summary>
        public DOWNLOAD_RESULT LoadFromDevice(ICommand cmd)
        {
            IsLoaded = false;
            // Passed by ref so the command can fill or replace the instance held in m_MotorDB.
            if (cmd.CmdGetHiddenParam(ref m_MotorDB))
            {
                IsLoaded = true;
                return DOWNLOAD_RESULT.SUCCESS;
            }/* Start of if CmdGetHiddenParam Success */

            return DOWNLOAD_RESULT.CMDFAILED;
        }

        /// <summary>
        /// Sends the whole image to the drive in one hidden-parameter write. It never changes
        /// IsLoaded or the buffer.
        /// </summary>
        public DOWNLOAD_RESULT SaveToDevice(ICommand cmd)
        {
            // Both checks are needed: after a rejected file in DownloadFromFile the buffer is null
            // while IsLoaded can still be true from an earlier load.
            if (false == IsLoaded || null == m_MotorDB)
            {
                return DOWNLOAD_RESULT.NOTLOADED;
            }/* Enf of if false == IsLoaded */

            if (false == cmd.CmdSetHiddenParam(m_MotorDB))
            {
                return DOWNLOAD_RESULT.CMDFAILED;
            }/* End of if CmdSetHiddenParam Fail */
            
            return DOWNLOAD_RESULT.SUCCESS;
        }

        /// <summary>
        /// Loads a parameter file, builds a new image from it and writes that image to the drive
        /// through SaveToDevice. It returns WRONGFILE when no reader accepts the file and the
        /// reader's own result when loading fails; otherwise it returns whatever SaveToDevice
        /// returns.
        /// </summary>
        public DOWNLOAD_RESULT DownloadFromFile(ICommand cmd, string file)
        {
            IMotorDBFile mfile = null;
            // Dropping the old image first means any early return below leaves nothing that
            // SaveToDevice would send.
            m_MotorDB = null;

            // The SERVO format is tried before JSON, so a file that passes both checks is read as
            // SERVO.
            if (MotorDBFile_SERVO.Verify(file))
            {
                mfile = new MotorDBFile_SERVO();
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
            // The image starts from a newly constructed object, so words the file does not write
            // are not carried over from an earlier image.
            m_MotorDB = new FASTECH.SERVO_MOTOR_DB();
            foreach (MOTORDB_DATA data in mfile.CmdList)
            {
                // Only WRITE entries reach the buffer and any other command in the list is
                // skipped. An address that SetRawParameter rejects is dropped silently, because
                // its result is ignored.
                if (MOTORDB_CMD.WRITE == data.Command)
                {
                    SetRawParameter(m_MotorDB, data.Address, data.Value);
                }/* End of if Write Command */
            }/* End of foreach Datum in DB */

            // The device write happens only after the whole file is copied, so the drive receives
            // one complete image rather than partial updates.
            return SaveToDevice(cmd);
        }

        /// <summary>
        /// Answers the 16-bit word at word position index, the position SetRawParameter writes.
        /// When update is true or no image is loaded, the image is first read from the drive. With
        /// no image to read, or an index of 84 or more, it returns false with result 0.
        /// </summary>
        public bool TryGetParameter(out int result, ushort index, ICommand cmd = null, bool update = false)
        {
            result = 0;
            if (update || false == IsLoaded || null == m_MotorDB)
            {
                if (null == cmd || DOWNLOAD_RESULT.SUCCESS != LoadFromDevice(cmd))
                {
                    return false;
                }/* End of if LoadFromDevice Fail */
            }/* End of if Image needed */

            if (index >= 84)
            {
                return false;
            }/* End of if Invalid Param. */

            result = BitConverter.ToInt16(m_MotorDB.Buffer, index * 2);
            return true;
        }

        /// <summary>
        /// Stores value as one 16-bit word at word position index, in the machine's byte order. For
        /// an index of 84 or more it returns false without writing.
        /// </summary>
        private bool SetRawParameter(FASTECH.SERVO_MOTOR_DB motordb, UInt16 index, int value)
        {
            // Converts the word index to a byte offset: index 15 writes bytes 30 and 31.
            int nPos = index * 2;

            if (index < 84)
            {
                // The cast keeps only the low 16 bits, so 70000 is stored as 4464 and -1 as
                // 0xFFFF. A two-word entry therefore has to arrive as two separate file entries,
                // one per word.
                Byte[] byte_data = BitConverter.GetBytes((Int16)value);

                motordb.Buffer[nPos] = byte_data[0];
                motordb.Buffer[nPos + 1] = byte_data[1];
                return true;
            }/* End of if Invalid Param. */
            return false;
        }

        #region Low Level 데이터 엑세스 함수

        #region Driver DB

        /// <summary>
        /// Word offsets into the drive block, which starts at byte 0 of the buffer. Names ending in
        /// _i32 occupy that word and the next, which is why the following value skips one (12, then
        /// 14).
        /// </summary>
        public enum ADDR_DRIVE
        {
            Addr_REF_Res0 = 0,
            Addr_REF_Res1 = 1,
            Addr_REF_Res2 = 2,
            Addr_REF_Res3 = 3,
            Addr_REF_Res4 = 4,
            Addr_REF_Res5 = 5,
            Addr_REF_Res6 = 6,
            Addr_REF_Res7 = 7,
            Addr_REF_Res8 = 8,
            Addr_REF_Res9 = 9,
            Addr_Flags = 10,    //SVON, INPOS, StopCurrent, CurrentDownMode, MotorVoltageLevel, PosReturnAfterSVON
            Addr_Switchs = 11,  //Motion, Direction, InputMode, MtType, PositionControlGain, ModeWindow
            Addr_TrackErrLim_i32 = 12,
            Addr_InputVoltLevel = 14,
            Addr_MotorVoltLevel = 15,
            Addr_BEMFCntrlLevel = 16,
            Addr_Flags2 = 17,  //TouchTorqueLimit, PushTorque, InPositionWindowMultiply, PositionLoopSampleTime
            Addr_Isensor = 18,
            Addr_Kiamp = 19,
            Addr_UsensorUp = 20,
            Addr_UsensorDown = 21,
            Addr_TimerInputFilter = 22,
            Addr_OverTempLimit = 23,
            Addr_PosOverflowLimit_i32 = 24,
            Addr_Flags3 = 26,
            Addr_Flags4 = 27,
            Addr_Driver_CRC_i32 = 28,
        };

        /// <summary>
        /// Unpacks the word at Addr_Flags into named bit fields, using all sixteen bits from
        /// AlarmReset at bit 0 to PosReturnServoOn at bit 15. It works on its own copy of the word,
        /// so changes reach the buffer only when assigned back through DriveFlag.
        /// </summary>
        private class DRIVE_FLAG
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            /// <summary>
            /// Builds a mask of size ones (size 4 gives 0b1111) and returns the field shifted down
            /// to bit 0. For StopCurrent, a word of 0x00A0 yields (0xA0 &gt;&gt; 4) &amp; 15 = 10.
            /// </summary>
            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            /// <summary>
            /// Clears the field's bits and merges in the new value, leaving all other bits
            /// untouched. Bits of value wider than the field are cut off, so setting StopCurrent to
            /// 20 (0b10100) gives 0x140 &amp; 0xF0 = 0x40, which reads back as 4.
            /// </summary>
            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                // The int result is cut back to 16 bits; ~mask has its upper bits set, but they
                // fall away in the cast.
                data = (UInt16)((data & ~mask) | (mask & value));
            }

            public UInt16 AlarmReset
            {
                get { return (UInt16)GetBits(0, 1); }
                set { SetBits(0, 1, value); }
            }

            public UInt16 Alarm
            {
                get { return (UInt16)GetBits(1, 1); }
                set { SetBits(1, 1, value); }
            }
            public UInt16 Inpos
            {
                get { return (UInt16)GetBits(2, 1); }
                set { SetBits(2, 1, value); }
            }

            public UInt16 ServoOn
            {
                get { return (UInt16)GetBits(3, 1); }
                set { SetBits(3, 1, value); }
            }

            public UInt16 StopCurrent
            {
                // Bits 4 to 7, so values range from 0 to 15.
                get { return (UInt16)GetBits(4, 4); }
                set { SetBits(4, 4, value); }
            }

            public UInt16 SoftCurrent
            {
                get { return (UInt16)GetBits(8, 1); }
                set { SetBits(8, 1, value); }
            }
            
            public UInt16 CalibMode
            {
                get { return (UInt16)GetBits(9, 2); }
                set { SetBits(9, 2, value); }
            }

            public UInt16 BoostCurrent
            {
                // Bits 11 to 13, so values range from 0 to 7.
                get { return (UInt16)GetBits(11, 3); }
                set { SetBits(11, 3, value); }
            }            

            public UInt16 MotorVoltage
            {
                get { return (UInt16)GetBits(14, 1); }
                set { SetBits(14, 1, value); }
            }
            public UInt16 PosReturnServoOn
            {
                get { return (UInt16)GetBits(15, 1); }
                set { SetBits(15, 1, value); }
            }
        }

        /// <summary>
        /// Same bit-field scheme over the word at Addr_Flags2: two 5-bit fields at bits 0 and 5 (0
        /// to 31 each) and two 3-bit fields at bits 10 and 13 (0 to 7 each).
        /// </summary>
        private class DRIVE_FLAG2
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                data = (UInt16)((data & ~mask) | (mask & value));
            }


            public UInt16 TouchTorqueLimit
            {
                get { return (UInt16)GetBits(0, 5); }
                set { SetBits(0, 5, value); }
            }

            public UInt16 PushTorque
            {
                get { return (UInt16)GetBits(5, 5); }
                set { SetBits(5, 5, value); }
            }

            public UInt16 InPositionWindowMultiply
            {
                get { return (UInt16)GetBits(10, 3); }
                set { SetBits(10, 3, value); }
            }

            public UInt16 PositionLoopSamplingTime
            {
                get { return (UInt16)GetBits(13, 3); }
                set { SetBits(13, 3, value); }
            }
        }

        /// <summary>
        /// Bit fields of the Addr_Flags3 word: RunCurrent in bits 0 to 4 (0 to 31), LPF2BuffSize in
        /// bits 5 to 11 (0 to 127) and the top four bits as reserved.
        /// </summary>
        private class DRIVE_FLAG3
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                data = (UInt16)((data & ~mask) | (mask & value));
            }

            public UInt16 RunCurrent
            {
                get { return (UInt16)GetBits(0, 5); }
                set { SetBits(0, 5, value); }
            }

            public UInt16 LPF2BuffSize
            {
                get { return (UInt16)GetBits(5, 7); }
                set { SetBits(5, 7, value); }
            }

            public UInt16 reserved
            {
                get { return (UInt16)GetBits(12, 4); }
                set { SetBits(12, 4, value); }
            }
        }

        /// <summary>
        /// Bit fields of the Addr_Flags4 word. Only bit 0 is named; the other fifteen bits are kept
        /// unchanged when SemiClosed is written.
        /// </summary>
        private class DRIVE_FLAG4
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                data = (UInt16)((data & ~mask) | (mask & value));
            }

            public UInt16 SemiClosed
            {
                get { return (UInt16)GetBits(0, 1); }
                set { SetBits(0, 1, value); }
            }

            public UInt16 reserved
            {
                get { return (UInt16)GetBits(1, 15); }
                set { SetBits(1, 15, value); }
            }
        }

        /// <summary>
        /// Bit fields of the Addr_Switchs word: single bits at 0 and 1, a 6-bit MotorSelect in bits
        /// 2 to 7 (0 to 63) and two 4-bit fields in bits 8 to 11 and 12 to 15.
        /// </summary>
        private class DRIVE_SWITCHES
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                data = (UInt16)((data & ~mask) | (mask & value));
            }

            public UInt16 MotionDir
            {
                get { return (UInt16)GetBits(0, 1); }
                set { SetBits(0, 1, value); }
            }
            

            public UInt16 InputMode
            {
                get { return (UInt16)GetBits(1, 1); }
                set { SetBits(1, 1, value); }
            }
            

            public UInt16 MotorSelect
            {
                get { return (UInt16)GetBits(2, 6); }
                set { SetBits(2, 6, value); }
            }

            public UInt16 PosControlGain
            {
                get { return (UInt16)(GetBits(8, 4)); }
                set { SetBits(8, 4, value); }
            }

            public UInt16 PosModeWindow
            {
                get { return (UInt16)GetBits(12, 4); }
                set { SetBits(12, 4, value); }
            }



        }

        

        /// <summary>
        /// Splits the Addr_InputVoltLevel word into two bytes, with Under as the low byte and Over
        /// as the high byte. A word of 0x3C14 reads as Under 0x14 (20) and Over 0x3C (60).
        /// </summary>
        private class DRIVE_INPUTVOLTAGEALARM
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                data = (UInt16)((data & ~mask) | (mask & value));
            }

            public UInt16 Under
            {
                get { return (UInt16)(GetBits(0, 8)); }
                set { SetBits(0, 8, value); }
            }

            public UInt16 Over
            {
                get { return (UInt16)GetBits(8, 8); }
                set { SetBits(8, 8, value); }
            }
        }

        /// <summary>
        /// Same two-byte split as the input-voltage class, applied to the Addr_MotorVoltLevel word.
        /// </summary>
        private class DRIVE_MOTORVOLTAGEALARM
        {
            private UInt16 data;
            public UInt16 Data
            {
                get { return data; }
                set { data = value; }
            }

            private int GetBits(int offset, int size)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                return (data >> offset) & mask;
            }

            private void SetBits(int offset, int size, int value)
            {
                int mask = 1;
                for (int i = 1; i < size; ++i)
                {
                    mask = (mask << 1) | 1;
                }
                mask <<= offset;

                value <<= offset;
                data = (UInt16)((data & ~mask) | (mask & value));
            }

            public UInt16 Under
            {
                get { return (UInt16)(GetBits(0, 8)); }
                set { SetBits(0, 8, value); }
            }

            public UInt16 Over
            {
                get { return (UInt16)GetBits(8, 8); }
                set { SetBits(8, 8, value); }
            }
        }

        /// <summary>
        /// Reads one drive entry from the buffer at byte offset index * 2. The three _i32 entries
        /// are read as four bytes and all others as two. m_MotorDB must be loaded first or the
        /// access throws.
        /// </summary>
        public int GetDriveParameter(ADDR_DRIVE index)
        {
            int pos = (int)index * 2;
            int ret = 0;

            switch(index)
            {
                case ADDR_DRIVE.Addr_TrackErrLim_i32:
                case ADDR_DRIVE.Addr_PosOverflowLimit_i32:
                case ADDR_DRIVE.Addr_Driver_CRC_i32:
                    ret = BitConverter.ToInt32(m_MotorDB.Buffer, pos);
                    break;
                default:
                    // ToInt16 sign-extends, so a stored 0xFFFF returns -1. Callers that need the
                    // raw word cast the result back to UInt16, as the flag properties do.
                    ret = BitConverter.ToInt16(m_MotorDB.Buffer, pos);
                    break;
            }//End of switch(index)

            return ret;
        }
        /// <summary>
        /// Writes one drive entry at the same offset GetDriveParameter reads. A value too wide for
        /// a 16-bit entry keeps only its low 16 bits.
        /// </summary>
        public void SetDriveParameter(ADDR_DRIVE index, int value)
        {
            int pos = (int)index * 2;

            switch (index)
            {
                case ADDR_DRIVE.Addr_TrackErrLim_i32:
                case ADDR_DRIVE.Addr_PosOverflowLimit_i32:
                case ADDR_DRIVE.Addr_Driver_CRC_i32:
                    // byte_data is declared in this section but belongs to the whole switch block,
                    // so the default section below assigns it without a new declaration.
                    Byte[] byte_data = BitConverter.GetBytes(value);

                    // Writes four bytes from pos: Addr_PosOverflowLimit_i32 (24) fills bytes 48 to
                    // 51, covering words 24 and 25.
                    m_MotorDB.Buffer[pos] = byte_data[0];
                    m_MotorDB.Buffer[pos + 1] = byte_data[1];
                    m_MotorDB.Buffer[pos + 2] = byte_data[2];
                    m_MotorDB.Buffer[pos + 3] = byte_data[3];
                    break;

                default:
                    byte_data = BitConverter.GetBytes((Int16)value);

                    m_MotorDB.Buffer[pos] = byte_data[0];
                    m_MotorDB.Buffer[pos + 1] = byte_data[1];
                    break;
            }//End of switch(index)
            
        }

        #endregion

        #region Motor DB

        /// <summary>
        /// Word offsets within the motor block, which follows the drive block. Addr_FB_StepSize_i32
        /// uses words 16 and 17, so the next entry is 18.
        /// </summary>
        public enum ADDR_MOTOR
        {
            Addr_Motor_Type = 0,
            Addr_REF_Current = 1,
            Addr_RS_Gain = 2,
            Addr_B1Iq = 3,
            Addr_SpRec_PGain = 4,
            Addr_SpRec_MGain = 5,
            Addr_SpRec_B0 = 6,
            Addr_SpRec_B1 = 7,
            Addr_SpRec_A1 = 8,
            Addr_CC_Gain = 9,
            Addr_CC_B0 = 10,
            Addr_CC_B1 = 11,
            Addr_CC_A1 = 12,
            Addr_La = 13,
            Addr_Krku = 14,
            Addr_EncRes = 15,
            Addr_FB_StepSize_i32 = 16,
            Addr_M_Flags = 18,
            Addr_BoostAccDec = 19,
        }
        /// <summary>
        /// Reads one motor entry. Only Addr_FB_StepSize_i32 is read as four bytes; the rest are
        /// signed 16-bit words.
        /// </summary>
        public int GetMotorParameter(ADDR_MOTOR index)
        {
            // The motor block begins after SERVO_PARAM_SIZE words of drive data, and each index
            // adds two bytes to that base, so Addr_EncRes (15) sits 30 bytes past the start of the
            // block.
            int pos = FASTECH.SERVO_MOTOR_DB.SERVO_PARAM_SIZE * 2 + (int)index * 2;
            int ret = 0;

            switch (index)
            {
                case ADDR_MOTOR.Addr_FB_StepSize_i32:
                    ret = BitConverter.ToInt32(m_MotorDB.Buffer, pos);
                    break;
                default:
                    ret = BitConverter.ToInt16(m_MotorDB.Buffer, pos);
                    break;
            }//End of switch(index)
            
            return ret;
        }
        /// <summary>
        /// Mirror of GetMotorParameter. Only Addr_FB_StepSize_i32 is written as four bytes; every
        /// other entry is truncated to 16 bits.
        /// </summary>
        public void SetMotorParameter(ADDR_MOTOR index, int value)
        {
            int pos = FASTECH.SERVO_MOTOR_DB.SERVO_PARAM_SIZE * 2 + (int)index * 2;

            switch (index)
            {
                case ADDR_MOTOR.Addr_FB_StepSize_i32:
                    Byte[] byte_data = BitConverter.GetBytes(value);

                    m_MotorDB.Buffer[pos] = byte_data[0];
                    m_MotorDB.Buffer[pos + 1] = byte_data[1];
                    m_MotorDB.Buffer[pos + 2] = byte_data[2];
                    m_MotorDB.Buffer[pos + 3] = byte_data[3];
                    break;
                default:
                    byte_data = BitConverter.GetBytes((Int16)value);

                    m_MotorDB.Buffer[pos] = byte_data[0];
                    m_MotorDB.Buffer[pos + 1] = byte_data[1];
                    break;
            }//End of switch(index)

        }

        #endregion

        #region Encoder DB
        /// <summary>
        /// Word offsets within the encoder block, which follows the drive and motor blocks. Only
        /// the last entry, Addr_Motor_CRC_i32, spans two words.
        /// </summary>
        public enum ADDR_ENC
        {
            Addr_NOT_UsedC1 = 0,
            Addr_NOT_UsedC2 = 1,
            Addr_NOT_UsedC3 = 2,

            Addr_Dmp1_hpA1 = 3,
            Addr_Dmp1_lpB1 = 4,
            Addr_Dmp1_lpA1 = 5,

            Addr_Am1R = 6,
            Addr_Ph1R = 7,
            Addr_Am1L = 8,
            Addr_Ph1L = 9,

            Addr_Am2R = 10,
            Addr_Ph2R = 11,
            Addr_Am2L = 12,
            Addr_Ph2L = 13,

            Addr_Am4R = 14,
            Addr_Ph4R = 15,
            Addr_Am4L = 16,
            Addr_Ph4L = 17,

            Addr_Aml2R = 18,
            Addr_Phl2R = 19,
            Addr_Aml2L = 20,
            Addr_Phl2L = 21,

            Addr_Aml4R = 22,
            Addr_Phl4R = 23,
            Addr_Aml4L = 24,
            Addr_Phl4L = 25,

            Addr_Dmp2_K = 26,

            Addr_EECAm1 = 27,
            Addr_EECPh1 = 28,
            Addr_EECAm2 = 29,
            Addr_EECPh2 = 30,
            Addr_Motor_CRC_i32 = 31
        };
        public int GetEncoderParameter(ADDR_ENC index)
        {
            // The base is the combined word count of the drive and motor blocks, doubled to bytes;
            // index then adds two bytes per word.
            int pos = (FASTECH.SERVO_MOTOR_DB.SERVO_PARAM_SIZE + FASTECH.SERVO_MOTOR_DB.MOTOR_PARAM_SIZE) * 2 + (int)index * 2;
            int ret = 0;

            switch (index)
            {
                case ADDR_ENC.Addr_Motor_CRC_i32:
                    ret = BitConverter.ToInt32(m_MotorDB.Buffer, pos);
                    break;
                default:
                    ret = BitConverter.ToInt16(m_MotorDB.Buffer, pos);
                    break;
            }//End of switch(index)

            return ret;
        }
        /// <summary>
        /// Writes into the encoder block at the offset GetEncoderParameter reads. The CRC entry
        /// takes four bytes and the rest take two, with the value truncated to 16 bits.
        /// </summary>
        public void SetEncoderParameter(ADDR_ENC index, int value)
        {
            int pos = (FASTECH.SERVO_MOTOR_DB.SERVO_PARAM_SIZE + FASTECH.SERVO_MOTOR_DB.MOTOR_PARAM_SIZE) * 2 + (int)index * 2;

            switch (index)
            {
                case ADDR_ENC.Addr_Motor_CRC_i32:
                    Byte[] byte_data = BitConverter.GetBytes(value);

                    m_MotorDB.Buffer[pos] = byte_data[0];
                    m_MotorDB.Buffer[pos + 1] = byte_data[1];
                    m_MotorDB.Buffer[pos + 2] = byte_data[2];
                    m_MotorDB.Buffer[pos + 3] = byte_data[3];
                    break;
                default:
                    byte_data = BitConverter.GetBytes((Int16)value);

                    m_MotorDB.Buffer[pos] = byte_data[0];
                    m_MotorDB.Buffer[pos + 1] = byte_data[1];
                    break;
            }//End of switch(index)
        }
        #endregion

        #endregion

        #region Parameters

        /// <summary>
        /// Each get builds a new DRIVE_FLAG from the current word, and each set writes the whole
        /// word back. Editing the returned object alone changes nothing in the buffer.
        /// </summary>
        private DRIVE_FLAG DriveFlag
        {
            get
            {
                return new DRIVE_FLAG()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_Flags))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_Flags, value.Data);
            }
        }

        private DRIVE_FLAG2 DriveFlag2
        {
            get
            {
                return new DRIVE_FLAG2()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_Flags2))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_Flags2, value.Data);
            }
        }

        private DRIVE_FLAG3 DriveFlag3
        {
            get
            {
                return new DRIVE_FLAG3()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_Flags3))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_Flags3, value.Data);
            }
        }

        private DRIVE_FLAG4 DriveFlag4
        {
            get
            {
                return new DRIVE_FLAG4()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_Flags4))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_Flags4, value.Data);
            }
        }

        private DRIVE_SWITCHES DriveSwitches
        {
            get
            {
                return new DRIVE_SWITCHES()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_Switchs))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_Switchs, value.Data);
            }
        }

        private DRIVE_INPUTVOLTAGEALARM DriveInputVoltageAlarm
        {
            get
            {
                return new DRIVE_INPUTVOLTAGEALARM()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_InputVoltLevel))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_InputVoltLevel, value.Data);
            }
        }

        private DRIVE_MOTORVOLTAGEALARM DriveMotorVoltageAlarm
        {
            get
            {
                return new DRIVE_MOTORVOLTAGEALARM()
                {
                    Data = (UInt16)(GetDriveParameter(ADDR_DRIVE.Addr_MotorVoltLevel))
                };
            }
            set
            {
                SetDriveParameter(ADDR_DRIVE.Addr_MotorVoltLevel, value.Data);
            }
        }

        /// <summary>
        /// The Param_ properties expose single settings. Those backed by bit fields read the packed
        /// word, change one field and store the full word, so neighbouring fields in that word are
        /// preserved.
        /// </summary>
        public UInt16 Param_RunCurrent
        {
            get { return this.DriveFlag3.RunCurrent; }
            // The order matters: read the word, change the field, then assign it back. Skipping
            // the last step leaves the buffer unchanged.
            set { DRIVE_FLAG3 flag3 = this.DriveFlag3; flag3.RunCurrent = value; this.DriveFlag3 = flag3; }
        }

        public UInt16 Param_StopCurrent
        {
            get { return this.DriveFlag.StopCurrent; }
            set { DRIVE_FLAG flag = this.DriveFlag; flag.StopCurrent = value; this.DriveFlag = flag; }
        }

        public int Param_EncRes
        {
            get { return this.GetMotorParameter(ADDR_MOTOR.Addr_EncRes); }
            set { this.SetMotorParameter(ADDR_MOTOR.Addr_EncRes, value); }
        }

        /// <summary>
        /// Only word 0 of the drive block is read or written. Values outside the 16-bit range lose
        /// their upper bits on set.
        /// </summary>
        public int Param_RefResolution
        {
            get { return this.GetDriveParameter(ADDR_DRIVE.Addr_REF_Res0); }
            set { this.SetDriveParameter(ADDR_DRIVE.Addr_REF_Res0, value); }
        }

        /// <summary>
        /// Under and Over share one word, so setting one re-reads the word first to keep the other
        /// byte intact.
        /// </summary>
        public UInt16 Param_InputUnderVoltageAlarmLevel
        {
            get { return DriveInputVoltageAlarm.Under; }
            set { DRIVE_INPUTVOLTAGEALARM alarm = this.DriveInputVoltageAlarm; alarm.Under = value; this.DriveInputVoltageAlarm = alarm; }

        }

        public UInt16 Param_InputOverVoltageAlarmLevel
        {
            get { return DriveInputVoltageAlarm.Over; }
            set { DRIVE_INPUTVOLTAGEALARM alarm = this.DriveInputVoltageAlarm; alarm.Over = value; this.DriveInputVoltageAlarm = alarm; }
        }

        public UInt16 Param_MotorUnderVoltageAlarmLevel
        {
            get { return DriveMotorVoltageAlarm.Under; }
            set { DRIVE_MOTORVOLTAGEALARM alarm = this.DriveMotorVoltageAlarm; alarm.Under = value; this.DriveMotorVoltageAlarm = alarm; }
        }

        public UInt16 Param_MotorOverVoltageAlarmLevel
        {
            get { return DriveMotorVoltageAlarm.Over; }
            set { DRIVE_MOTORVOLTAGEALARM alarm = this.DriveMotorVoltageAlarm; alarm.Over = value; this.DriveMotorVoltageAlarm = alarm; }
        }

        public UInt16 Param_MotorVoltage
        {
            get { return this.DriveFlag.MotorVoltage; }
            set { DRIVE_FLAG flag = this.DriveFlag; flag.MotorVoltage = value; this.DriveFlag = flag; }
        }

        public UInt16 Param_BoostCurrent
        {
            get { return this.DriveFlag.BoostCurrent; }
            set { DRIVE_FLAG flag = this.DriveFlag; flag.BoostCurrent = value; this.DriveFlag = flag; }
        }

        public UInt16 Param_PosReturnInSVON
        {
            get { return this.DriveFlag.PosReturnServoOn; }
            set { DRIVE_FLAG flag = this.DriveFlag; flag.PosReturnServoOn = value; this.DriveFlag = flag; }
        }

        public UInt16 Param_PosControlGain
        {
            get { return this.DriveSwitches.PosControlGain; }
            set { DRIVE_SWITCHES switches = this.DriveSwitches; switches.PosControlGain = value; this.DriveSwitches = switches; }
        }

        /// <summary>
        /// Plain 16-bit drive entries need no bit packing and go straight to GetDriveParameter and
        /// SetDriveParameter.
        /// </summary>
        public int Param_BackEMF
        {
            get { return this.GetDriveParameter(ADDR_DRIVE.Addr_BEMFCntrlLevel); }
            set { this.SetDriveParameter(ADDR_DRIVE.Addr_BEMFCntrlLevel, value); }
        }

        public UInt16 Param_InPosWindow
        {
            get { return this.DriveFlag2.InPositionWindowMultiply; }
            set { DRIVE_FLAG2 flag2 = this.DriveFlag2; flag2.InPositionWindowMultiply = value; this.DriveFlag2 = flag2; }
        }

        public UInt16 Param_PosLoopSampling
        {
            get { return this.DriveFlag2.PositionLoopSamplingTime; }
            set { DRIVE_FLAG2 flag2 = this.DriveFlag2; flag2.PositionLoopSamplingTime = value; this.DriveFlag2 = flag2; }
        }

        public int Param_TemperatureLimit
        {
            get { return this.GetDriveParameter(ADDR_DRIVE.Addr_OverTempLimit); }
            set { this.SetDriveParameter(ADDR_DRIVE.Addr_OverTempLimit, value); }
        }

        public UInt16 Param_SemiClosed
        {
            get { return this.DriveFlag4.SemiClosed; }
            set { DRIVE_FLAG4 flag4 = this.DriveFlag4; flag4.SemiClosed = value; this.DriveFlag4 = flag4; }
        }

        /// <summary>
        /// Motor block entry Addr_BoostAccDec, read and written as a signed 16-bit word.
        /// </summary>
        public int Param_BoostAccel
        {
            get { return this.GetMotorParameter(ADDR_MOTOR.Addr_BoostAccDec); }
            set { this.SetMotorParameter(ADDR_MOTOR.Addr_BoostAccDec, value); }
        }
        #endregion
    }
};
