/*
 * Reads a JSON motor parameter file and sets the drive family from Info.Product_Type. When
 * Info.JSON_Ver is exactly "1.0.0", it also turns the Operations array into write commands.
 * LoadFile does the file checks and the dispatch, and LoadFileVer100 builds the command list. Only
 * a successful parse replaces CmdList and sets Loaded. Verify runs the same load on a throwaway
 * instance, so it leaves no state behind. FileVersion and FileVersionNumber are never filled in
 * here and keep their constructor values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MotorDB
{
	public class MotorDBFile_json : IMotorDBFile
	{
		#region Fields
		public const string FILE_EXTENSION = "json";//jsonファイルの拡張子
		#endregion

		#region Constructor
		/// <summary>
		/// Starts unloaded with an empty command list, so CmdList is never null before a load.
		/// </summary>
		public MotorDBFile_json()
		{
			this.Loaded = false;
			this.FileType = MOTORDBFILETYPE.EMPTY;
			this.CmdList = new List<MOTORDB_DATA>();
			this.FileVersion = "";
			this.FileVersionNumber = null;
		}

		/// <summary>
		/// Same initial state as the default constructor, except that FileType starts as POS until
		/// a load overwrites it.
		/// </summary>
		public MotorDBFile_json(MotorDBPOS device)
		{
			this.Loaded = false;
			this.FileType = MOTORDBFILETYPE.POS;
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
			// Stays FILEOPEN for a missing or unparseable file and for any JSON_Ver other than
			// "1.0.0", since only that exact version reaches the parser.
			DOWNLOAD_RESULT rtn = DOWNLOAD_RESULT.FILEOPEN;
			if (!File.Exists(sfilepathname))
			{
				rtn = DOWNLOAD_RESULT.FILEOPEN;
			}
			else
			{
				JsonTextReader reader = null;
				JToken doc;
				try
				{
					reader = new JsonTextReader(new StreamReader(sfilepathname));
					doc = JToken.ReadFrom(reader);
				}
				catch (Exception)
				{
					return rtn;
				}
				finally
				{
					// The document is read whole, so the file is closed whether or not it parsed.
					reader?.Close();
				}
				JToken oInfo = doc.SelectToken("Info");
				string product_type = oInfo?.Value<string>("Product_Type") ?? "";
				string json_vesion = oInfo?.Value<string>("JSON_Ver") ?? "";

				// Product type is compared ignoring case, and an unrecognised or missing value still
				// goes on to parsing with FileType UNKNOWN; a missing Info or JSON_Ver stays FILEOPEN.
				if (product_type.Equals("Ezi-SERVO", StringComparison.CurrentCultureIgnoreCase))
                {
					this.FileType = MOTORDBFILETYPE.SERVO;
				}
				else if (product_type.Equals("Ezi-STEP", StringComparison.CurrentCultureIgnoreCase))
                {
					this.FileType = MOTORDBFILETYPE.STEP;
				}
				else if (product_type.Equals("Ezi-SERVO2", StringComparison.CurrentCultureIgnoreCase))
				{
					this.FileType = MOTORDBFILETYPE.SERVO2;
				}
				else if (product_type.Equals("Ezi-POS", StringComparison.CurrentCultureIgnoreCase))
				{
					this.FileType = MOTORDBFILETYPE.POS;
				}
				else if (product_type.Equals("Ezi-SPEED", StringComparison.CurrentCultureIgnoreCase))
				{
					this.FileType = MOTORDBFILETYPE.SPEED;
				}
				else
				{
					this.FileType = MOTORDBFILETYPE.UNKNOWN;
				}

				if (json_vesion.Equals("1.0.0"))
				{
					List<MOTORDB_DATA> cmdlist;
					rtn = LoadFileVer100(doc, out cmdlist);
					// A failed parse leaves the previous CmdList and Loaded untouched; FileType
					// has already been overwritten above.
					if (rtn == DOWNLOAD_RESULT.SUCCESS)
					{
						if (cmdlist.Count > 0)
						{
							this.CmdList = cmdlist;
							this.Loaded = true;
						}
					}
				}
			}

			return rtn;
		}

		public bool ExportToFile(string sfilepathname)
		{
			return true;
		}

		public static bool Verify(string sfilepathname)
		{
			MotorDBFile_json fileDLX = new MotorDBFile_json();
			return fileDLX.LoadFile(sfilepathname) == DOWNLOAD_RESULT.SUCCESS;
		}
		#endregion

        #region Methods for Ver1.0.0
        /// <summary>
        /// ファイルバージョン1.0.0の解析
        /// </summary>
        /// <param name="tokenDoc">jsonファイルの内容</param>
        /// <returns>SUCCESS=正常に解析できた場合</returns>
        private DOWNLOAD_RESULT LoadFileVer100(JToken tokenDoc, out List<MOTORDB_DATA> cmdlist)
        {
            cmdlist = new List<MOTORDB_DATA>();

            if (tokenDoc == null) return DOWNLOAD_RESULT.FILEOPEN;

            uint cnt_success = 0;
            uint cnt_fail = 0;
            var operations = tokenDoc.SelectToken("Operations") ?? new JArray();
            // Each operation is read by its Operation, Index and Data values; Data is read as a
            // long and narrowed to int.
            foreach (JToken oOpe in operations)
            { 
                string str_ope = oOpe.Value<string>("Operation");
                UInt16 index = oOpe.Value<UInt16>("Index");
                int data = (int)oOpe.Value<long>("Data");

                if (str_ope.Equals("MDA"))
                {
                    cnt_success++;
                    cmdlist.Add(new MOTORDB_DATA(MOTORDB_CMD.WRITE, index, data));
                }
                else
                {
                    cnt_fail++;
                    continue;
                }    
            }

            // Operations other than MDA are skipped but counted, and the file is rejected unless
            // MDA entries outnumber them. For example, 3 MDA and 3 others gives WRONGFILE, and an
            // empty or missing Operations array gives 0 <= 0, also WRONGFILE.
            if (cnt_success <= cnt_fail) return DOWNLOAD_RESULT.WRONGFILE;

            return DOWNLOAD_RESULT.SUCCESS;
        }
        #endregion

        #region Properties
        /// <summary>
        /// MotorDBファイルの読み込みが成功しているか
        /// </summary>
        public bool Loaded { get; private set; }

		/// <summary>
		/// Mootr DBファイルのタイプ
		/// </summary>
		public MOTORDBFILETYPE FileType { get; private set; }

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
