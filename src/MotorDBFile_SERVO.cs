/*
 * Validates a servo motor database text file and turns it into an ordered list of memory writes.
 * LoadFile reads the file, drops blank lines and hands the trimmed rest to Analyze, which walks
 * them once. An address line sets a running start address, each write line emits a WRITE record at
 * that address and advances it, an end marker stops the scan, and the first product header line
 * supplies the version. Only a SUCCESS result replaces CmdList and sets Loaded. Verify runs the
 * same load on a scratch instance to give a yes or no answer.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using NLog;

namespace MotorDB
{
    /// <summary>
    /// 모터 DB 파일
    /// </summary>
    public class MotorDBFile_SERVO : IMotorDBFile
    {
        #region 상수 정의
        /// <summary>
        /// 서보 제품 헤더 문자열
        /// </summary>
        private const string STRING_EZISERVO = "Ezi-Servo";
        private const string STRING_ASERVO = "A-Servo";
        private const string STRING_SSERVO = "S-Servo";

        /// <summary>
        /// 모타DB 파일 버전 추출하기위한 정규식 표현
        /// </summary>
        private const string PATTERN_VERSION = @"^(" + STRING_EZISERVO + "|" + STRING_SSERVO + "|" + STRING_ASERVO + @")\s(Unipolar|Bipolar)\s(ver.)([\d.]{3,})";
        public const ushort MAX_DRIVE_PARAMS = 30;
        public const ushort MAX_MOTOR_PARAMS = 20;
        public const ushort MAX_ENCODER_PARAMS = 33;

        /// <summary>
        /// 쓰기 명령을 위한 키워드
        /// </summary>
        private const string KEYWORD_WRITEMEMORY = @"wm";

        /// <summary>
        /// 시작지점 어드레스 설정을 위한 키워드
        /// </summary>
        private const string KEYWORD_SETADDRESS = @"sa";

        /// <summary>
        /// Carriage Return을 위한 키워드
        /// </summary>
        private const string KEYWORD_CARRIAGE_RETURN = @"cr";

        /// <summary>
        /// 축번호 설정을 위한 키워드
        /// </summary>
        private const string KEYWORD_MOTOR_NO = "mn";

        /// <summary>
        /// 파일의 마지막을 의미하는 키워드
        /// </summary>
        private const string KEYWORD_END_OF_FILE = "[END]";
        #endregion

        #region 생성자
        /// <summary>
        /// 생성자
        /// </summary>
        public MotorDBFile_SERVO()
        {
            //공통부 초기화
            Loaded = false;
            CmdList = new List<MOTORDB_DATA>();

            FileVersion = string.Empty;
            // The three version bytes keep their initial values until Analyze reads a header whose
            // version parses; they are then filled in place, not replaced.
            FileVersionNumber  = new byte[3];
        }
        #endregion 

        #region 프로퍼티
        /// <summary>
        /// 파일로딩 완료여부
        /// </summary>
        public bool Loaded
        {
            // Set true only by a successful LoadFile; nothing in this class sets it back to false,
            // so a later failed load leaves it true.
            get;
            private set;
        }

        /// <summary>
        /// 파일 형태
        /// </summary>
        public MOTORDBFILETYPE FileType
        {
            get { return MOTORDBFILETYPE.SERVO; }
        }

        /// <summary>
        /// DB파일에서 명령어 리스트
        /// </summary>
        public List<MOTORDB_DATA> CmdList { get; private set; }

        /// <summary>
        /// 파일의 버전
        /// </summary>
        public string FileVersion { get; private set; }

        /// <summary>
        /// 파일의 버전 숫자로서, A,B,C를 각각 1바이트로 표기.
        /// ex) A.B.C = {A, B, C}
        /// </summary>
        public byte[] FileVersionNumber { get; private set; }
        #endregion

        #region 메서드
        /// <summary>
        /// 모터DB 파일을 로딩한다
        /// </summary>
        /// <param name="sfilepathname">모터DB 파일 명</param>
        /// <returns>로딩 결과</returns>
        public DOWNLOAD_RESULT LoadFile(string sfilepathname)
        {
            DOWNLOAD_RESULT result = DOWNLOAD_RESULT.FILEOPEN;

            // File.ReadAllLines throws for a missing or unreadable file; nothing here catches it,
            // so such errors reach the caller instead of becoming a result code.
            string[] totalLines = File.ReadAllLines(sfilepathname);
            if (totalLines.Length == 0)
            {
                result = DOWNLOAD_RESULT.FILEOPEN;
            }
            else
            {
                List<string> recordedLines = new List<string>();
                //공백라인 제외한, 라인만 필터한다.
                for (int i = 0; i < totalLines.Length; i++)
                {
                    string trimLine = totalLines[i].Trim();
                    if (trimLine.Length > 0)
                    {
                        recordedLines.Add(trimLine);
                    }
                }

                if (recordedLines.Count <= 0)
                {
                    result = DOWNLOAD_RESULT.WRONGFILE;
                }
                else
                {
                    List<MOTORDB_DATA> lstCmds;
                    // Analyze writes FileVersion and FileVersionNumber straight onto this
                    // instance, so a header's version can be stored even when the result is not
                    // SUCCESS; CmdList and Loaded change only below.
                    result = this.Analyze(recordedLines, out lstCmds);
                    if (result == DOWNLOAD_RESULT.SUCCESS)
                    {
                        this.CmdList = lstCmds;
                        this.Loaded = true;
                        result = DOWNLOAD_RESULT.SUCCESS;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 사용하지 않음.
        /// </summary>
        /// <param name="sfilepathname">파일저장 경로 포함 파일명</param>
        /// <returns>항상 false</returns>
        public bool ExportToFile(string sfilepathname)
        {
            return false;
        }

        /// <summary>
        /// DB파일이 유효한지 검사한다
        /// </summary>
        /// <param name="sfilepathname">DB파일의 경로 포함 파일명</param>
        /// <returns>유효할 경우 true, 아니면 false</returns>
        public static bool Verify(string sfilepathname)
        {
            bool result = false;
            var dbfile = new MotorDBFile_SERVO();
            // Any result other than SUCCESS gives false; exceptions from reading the file are not
            // caught here.
            if (dbfile.LoadFile(sfilepathname) == DOWNLOAD_RESULT.SUCCESS)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// MotorDB파일을 읽음
        /// </summary>
        /// <param name="lstMotorDBLines">모터DB 파일의 라인 리스트 데이터</param>
        /// <param name="cmdlist">모터DB 명령 리스트 데이터</param>
        /// <returns>로딩성공 여부</returns>
        private DOWNLOAD_RESULT Analyze(List<string> lstMotorDBLines, out List<MOTORDB_DATA> cmdlist)
        {
            //초기화
            cmdlist = new List<MOTORDB_DATA>();
            if (lstMotorDBLines.Count <= 0)
            {
                return DOWNLOAD_RESULT.FILEOPEN;
            }

            // Starts at ushort.MaxValue as a marker for no address yet, so a write line that comes
            // before any address line fails the check below with FILEVERIFY.
            ushort nStartAdd = 0xffff;
            uint nLineTotalCnt = 0;
            uint nLineHeaderCnt = 0;
            bool bHeaderSec = false;

            foreach (var line in lstMotorDBLines)
            {
                #region 쓰기 명령 const KEYWORD_WRITEMEMORY = @"wm";
                // Keywords are tested in this order with case-insensitive matching, so 'WM5'
                // counts as a write. The text after the two keyword characters goes to
                // int.TryParse, which allows surrounding spaces and a sign, so 'wm -5' gives -5.
                if (line.StartsWith(KEYWORD_WRITEMEMORY, StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    nLineTotalCnt++;

                    int nVal;
                    if (!int.TryParse(line.Substring(2), out nVal))
                        return DOWNLOAD_RESULT.FILEVERIFY;
                    if (nStartAdd >= ushort.MaxValue)
                        return DOWNLOAD_RESULT.FILEVERIFY;

                    // Trace: 'sa100', 'wm5', 'wm7' yields WRITE(100,5) then WRITE(101,7), because
                    // the address rises by one after each write.
                    cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.WRITE, nStartAdd, nVal));

                    if (nStartAdd < ushort.MaxValue)
                    {
                        nStartAdd++;
                    }
                    else
                    {
                        return DOWNLOAD_RESULT.FILEVERIFY;
                    }
                }
                #endregion
                #region 시작지점 어드레스 설정을 위한 키워드 const KEYWORD_SETADDRESS = @"sa";
                else if (line.StartsWith(KEYWORD_SETADDRESS, StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    nLineTotalCnt++;

                    int nStartVal;
                    if (!int.TryParse(line.Substring(2), out nStartVal))
                        return DOWNLOAD_RESULT.FILEVERIFY;
                    // Accepted addresses run from 0 to 65534; 65535 is refused because it marks no
                    // address. After a write at 65534 the address becomes 65535, so any further
                    // write fails until a new address line appears.
                    if (nStartVal < 0 || nStartVal >= ushort.MaxValue)
                        return DOWNLOAD_RESULT.FILEVERIFY;

                    nStartAdd = (ushort)nStartVal;
                }
                #endregion
                #region Carriage Return을 위한 키워드 const KEYWORD_CARRIAGE_RETURN = @"cr";
                else if (line.Equals(KEYWORD_CARRIAGE_RETURN, StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    nLineTotalCnt++;
                }
                #endregion
                #region 파일의 마지막을 의미하는 키워드 const KEYWORD_END_OF_FILE = "[END]";
                else if (line.Equals(KEYWORD_END_OF_FILE, StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    nLineTotalCnt++;
                    // Lines after the end marker are not counted at all, so they cannot push the
                    // file below the ratio check at the end.
                    break;      //해더, 쓰고, 시작 명령 이외에 이명령 이후로는 검증하지 않음.
                }
                #endregion
                #region 서보 제품 헤더 const STRING_EZISERVO, const STRING_ASERVO, const STRING_SSERVO, const PATTERN_VERSION
                else if (line.StartsWith(STRING_EZISERVO, StringComparison.CurrentCultureIgnoreCase)
                    || line.StartsWith(STRING_ASERVO, StringComparison.CurrentCultureIgnoreCase)
                    || line.StartsWith(STRING_SSERVO, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Only the first header line is parsed and counted as recognised; any later
                    // header line is counted with the unrecognised lines.
                    if (!bHeaderSec)
                    {
                        nLineTotalCnt++;
                        bHeaderSec = true;

                        // The pattern needs a header name, a space, Unipolar or Bipolar, a space,
                        // 'ver' plus any one character, then three or more digits and dots; '...
                        // Bipolar ver.1.2.3' gives group 4 '1.2.3'. A first header that fails the
                        // pattern still counts and does not fail the file, and it also stops later
                        // headers from being parsed.
                        Match m = Regex.Match(line, PATTERN_VERSION, RegexOptions.IgnoreCase);
                        if (m.Success == true)
                        {
                            string[] rawVersion = m.Groups[4].Value.Split('.');
                            byte ma, mi, bu;
                            if (rawVersion.Length >= 3 && byte.TryParse(rawVersion[0], out ma) && byte.TryParse(rawVersion[1], out mi) && byte.TryParse(rawVersion[2], out bu))
                            {
                                FileVersion = string.Format("{0} {1} {2} {3}", m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value);
                                //버전, A.B.C 형태
                                FileVersionNumber[0] = ma;
                                FileVersionNumber[1] = mi;
                                FileVersionNumber[2] = bu;
                            }
                        }
                    }
                    else
                    {
                        nLineHeaderCnt++;
                    }
                }
                #endregion
                else
                {
                    // Any other line, such as free text, is tolerated here but weighs against the
                    // file in the final check.
                    nLineHeaderCnt++;
                }
            }

            // The file passes only when recognised lines outnumber the rest: sa, wm, wm and [END]
            // (4) against 3 other lines succeeds, but 3 against 3 gives WRONGFILE. A file with no
            // write lines can still succeed, leaving an empty command list.
            if (nLineTotalCnt <= nLineHeaderCnt)
            {
                return DOWNLOAD_RESULT.WRONGFILE;
            }

            return DOWNLOAD_RESULT.SUCCESS;
        }
        #endregion
    }
}
