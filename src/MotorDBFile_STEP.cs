/*
 * Parses the space-separated stepper parameter text format into write and control commands.
 * LoadFile trims lines and drops blank ones. Analyze then checks for an optional version header
 * and reads every remaining line token by token. An MA token with an address arms exactly one
 * following MD token, which becomes a WRITE. RA, LD, LP, SP and TN become control commands with
 * address and value 0. CmdList and Loaded change only on success, but FileVersion and
 * FileVersionNumber are set from the header even when the load later fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace MotorDB
{
	/// <summary>
	/// MotorDBファイルを解析する機能
	/// </summary>
	public class MotorDBFile_STEP : IMotorDBFile
	{
		#region Constructor
		/// <summary>
		/// FileVersionNumber starts as three zero bytes, which is what callers see when the header
		/// carries no parseable version.
		/// </summary>
		public MotorDBFile_STEP()
		{
			this.Loaded = false;
			this.CmdList = new List<MOTORDB_DATA>();
			this.FileVersion = "";
			this.FileVersionNumber = new byte[3];
		}
		#endregion

		#region IMotorDBFile Member implementation
		#region Static Fields
		private const string STRING_VREZISTEP = "VREzi-Step";	// 旧フォーマット：E-8XXX-4O、E-4XXXシリーズ用ファイル
		private const string STRING_EZISTEP = "Ezi-Step";		// 新フォーマット：既存全MotorのファームウェアのMotorDBの1行目
		/// <summary>
		/// Group 1 is the product word, group 2 the winding type, group 3 the word Version, and
		/// group 4 the dotted number, which is at least three characters and ends in a digit.
		/// </summary>
		private const string PATTERN_VERSION = @"^(VREzi-Step|Ezi-Step)\s(Unipolar|Bipolar)\s(Version)\s([\d.]{2,}\d)";
		#endregion
		/// <summary>
		/// MotorDBファイルを読み込む
		/// </summary>
		/// <param name="sfilepathname">MotorDBファイルパス</param>
		public DOWNLOAD_RESULT LoadFile(string sfilepathname)
		{
			DOWNLOAD_RESULT rtn = DOWNLOAD_RESULT.FILEOPEN;
            // No existence check is made here, so a missing file raises the exception from
            // File.ReadAllLines to the caller.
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
                // Lines that are all blank give WRONGFILE rather than FILEOPEN.
                if (lstMotorDBLines.Count > 0)	//1行以上の文字を含む場合
                {
                    List<MOTORDB_DATA> cmdlist;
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
			return rtn;
		}

		public bool ExportToFile(string sfilepathname)
		{
			// Nothing is written for this format, and the call always reports failure.
			return false;
		}

		public static bool Verify(string sfilepathname)
		{
			MotorDBFile_STEP fileDLX = new MotorDBFile_STEP();
			return fileDLX.LoadFile(sfilepathname) == DOWNLOAD_RESULT.SUCCESS;
		}
		#endregion

		#region Static Fields
		private const string KEYWORD_ADDRESS = "MA";		//アドレス設定
		private const string KEYWORD_DATA = "MD";			//アドレスに値を設定
		private const string KEYWORD_ALARMRESET = "RA";		//アラームリセット
		private const string KEYWORD_LOAD_DEFAULT = "LD";	//工場出荷状態読み出し
		private const string KEYWORD_LOAD_PARAM = "LP";		//保存パラメータ読み出し
		private const string KEYWORD_SAVE_PARAM = "SP";		//パラメータ保存
		private const string KEYWORD_TUNING = "TN";			//オートチューニング実行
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

			UInt16 ma = 0xFFFF;
			uint cnt_success = 0;
            uint cnt_fail = 0;
			// Set by a valid MA and cleared by the MD that uses it. It carries across lines, so an
			// MA on one line and an MD on the next still pair up.
			bool bdataAllow = false;

            // 1行目の /VREzi-Step/EziStep の文字列を行解析
            //  Ezi-*** で始まる文字列の場合は、バージョン情報を取得する
            //  Ezi-***で始まる文字列ではない場合は、strMotorDBLines[0] も解析対象に含める

            string strVersion = lstMotorDBLines[0];
            if (strVersion.StartsWith(STRING_VREZISTEP, StringComparison.CurrentCultureIgnoreCase) ||
                strVersion.StartsWith(STRING_EZISTEP, StringComparison.CurrentCultureIgnoreCase))
            {
                lstMotorDBLines.RemoveAt(0);
				cnt_success++;

				// バージョンを含む行をパターンマッチ
				Match m = Regex.Match(strVersion.Substring(strVersion.IndexOf(STRING_EZISTEP, StringComparison.CurrentCultureIgnoreCase)), PATTERN_VERSION, RegexOptions.IgnoreCase);
                if (m.Success == true)
                {
                    string[] bytes_version = m.Groups[4].Value.Split('.');
                    byte t1, t2, t3;
                    // For example, Ezi-Step Bipolar Version 2.10.5 sets FileVersion to that text
                    // and FileVersionNumber to 2, 10, 5. Fewer than three parts or a part above 255
                    // leaves both unchanged, though the header still counts as a success.
                    if (bytes_version.Length >= 3
                        && byte.TryParse(bytes_version[0], out t1) == true
                        && byte.TryParse(bytes_version[1], out t2) == true
                        && byte.TryParse(bytes_version[2], out t3) == true)
                    {
						FileVersion = string.Format("{0} {1} {2} {3}", m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value);
						FileVersionNumber[0] = t1;
						FileVersionNumber[1] = t2;
						FileVersionNumber[2] = t3;
					}
					cnt_success++;
				}
                else
                {
                    cnt_fail++;
                }
            }

			//行解析
			foreach (string sline in lstMotorDBLines)
			{
				//分割
				string[] lstSentenses = sline.Split(new char[] { ' ', '\t' });
				// i is advanced inside the body, because MA and MD also consume the token after
				// them as their argument.
				for (int i = 0; i < lstSentenses.Length; )
				{
					string sentence = lstSentenses[i++];
					// A token starting with // ends the rest of the line, so later keywords on
					// that line are ignored.
					if (sentence.StartsWith("//")) break;//行末コメントを読んだら解析を途中でやめる

					if (sentence.Equals(KEYWORD_ADDRESS, StringComparison.CurrentCultureIgnoreCase))
					{
						//アドレス設定
						cnt_success++;
						if (i < lstSentenses.Length && UInt16.TryParse(lstSentenses[i], out ma))
						{
							i++;
							// Addresses of 0x88 (136) and above are rejected; a missing or
							// non-numeric argument also gives FILEVERIFY.
							if (ma >= 0x88) return DOWNLOAD_RESULT.FILEVERIFY;
							bdataAllow = true;
						}
						else
						{
							return DOWNLOAD_RESULT.FILEVERIFY;
						}
					}
					else if (sentence.Equals(KEYWORD_DATA, StringComparison.CurrentCultureIgnoreCase))
					{
						//アドレスのデータ設定
						cnt_success++;
						int md;
						if (i < lstSentenses.Length && int.TryParse(lstSentenses[i], out md))
						{
							i++;
							// An MD without a pending MA fails the file. For example, MA 10 MD 300
							// MD 5 yields one write of 300 to address 10 and then FILEVERIFY.
							if (bdataAllow)
							{
								cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.WRITE, ma, md));
								bdataAllow = false;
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
					else if (sentence.Equals(KEYWORD_ALARMRESET, StringComparison.CurrentCultureIgnoreCase))
					{
						//アラームリセット
						cnt_success++;
						cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.ALARMRESET, 0, 0));
					}
					else if (sentence.Equals(KEYWORD_LOAD_DEFAULT, StringComparison.CurrentCultureIgnoreCase))
					{
						//工場出荷状態読み出し
						cnt_success++;
						cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.SET_DEFAULT, 0, 0));
					}
					else if (sentence.Equals(KEYWORD_LOAD_PARAM, StringComparison.CurrentCultureIgnoreCase))
					{
						//保存パラメータ読み出し
						cnt_success++;
						cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.LOAD_PARAM, 0, 0));
					}
					else if (sentence.Equals(KEYWORD_SAVE_PARAM, StringComparison.CurrentCultureIgnoreCase))
					{
						//パラメータ保存
						cnt_success++;
						cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.SAVE_PARAM, 0, 0));
					}
					else if (sentence.Equals(KEYWORD_TUNING, StringComparison.CurrentCultureIgnoreCase))
					{
						//オートチューニング実行
						cnt_success++;
						cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.TUNING_DETECT, 0, 0));
					}
					else
					{
						// Empty tokens left by repeated spaces or tabs are not counted; any other
						// unknown word counts as a failure.
						if (0 < sentence.Length)
						{
							cnt_fail++;
						}
					}
				}
			}

			// Each keyword counts once and its argument is not counted separately. So MA 3 MD 7
			// foo bar gives 2 successes and 2 failures and is rejected as WRONGFILE.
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
		public MOTORDBFILETYPE FileType { get { return MOTORDBFILETYPE.STEP; } }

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
