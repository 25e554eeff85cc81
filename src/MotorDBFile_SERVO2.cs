/*
 * Reads and writes the line-based servo parameter text format. In it, a MAD<n> line selects an
 * address, each following MDA<n> line writes a value to that address, and [END] closes the file.
 * LoadFile trims lines, drops blank ones and hands the rest to Analyze, which builds WRITE
 * commands. CmdList and Loaded change only when Analyze succeeds. ExportToFile writes a loaded
 * list back in the same format, so its output loads again to the same address/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace MotorDB
{
	/// <summary>
	/// MotorDBファイルを解析し、Download機能に必要な情報のみで構成したファイルを出力する機能
	/// </summary>
	public class MotorDBFile_SERVO2 : IMotorDBFile
	{
		#region Fields
		private const string KEYWORD_MAD = "MAD";//アドレス設定
		private const string KEYWORD_MDA = "MDA";//アドレスに値を設定
		private const string KEYWORD_END_OF_FILE = "[END]";//ファイルエンド
		#endregion

		#region Constructor
		public MotorDBFile_SERVO2()
		{
			this.Loaded = false;
			this.CmdList = new List<MOTORDB_DATA>();
			this.FileVersion = "";
			this.FileVersionNumber = null;
		}
		#endregion

		#region IMotorDBFile Member implementation
		/// <summary>
		/// MotorDBファイルを読み込む
		/// </summary>
		/// <param name="sfilepathname">MotorDBファイルパス</param>
		public DOWNLOAD_RESULT LoadFile(string sfilepathname)
		{
			DOWNLOAD_RESULT rtn = DOWNLOAD_RESULT.FILEOPEN;
			if (!File.Exists(sfilepathname))
			{
				rtn = DOWNLOAD_RESULT.FILEOPEN;
			}
			else
			{
				// Zero lines gives FILEOPEN, while lines that are all blank give WRONGFILE.
				string[] lstLines = File.ReadAllLines(sfilepathname);
                if (lstLines.Length == 0)
                {
                    rtn = DOWNLOAD_RESULT.FILEOPEN;
				}
				else
				{
					List<string> lstMotorDBLines = new List<string>();
					//List<string>に1文字以上の文字列を格納する
					for (int i = 0; i < lstLines.Length; i++)
					{
						string sline = lstLines[i].Trim();
						if (sline.Length > 0)	//スペース等しか含まない行は対象外
						{
							lstMotorDBLines.Add(sline);
						}
					}
					if (lstMotorDBLines.Count > 0)	//1行以上の文字を含む場合
					{
						List<MOTORDB_DATA> cmdlist;
						// Analyze may remove the first entry of this list when it treats that line
						// as a header.
						rtn = Analyze(lstMotorDBLines, out cmdlist);
						if (rtn == DOWNLOAD_RESULT.SUCCESS)
						{
							this.CmdList = cmdlist;
							this.Loaded = true;
							rtn = DOWNLOAD_RESULT.SUCCESS;
						}
					}
					else
					{
						rtn = DOWNLOAD_RESULT.WRONGFILE;
					}
				}
			}

			return rtn;
		}

		/// <summary>
		/// MotorDBファイルに保存する
		/// </summary>
		public bool ExportToFile(string sfilepathname)
		{
            // Only a list produced by a successful load can be exported; otherwise nothing is
            // written.
            if (!Loaded)
            {
                return false;
            }

            // Opens with append false, so an existing file is replaced. This open is outside the
            // try blocks, so an error here reaches the caller as an exception rather than false.
            using (StreamWriter sw = new StreamWriter(sfilepathname, false))
            {
                // Every command is written as an address/value pair with a blank line after each
                // line. For example, address 12 with value -5 gives MAD12, a blank line, MDA-5 and
                // a blank line; the blank lines are dropped again when loading.
                foreach (MOTORDB_DATA cmd in CmdList)
                {
                    // アドレス
                    try
                    {
                        sw.WriteLine(string.Format("{0}{1}", KEYWORD_MAD, cmd.Address));
                        sw.WriteLine();
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                    // 値
                    try
                    {
                        sw.WriteLine(string.Format("{0}{1}", KEYWORD_MDA, cmd.Value));
                        sw.WriteLine ();
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                // ファイルの最後の文字列を書き出し
                try
                {
                    // The closing marker makes Analyze stop at this line when the file is loaded
                    // again.
                    sw.WriteLine (KEYWORD_END_OF_FILE);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
		}

		public static bool Verify(string sfilepathname)
		{
			MotorDBFile_SERVO2 fileDLX = new MotorDBFile_SERVO2();
			return fileDLX.LoadFile(sfilepathname) == DOWNLOAD_RESULT.SUCCESS;
		}
		#endregion

		/// <summary>
		/// 文字列解析機能
		/// </summary>
		/// <param name="lstMotorDBLines">MotorDBから作られた文字列のリスト</param>
		/// <returns>SUCCESS=正常に解析できた場合</returns>
		private DOWNLOAD_RESULT Analyze(List<string> lstMotorDBLines, out List<MOTORDB_DATA> cmdlist)
		{
			cmdlist = new List<MOTORDB_DATA>();

			if (lstMotorDBLines.Count <= 0) return DOWNLOAD_RESULT.FILEOPEN;

			// 0xFFFF is the address used by any MDA that comes before the first MAD.
			UInt16 mad = 0xFFFF;
			uint cnt_success = 0;
            uint cnt_fail = 0;

			// Each line must end in MAD with digits, MDA with an optional minus sign and digits,
			// or [END], ignoring case. Groups 1-2, 3-4 and 5 hold the keyword and number of each
			// form.
			string sregpattern = "(mad)(\\d+)$|(mda)(-?\\d+)$|(\\[END\\])$";
            Regex reg = new Regex(sregpattern, RegexOptions.IgnoreCase);

            // A first line that fits none of the forms is taken as a header and dropped; a
            // non-matching line anywhere later fails the whole file with FILEVERIFY.
            if (!reg.Match(lstMotorDBLines[0]).Success)
            {
                lstMotorDBLines.RemoveAt(0);
            }

			foreach (string sline in lstMotorDBLines)
			{
				Match m = reg.Match(sline);

				if (!m.Success)  //正規表現が一致しないならエラー
				{
                    return DOWNLOAD_RESULT.FILEVERIFY;
				}
                else
                {
                    if (KEYWORD_MAD.Equals(m.Groups[1].Value, StringComparison.CurrentCultureIgnoreCase) == true)
                    {
                        cnt_success++;
                        uint tmp;
                        // The digits are parsed as a 32-bit value and must also fit 16 bits. So
                        // MAD65535 is accepted, while MAD65536 or a digit string too long for 32
                        // bits gives FILEVERIFY.
                        if (UInt32.TryParse(m.Groups[2].Value, out tmp) == true)
                        {
                            if (0x0000 <= tmp && tmp <= 0xffff)
                            {
                                mad = (UInt16)tmp;
                            }
                            else
                            {
                                return DOWNLOAD_RESULT.FILEVERIFY;
                            }
                        }
                        else
                        {
                            return DOWNLOAD_RESULT.FILEVERIFY;
                        }
                    }
                    else if (KEYWORD_MDA.Equals(m.Groups[3].Value, StringComparison.CurrentCultureIgnoreCase) == true)
                    {
                        cnt_success++;
                        int data;
                        if (int.TryParse(m.Groups[4].Value, out data) == true)
                        {
                            // Writes use the address of the latest MAD, so MAD12, MDA-5, MDA7
                            // gives two writes to address 12.
                            cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.WRITE, mad, data));
                        }
                        else
                        {
                            return DOWNLOAD_RESULT.FILEVERIFY;
                        }
                    }
                    else if (KEYWORD_END_OF_FILE.Equals(m.Groups[5].Value, StringComparison.CurrentCultureIgnoreCase) == true)
                    {
                        cnt_success++;
                        // Lines after [END] are never read, even if they would not match the
                        // pattern.
                        break;
                    }
                    else
                    {
                        cnt_fail++;
                    }
                }
			}

            // A file whose only line was a dropped header leaves both counts at 0 and gives
            // WRONGFILE.
            if (cnt_success <= cnt_fail) return DOWNLOAD_RESULT.WRONGFILE;

			return DOWNLOAD_RESULT.SUCCESS;
		}

		#region Properties
		/// <summary>
		/// MotorDBファイルの読み込みが成功しているか
		/// </summary>
		public bool Loaded { get; private set; }

		/// <summary>
		/// Mootr DBファイルのタイプ
		/// </summary>
		public MOTORDBFILETYPE FileType { get { return MOTORDBFILETYPE.SERVO2; } }

		/// <summary>
		/// MotorDBファイルの解析結果のコマンドリスト
		/// </summary>
		public List<MOTORDB_DATA> CmdList { get; private set; }
		/// <summary>
		/// MotorDBファイルの説明文に記載されているそのMotorDBファイルのバージョン
		/// </summary>
		public string FileVersion { get; private set; }
		/// <summary>
		/// MotorDBファイルの説明文に記載されているそのMotorDBファイルの数値型のバージョン
		/// </summary>
		public byte[] FileVersionNumber { get; private set; }
		#endregion
	}
}
