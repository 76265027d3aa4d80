/*
 * Builds the list of folders to show for the current program and URL from the stored folder
 * history, scores each entry, and returns it together with a status bar message and per-group
 * counts. ExtractFolderList fills shared static fields, splits the history into index ranges, and
 * starts SearchFolderHistoryThread workers for all ranges but slot 0, which it scans itself with
 * SearchFolderHistoryRange. Each range call writes scored rows into the shared sflThreadWork array
 * and per-slot counters, which are merged only after every worker has been joined. The merged rows
 * are filtered by score, de-duplicated through two SortFolderList passes, and optionally extended
 * by search-word hits and favorite folders. URL scoring runs through GetUrlMatchPoint, which uses
 * the rule found by SearchUrlRule and prepared by ConvUrlRuleString.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Threading;
using System.Runtime;
using System.Windows.Forms;

namespace f_footmark
{
    public partial class frmFolderList : System.Windows.Forms.Form
    {
        // ===============================================================
		// フォルダリスト抽出処理
		// IN:  int          nListFilter                表示フィルタ 0:すべて 1:URLルール 2:プログラム別 3:お気に入りフォルダ 4:URLのみ
		// IN:  string       sProgramPath               プログラムパス
		// IN:  string       sUrlString                 URL文字列
		// IN:  string       sSearchBoxWord             絞込み検索ボックス入力値
        // IN:  SelectFolderList[] sflFavorite          お気に入りフォルダリスト
        // IN:  bool         bFolderGroupView           フォルダグループ表示 true:表示する false:表示しない
        // IN:  int          nFolderGroupType           フォルダグループ種別 0:フォルダグループ 3:URLドメイン 4:更新日
        // IN:  SelectFolderGroupList[] sfGroup         フォルダタイプグループリスト
        // IN/OUT: SelectFolderList[] sfl               選択フォルダリスト
		// IN:  int          nUrlSearchLevel            URL検索レベル
		// OUT: int          nPrgRegistCount            プログラムが登録済みのフォルダ数
		// OUT: String       sStatusbarMsg              ステータスバーメッセージ
		// IN/OUT: bool      bUrlRule                   URLルール判定 true:する false:しない
		// OUT:  String      sUrlRuleName               URLルール名称
		// OUT: String       sUrlRuleString             URLルール文字列
		// OUT: int          nUrlRuleType               URLルール種別
		// OUT: bool         bUrlRuleUpper              URLルール英大文字区別
		// ===============================================================
		public static bool ExtractFolderList( Int32 nListFilter,
											  String sProgramPath,
											  String sUrlString,
											  String sSearchBoxWord,
                                              SelectFolderList[] sflFavorite,
                                              Boolean bFolderGroupView,
                                              Int32 nFolderGroupType,
                                              SelectFolderGroupList[] sfGroup,
                                              ref SelectFolderList[] sfl,
											  Int32 nUrlSearchLevel,
											  out Int32 nPrgRegistCount,
											  out String sStatusbarMsg,
											  ref Boolean bUrlRule,
											  out String sUrlRuleName,
											  out String sUrlRuleString,
											  out Int32 nUrlRuleType,
											  out Boolean bUrlRuleUpper )
        {
			// Every out value gets a default first, so a caller that gets false from the catch
			// blocks below still reads initialized values.
			nPrgRegistCount		  = 0;
			sStatusbarMsg		  = "";
			sUrlRuleName		  = "";
			sUrlRuleString		  = "";
			nUrlRuleType		  = 0;
			bUrlRuleUpper		  = false; // とりあえず

            try {
                // Upper-cased so later checks against upper-cased history paths compare without
                // regard to case; an empty program path gives an empty name, which turns off
                // like-program matching below.
                String sProgramFileName = Path.GetFileName( sProgramPath ).ToUpper().Trim(); // プログラムファイル名（大文字）

                // URLの「//」より後ろを取り出す
                Int32 nDoubleSlashPos = sUrlString.IndexOf( "//" );
                String sConvertUrlString = sUrlString;
                if ( (nDoubleSlashPos + 2) < sUrlString.Length ) {
                    sConvertUrlString = sUrlString.Substring( nDoubleSlashPos + 2 );
                }
                
				// 似たプログラム検索する
                Boolean bSearchLikeProgram = false;
                Int32 nProgramFileNameLen = sProgramFileName.Length;
                // Like-program matching needs a non-empty file name because
                // SearchFolderHistoryRange compares it with the end of each history path.
                if ( Program.settingData.bLikeProgramMatch && nProgramFileNameLen > 0 ) {
                    bSearchLikeProgram = true;
                }

                // 絞込み検索ボックスにキーワード入力する
                Boolean bInputSearchBoxWord = false;
                if ( sSearchBoxWord.Trim().Length > 0 ) {
                    bInputSearchBoxWord = true;
                }

                // URL /でURL文字列を分割
                String[] sArgUrlParts = sConvertUrlString.Split( '/' );

                // URLルールマッチングポイント
                Int32 nUrlRuleMatchPoint = -1;

				String sConvUrlRuleString = "";
				// A URL rule is only looked up for filters 1 and 2 with a URL present; for the
				// other filters bUrlRule is forced to false, so GetUrlMatchPoint never tries rule
				// matching for them.
				if ( ( nListFilter == 1 || 			// 表示フィルタが「URLルールのみ」
					   nListFilter == 2 ) &&		// 表示フィルタが「プログラム別」
					 sUrlString.Length > 0 ) {
					SearchUrlRule( sUrlString, out sUrlRuleName, out sUrlRuleString, out nUrlRuleType, out bUrlRuleUpper );
					sUrlRuleName		= sUrlRuleName.Trim();
					sUrlRuleString		= sUrlRuleString.Trim();
					// The rule string is turned into its compare form once here and handed to
					// every worker, so it is not rebuilt for each history entry.
					sConvUrlRuleString  = ConvUrlRuleString( sUrlRuleString, nUrlRuleType, bUrlRuleUpper );
				} else {
					// Clearing the ref flag here also reaches the caller and the status message
					// built at the end.
					bUrlRule			= false;
					sUrlRuleName		= "";
					sUrlRuleString		= "";
				}

                // The work array has one slot per history entry, and each range call writes only
                // the slots in its own index range, so the ranges never overlap.
                Array.Resize( ref sflThreadWork, Program.settingData.FolderHistory.Length );
				if ( Program.settingData.FolderHistory.Length >= 1 ) {	// 履歴数が1以上
                    // フォルダ履歴検索スレッド数決定（別途、現在値用に１スレッド分を処理する）
                    Int32 nThreadCount = Environment.ProcessorCount - 1;// プロセッサ数-1のスレッドを起動する（現在値用の1スレッド除く）
                    // The calling thread always handles slot 0, so ProcessorCount-1 extra workers
                    // are started, capped at 7; for example 4 processors give 3 workers, and a
                    // single processor gives none.
                    if ( nThreadCount > 7 ) {							// 8コアを超える場合は最大7スレッドを起動する（現在値用の1スレッド除く）
                        nThreadCount = 7;
                    } else if ( nThreadCount <= 0 ) {					// 1コアまたは0の場合、フォルダ履歴検索スレッドを起動しない
                        nThreadCount = 0;
                    }
                    // Worker count is lowered so that every slot, slot 0 included, gets at least
                    // one entry; with 3 history entries and 7 workers planned, only 2 workers are
                    // started.
                    if ( Program.settingData.FolderHistory.Length < (nThreadCount + 1) ) {	// 履歴数がスレッド数以下
                        nThreadCount = Program.settingData.FolderHistory.Length - 1;		// 履歴数未満になるようにスレッド数を下げる
                    }

                    // フォルダ履歴検索スレッド用開始位置、終了位置計算
                    if ( nThreadCount >= 1 ) {						// 現在値用を除くスレッド数が１以上
                        // The integer division leaves the remainder to slot 0; for 10 entries and
                        // 3 workers nWorkCount is 2, workers 1 to 3 get 0-1, 2-3 and 4-5, and slot
                        // 0 gets 6-9.
                        Int32 nWorkCount = Program.settingData.FolderHistory.Length / ( nThreadCount + 1 );	// １スレッドが受け持つ件数（現在値用の１スレッドを含めて分割）
                        Int32 nWorkPos = 0;
                        for ( Int32 i=1; i<(nThreadCount+1); i++ ) {  // スレッド番号１〜nThreadCount（現在値用のスレッド除く）
                            nThreadStartPos[i] = nWorkPos;									// 開始位置
                            nThreadEndPos[i]   = nWorkPos + nWorkCount - 1;					// 終了位置
                            nWorkPos += nWorkCount;											// 次のスレッドの履歴位置へ
                        }
                        // Slot 0 always runs to the last history index, so it picks up every entry
                        // the workers leave over.
                        nThreadStartPos[0] = nWorkPos;										// 現在値用スレッドの開始位置
                        nThreadEndPos[0]   = Program.settingData.FolderHistory.Length - 1;	// 現在値用スレッドの終了位置（履歴の最後）
                    } else {	// 現在値用の１スレッドのみの場合
                        nThreadStartPos[0] = 0;
                        nThreadEndPos[0]   = Program.settingData.FolderHistory.Length - 1;
                    }

                    // フォルダグループ分割年月日計算
                    dtFolderGroupDivideYMD[0] = DateTime.Today; // 今日
                    // These five dates are the lower bounds of the update-date groups, newest
                    // first, that SearchFolderHistoryRange walks when the group type is 4.
                    dtFolderGroupDivideYMD[1] = DateTime.Today.AddDays( -1 ); // 昨日
                    // 今週
                    switch ( DateTime.Today.DayOfWeek ) {
                        // Each offset lands on the most recent Sunday, so the week group starts on
                        // Sunday; on Thursday, for example, it starts four days back.
                        case DayOfWeek.Tuesday :   // 火曜日
                            dtFolderGroupDivideYMD[2] =  DateTime.Today.AddDays( -2 ); break;
                        case DayOfWeek.Wednesday : // 水曜日
                            dtFolderGroupDivideYMD[2] =  DateTime.Today.AddDays( -3 ); break;
                        case DayOfWeek.Thursday :  // 木曜日
                            dtFolderGroupDivideYMD[2] =  DateTime.Today.AddDays( -4 ); break;
                        case DayOfWeek.Friday :    // 金曜日
                            dtFolderGroupDivideYMD[2] =  DateTime.Today.AddDays( -5 ); break;
                        case DayOfWeek.Saturday :  // 土曜日
                            dtFolderGroupDivideYMD[2] =  DateTime.Today.AddDays( -6 ); break;
                        default :                  // 日曜日、月曜日
                            // On Sunday and Monday the week start is already covered by today or
                            // yesterday, so MaxValue leaves the week group empty.
                            dtFolderGroupDivideYMD[2] =  DateTime.MaxValue;            break;
                    }
                    // Month group starts on the first day of the current month.
                    dtFolderGroupDivideYMD[3] = new DateTime( DateTime.Today.Year, DateTime.Today.Month, 1 );	// 今月
                    // MinValue makes the last group catch every older entry.
                    dtFolderGroupDivideYMD[4] = DateTime.MinValue;												// 残り


                    // ============================
                    // 作業フォルダリスト作成処理
                    // ============================

                    // 作業フォルダリスト作成処理用メソッドに渡す変数の設定
                    bThreadLikeProgramSearch    = bSearchLikeProgram;			// 似たプログラム検索
                    // These static fields are the only input the workers receive besides their
                    // slot number, so all of them must be set before any thread starts.
                    sThreadProgramFileName      = sProgramFileName;				// プログラムファイル名
                    nThreadProgramFileNameLen   = nProgramFileNameLen;			// プログラムファイル名文字数
                    sThreadProgramPath          = sProgramPath.Trim();			// プログラムパス
                    sThreadProgramPathUpper     = sProgramPath.ToUpper().Trim();// 大文字プログラムパス
                    nThreadListFilter           = nListFilter;					// リストフィルタ
                    bThreadSearchBoxWordInput   = bInputSearchBoxWord;			// 絞込み検索ボックス入力有無
                    sThreadSearchBoxWord        = sSearchBoxWord.Trim().ToUpper();	// 絞込み検索ボックス入力値
                    sThreadUrlString            = sUrlString;					// URL文字列
                    sThreadUrlRuleName          = sUrlRuleName;					// URLルール名称
                    sThreadUrlRuleString        = sUrlRuleString;				// URLルール文字列
                    nThreadUrlRuleType          = nUrlRuleType;					// URLルール種別
                    bThreadUrlRuleUpper         = bUrlRuleUpper;				// URLルール英大文字区別
                    sThreadArgUrlParts          = sArgUrlParts;					// URL部分文字列配列
                    nThreadUrlSearchLevel       = nUrlSearchLevel;				// URL検索レベル
                    bThreadUrlRule              = bUrlRule;						// URLルール判定
                    sThreadConvUrlRuleString    = sConvUrlRuleString;           // 変換済みURLルール文字列
                    bThreadFolderGroupView      = bFolderGroupView;				// フォルダグループ表示
                    nThreadFolderGroupType      = nFolderGroupType;				// フォルダグループ種別
                    // The group list is copied into its own array for the workers, while the
                    // counts at the end of this method are written to the caller's sfGroup.
                    Array.Resize( ref sfThreadGroup, sfGroup.Length );
                    Array.Copy( sfGroup, sfThreadGroup, sfGroup.Length );
                    // Reset before the scan; any range call sets it to true when a history URL
                    // matched exactly or through the URL rule, and nothing sets it back to false.
                    bThreadUrlCompare			= false;
                    if ( nThreadCount > 0 ) {
                        threadSearchFolderHistory = new Thread[nThreadCount];
                        for ( Int32 i=0; i<nThreadCount; i++ ) {
                            // Workers use slots 1 to nThreadCount of the counter arrays, and each
                            // slot is cleared before its thread starts, so the thread begins from
                            // zero.
                            nThreadPrgRegistCount[i+1] = 0;	// プログラムが登録済みのフォルダ数クリア
                            nThreadMaxMatchPoint[i+1]  = 0;	// 最大URLルールマッチングポイントクリア

                            threadSearchFolderHistory[i] = new Thread( SearchFolderHistoryThread );
                            threadSearchFolderHistory[i].Priority = ThreadPriority.Normal;
                            // The slot number passed here is the parameter
                            // SearchFolderHistoryThread turns back into an integer to choose its
                            // start and end position.
                            threadSearchFolderHistory[i].Start( i + 1 );
                        }
                    }

                    // 現在値用の範囲を処理
                    nThreadPrgRegistCount[0] = 0;
                    // Slot 0 is scanned on this thread while the workers run, and its totals seed
                    // the sums merged after the joins.
                    nThreadMaxMatchPoint[0]  = 0;
                    SearchFolderHistoryRange( 0, nThreadStartPos[0], nThreadEndPos[0] );
                    nPrgRegistCount     = nThreadPrgRegistCount[0];
                    nUrlRuleMatchPoint  = nThreadMaxMatchPoint[0];

                    // フォルダ履歴検索スレッド同期処理
                    if ( nThreadCount > 0 ) {
                        // フォルダ履歴検索スレッドの停止の完了を待つ
                        for ( Int32 i=0; i<nThreadCount; i++ ) {
                            if ( threadSearchFolderHistory[i] != null ) {
                                if ( threadSearchFolderHistory[i].IsAlive ) {
                                    // Join is needed before reading the worker's counters; they
                                    // are only complete once the thread has ended.
                                    threadSearchFolderHistory[i].Join();
                                }

                                // Registration counts add up across slots, while the match point
                                // keeps only the largest value of any slot.
                                nPrgRegistCount += nThreadPrgRegistCount[i+1];	// プログラムが登録済みのフォルダ数積上げ
                                if ( nThreadMaxMatchPoint[i+1] > nUrlRuleMatchPoint ) {	// 最大URLルールマッチングポイント更新
                                    nUrlRuleMatchPoint = nThreadMaxMatchPoint[i+1];
                                }
                                
                                threadSearchFolderHistory[i] = null; // 終了したスレッドはクリアしておく
                            }
                        }
                    }
                }

				//
				// URLが一致したフォルダがある場合は、最大マッチングポイント未満のフォルダを除外する
				//
				if ( sflThreadWork.Length > 1 ) {	// 作業フォルダリスト数が2以上
					// 最大マッチングポイント未満を除外
                    if ( nListFilter != 3 && bThreadUrlCompare ) {
                        // Only runs when some entry matched the URL exactly or through the rule;
                        // then every work row from index 1 on that scores below the overall
                        // maximum gets -1, and later steps skip -1 rows.
                        for ( Int32 i = 1; i < sflThreadWork.Length; i++ ) {
						    if ( sflThreadWork[i].nMatchPoint < nUrlRuleMatchPoint ) { // 関連度が最大のフォルダのURLルールマッチングポイント未満の場合
							    sflThreadWork[i].nMatchPoint = -1; // -1を設定して選択状態を無効にする
                            }
                        }
                    }
                    // 重複判定のためにソート
                    SortFolderList( 6, false, Program.settingData.bDisplayFolderPath, ref sflThreadWork );
                    // Duplicate detection compares each kept row only with the last kept row, so
                    // it relies on the preceding sort placing rows for the same folder next to
                    // each other.
                    String sLastFolderUpper = "";
                    Int32 nLastFolderLen = 0;

					//
					// フォルダ重複判定処理
					//
                    for ( Int32 i = 0; i < sflThreadWork.Length; i++ ) {
                        // Rows already set to -1 are skipped and do not become the comparison row.
                        if ( sflThreadWork[i].nMatchPoint >= 0) {
                            Boolean bEqFolder = false;
                            // フォルダの重複を判定
                            if ( sflThreadWork[i].nFolderLen == nLastFolderLen && sflThreadWork[i].sFolderUpper.CompareTo( sLastFolderUpper ) == 0 ) {
                                bEqFolder = true;
                            }

                            // A duplicate is marked -1 rather than removed, so the array length
                            // stays the same until the copy below.
                            if ( bEqFolder ) {
                                // フォルダ重複データはリストに追加しない
                                sflThreadWork[i].nMatchPoint = -1;
                            }
                            else {
                                // Length is kept with the upper-case folder so the cheap length
                                // check can reject most rows before the string compare.
                                sLastFolderUpper = sflThreadWork[i].sFolderUpper;
                                nLastFolderLen   = sflThreadWork[i].nFolderLen;
                            }
                        }
                    }


					// 再ソート
					SortFolderList( 5, false, Program.settingData.bDisplayFolderPath, ref sflThreadWork );
				}

				// 作業フォルダリストから選択フォルダリストにデータを移動
                Int32 dataMatchCount = 0;
                // dataCheerCount counts rows added by the full-history keyword search, and
                // dataCount counts rows kept from the scored list.
                Int32 dataCheerCount = 0;
                Int32 dataCount      = 0;
                // Output array grows in blocks of 100 while rows are copied and is cut to the
                // exact count afterwards.
                Array.Resize( ref sfl, 100 );
                for ( Int32 i=0; i < sflThreadWork.Length; i++ ) {

                    Boolean bAdd = false;
                    // Rows marked -1 by scoring, the maximum filter or the duplicate pass are
                    // dropped; with a search word only rows whose folder contains it stay.
                    if ( sflThreadWork[i].nMatchPoint >= 0 ) {	// マッチングポイントが-1以外
                        if ( bInputSearchBoxWord ) {
                            bAdd = sflThreadWork[i].bSearchBoxWord;	// 入力キーワードに該当する場合はリストに追加
                        }
                        else {
                            bAdd = true;	// 追加
                        }
                    } 

					if ( bAdd ) {
						sfl[dataCount] = sflThreadWork[i];
						dataCount++;
                        // Growing when the count reaches the length keeps one free slot ready for
                        // the next row.
                        if ( dataCount >= sfl.Length ) {
                            Int32 nArrayLen = sfl.Length + 100;
                            Array.Resize( ref sfl, nArrayLen );
                        }
					}
				}
				Array.Resize( ref sfl, dataCount );


				//
				// 絞込み検索キーワード入力
				//
                Boolean bSearchOther = false;
                // With bSearchAllHistory set, any search word searches the whole history;
                // otherwise that only happens when the filtered list came out empty.
                if ( Program.settingData.bSearchAllHistory ) {
                    if ( bInputSearchBoxWord ) {
                        bSearchOther = true; // たくさんの閲覧履歴からすべて検索
                    }
                } else {
                    if ( bInputSearchBoxWord && sfl.Length == 0 ) {
                        bSearchOther = true; // 関連フォルダが見つからない場合は絞込み検索ボックスに入力したキーワードのみ全検索する
                    }
                }
				if ( bSearchOther ) {

					//
					//	検索語句に該当するフォルダから作業フォルダリストにデータを移動
					//
                    Int32 iStartCount = dataCount;	// 移動前の件数保存
                    // Hits from the full search go after the dataCount rows already kept, in a new
                    // block of 100 slots.
                    Array.Resize( ref sfl, iStartCount+100 );
                    for ( Int32 i=0; i < sflThreadWork.Length; i++ ) {
                        // 絞込み検索ボックスにキーワード入力で該当するか？
                        Boolean bEqSearchBoxWord = false;
                        // This loop reads every work row, including rows marked -1 and duplicates,
                        // so entries dropped by scoring can still come back through the keyword.
                        if ( sflThreadWork[i].bSearchBoxWord ) {
                            bEqSearchBoxWord = true;
                        }

                        if ( bEqSearchBoxWord ) {
                            // フォルダの重複を判定
                            Boolean bAdd = true;
                            // Each candidate is checked against all rows already in the output,
                            // the keyword hits added so far included, so a folder appears only
                            // once.
                            for ( Int32 j=0; j < iStartCount+dataCheerCount; j++ ) {
                                if ( sfl[j].nFolderLen == sflThreadWork[i].nFolderLen && sfl[j].sFolderUpper.CompareTo( sflThreadWork[i].sFolderUpper ) == 0 ) {
                                    // バッティングするのでデータを保存しない
                                    bAdd = false;
                                    break;
                                }
                            }
                            if ( bAdd ) {
                                // 作業フォルダリストから選択フォルダリストにデータを移動
                                sfl[iStartCount+dataCheerCount] = sflThreadWork[i];
                                dataCheerCount++;
                                // Same growth rule as the first copy, measured against the
                                // combined count of kept rows and keyword hits.
                                if ( sfl.Length <= (iStartCount+dataCheerCount) ) {
                                    Int32 nArrayLen = sfl.Length + 100;
                                    Array.Resize( ref sfl, nArrayLen );
                                }
                            }
                        }
                    }
                    // Cut to the final combined count; the later steps read sfl.Length as the full
                    // list size.
                    Array.Resize( ref sfl, iStartCount+dataCheerCount );
				}


				// お気に入りフォルダとのマージ処理
				// お気に入りフォルダリスト作成
                if ( sflFavorite.Length > 0 ) {
                    SelectFolderList[] sflMargeFavorite = new SelectFolderList[0];
					// With a search word only favorites whose upper-case folder contains the
					// trimmed, upper-cased word are merged; otherwise all favorites are copied.
					if ( bInputSearchBoxWord ) {			// 絞込み検索ボックスにキーワード入力があるならば、一致するお気に入りフォルダのみ作業リストに入れる
                        for (Int32 i = 0; i < sflFavorite.Length; i++) {
                            if ( sflFavorite[i].sFolderUpper.IndexOf( sSearchBoxWord.Trim().ToUpper() ) >= 0 ) {
                                Int32 n = sflMargeFavorite.Length;
                                Array.Resize(ref sflMargeFavorite, n + 1);
							    sflMargeFavorite[n] = sflFavorite[i];
						    }
						}
					} else {
                        Array.Resize( ref sflMargeFavorite, sflFavorite.Length );
						Array.Copy( sflFavorite, sflMargeFavorite, sflFavorite.Length );
					}

					if ( sflMargeFavorite.Length > 0 ) {
						// お気に入りフォルダリストを追加する場所を設定する
						Boolean bStart = false;
						Int32 nStart   = 0;
						// Placement setting: 1 puts favorites first, 2 at the end, 3 at the start
						// but only when no other folder was found; any other value leaves them
						// out.
						switch ( Program.settingData.nFavoriteFolderType ) {
							case 1 : 
                                bStart = true; break;							// 最初に表示する
							case 2 : 
                                bStart = true; nStart  = sfl.Length;	break;	// 最後に表示する
							case 3 :
                                if ( sfl.Length == 0 ) bStart = true; break;	// 関連フォルダがない場合のみ表示する
						}
						if ( bStart ) {
                            Int32 nKeepDataCount = sfl.Length; // リスト件数保存
                            Array.Resize( ref sfl, nKeepDataCount + sflMargeFavorite.Length );
                            if ( Program.settingData.nFavoriteFolderType == 1 ) { // 最初に表示する
                                // Rows are shifted back by the number of favorites, walking from
                                // the end so no row is overwritten before it moves;
                                // nFolderHistoryPos is set to the new index.
                                for ( Int32 i = nKeepDataCount + sflMargeFavorite.Length - 1; i >= sflMargeFavorite.Length; i-- ) {
                                    sfl[i]                     = sfl[i-sflMargeFavorite.Length];
                                    sfl[i].nFolderHistoryPos   = i;	// 履歴リスト順序更新
                                }
                            }
							// For setting 3 nStart stays 0, which is the whole list since it was
							// empty.
							Array.Copy( sflMargeFavorite, 0, sfl, nStart, sflMargeFavorite.Length ); // ★お気に入りフォルダを追加する
							// This count reaches GetStatusbarMsg as its favorite count.
							dataMatchCount += sflMargeFavorite.Length;
						}
					}
				}

                //
                // フォルダグループごとの個数をカウントする
                //
                for ( Int32 i=0; i < sfGroup.Length; i++ ) {
                    // Group counts are rebuilt from scratch for the final list, so counts from an
                    // earlier call do not remain.
                    sfGroup[i].nFolderHistoryCount = 0;
                }
                for ( Int32 i = 0; i < sfl.Length; i++ ) {
                    // nOrder is the 1-based position in the final list, favorites included.
                    sfl[i].nOrder = i + 1;

                    // Rows with no group (-1) or with an index past the group list are not
                    // counted.
                    if ( sfl[i].nFolderGroupIndex >= 0 && sfl[i].nFolderGroupIndex < sfGroup.Length ) {
                        Int32 nCheck = sfl[i].nFolderGroupIndex;
                        sfGroup[ nCheck ].nFolderHistoryCount++;
                    }
                }

				// ステータスバーメッセージ作成
				sStatusbarMsg = GetStatusbarMsg( sSearchBoxWord, sfl.Length, dataMatchCount, dataCount, bUrlRule, sUrlRuleName );

                // 作業フォルダリストを解放
                Array.Resize( ref sflThreadWork, 0 );

                return true;

            } catch ( System.Threading.ThreadAbortException ) {
                // A failure anywhere returns false; out values already assigned before the failure
                // keep those values.
                return false;
            } catch ( System.Exception ) {
                StackTrace stackTrace = new StackTrace();
                return false;
            }
        }




        // =========================================
		// フォルダ履歴検索スレッド用処理メソッド
        // =========================================
        private static void SearchFolderHistoryThread( object objThreadIndex ) {

            // Worker entry point: turns the boxed slot number into an integer and scans the index
            // range stored for that slot.
            try {

                Int32 nThreadIndex = -1;
                try {
                    nThreadIndex = Convert.ToInt32( objThreadIndex );
                }
                catch {
                    // Without a valid slot number there is no range to scan, so the thread just
                    // ends and its counters keep the zero set before Start.
                    return;
                }


                //
                // 各スレッドはここから
                //
                SearchFolderHistoryRange( nThreadIndex, nThreadStartPos[nThreadIndex], nThreadEndPos[nThreadIndex] );


            } catch ( System.Threading.ThreadAbortException ) {
            } catch ( System.Exception ) {
                StackTrace stackTrace = new StackTrace();
            }
        }
 
        // =====================================
		// フォルダ履歴検索範囲処理
        // =====================================
		private static void SearchFolderHistoryRange( Int32 nThreadIndex, Int32 nStartPos, Int32 nEndPos ) {
			// Scores each history entry in the inclusive range nStartPos to nEndPos and writes one
			// row into sflThreadWork at the same index. A score of -1 marks a row to drop; higher
			// scores mean a closer match to the current URL and program. The slot's registration
			// count and highest score are kept in the arrays indexed by nThreadIndex.
			try {
                
                for ( Int32 i=nStartPos; i<=nEndPos; i++ ) {

					//
					// URLルールマッチングポイント取得
					//
					Int32 nUrlRuleMatchPoint = 0;

                    // 絞込み検索ボックスのキーワードに該当するか？
                    Boolean bEqSearchBoxWord = false;
                    // Search word was trimmed and upper-cased by the caller, and the folder is
                    // upper-cased here, so this is a case-insensitive substring test.
                    if ( bThreadSearchBoxWordInput && Program.settingData.FolderHistory[i].sFolder.Trim().ToUpper().IndexOf(sThreadSearchBoxWord) >= 0 ) {
                        bEqSearchBoxWord = true; // 部分一致
                    }

                    // URLが指定されている場合、URLのマッチングポイントを取得する
                    if ( nThreadListFilter != 4 && sThreadUrlString.Length > 0 ) {
						// URLルールマッチングポイント取得
						Program.UrlRule urlRule;
						// The rule fields are copied from the shared statics into a local struct,
						// because GetUrlMatchPoint takes the rule as one value.
						urlRule.sRuleName			= sThreadUrlRuleName;
						urlRule.sUrlRuleString		= sThreadUrlRuleString;
						urlRule.nRuleType			= nThreadUrlRuleType;
						urlRule.bUpper				= bThreadUrlRuleUpper;

                        Boolean bUrlCompareThreadWork = false;
                        nUrlRuleMatchPoint = GetUrlMatchPoint( Program.settingData.FolderHistory[i].sUrl, sThreadUrlString, sThreadArgUrlParts, nThreadUrlSearchLevel, bThreadUrlRule, urlRule, sThreadConvUrlRuleString, out bUrlCompareThreadWork );

                        // Threads only ever store true here, and the caller reads the flag after
                        // all workers are joined.
                        if ( bUrlCompareThreadWork ) {
                            bThreadUrlCompare = true;
                        }


					}

					// 表示フィルタが「URLルールのみ」「プログラム別」でURLが一致しない場合は、絞込み検索に該当するものだけ残し、プログラム判定は行わない
					Boolean bProgramCheck = true;
					// For filters 1 and 2 an entry with no URL score is dropped unless it matches
					// the search word, and the program checks below are skipped either way.
					if ( nUrlRuleMatchPoint <= 0 ) {
						if ( nThreadListFilter == 1 || 		// 表示フィルタが「URLルールのみ」
							 nThreadListFilter == 2 ) {		// 表示フィルタが「プログラム別」
                            if ( !bEqSearchBoxWord ) {
                                nUrlRuleMatchPoint = -1;
                            }
                            bProgramCheck = false;
						}
					}

					String sFolderHistoryProgramName;
					// Filter 2 never adds program points; the other filters reward the same full
					// program path with 1000.
					if ( bProgramCheck && nThreadListFilter != 2 ) { // プログラム別以外であれば
						// プログラムパスが同じか？
						if ( sThreadProgramPathUpper.CompareTo( Program.settingData.FolderHistory[i].sProgramPath.ToUpper() ) == 0 ) { // 文字数/大文字小文字一致
							// 関連度をプラス(閲覧しているのと同じプログラムが起動されたほうがユーザーが目的のフォルダを採用する可能性が高い)
                            nUrlRuleMatchPoint = nUrlRuleMatchPoint + 1000;
                        } else {
							// For filters 0, 1 and 4 an entry from another program survives only
							// as a like program; if it is not one it gets -1.
							if ( nThreadListFilter == 0 || // 表示フィルタが「すべて」
								 nThreadListFilter == 1 || // 表示フィルタが「URLルールのみ」
								 nThreadListFilter == 4 ) {// 表示フィルタが「URL検索のみ」
								Boolean bEqLikeProgram = false;
								if ( bThreadLikeProgramSearch ) {
									// 似たプログラム検索するならば似ているか？
									String sHistoryProgramPath  = Program.settingData.FolderHistory[i].sProgramPath.Trim().ToUpper();
									Int32  nHistoryProgramLen   = sHistoryProgramPath.Length;
									// The history path must be longer than the current file name
									// and end with it; for current file APP.EXE and history path
									// D:\OLD\APP.EXE the last 7 characters match, so 100 points
									// are added.
									if ( nHistoryProgramLen > nThreadProgramFileNameLen 
                                      && sThreadProgramFileName.CompareTo( sHistoryProgramPath.Substring( nHistoryProgramLen - nThreadProgramFileNameLen ) ) == 0 ) { // 文字数/大文字小文字一致
										// 関連度をプラス(同じブランドのプログラムで、バージョンが異なるようなプログラムのほうが、ユーザーが目的のフォルダを採用する可能性が高い）
										nUrlRuleMatchPoint = nUrlRuleMatchPoint + 100;
										bEqLikeProgram = true;
									}
								}
								if ( bEqLikeProgram == false ) {
                                    nUrlRuleMatchPoint = -1;
								}
							} else {
								// Remaining case is filter 3: a different path with the same file
								// name gets one point and the entry is kept.
								sFolderHistoryProgramName = Path.GetFileName( Program.settingData.FolderHistory[i].sProgramPath );
                                if ( sThreadProgramFileName.CompareTo( sFolderHistoryProgramName.ToUpper() ) == 0 ) {	// 文字数/大文字小文字一致
                                    nUrlRuleMatchPoint++;
								}
							}
						}
					}

                    //
					// プログラムパスが同じなら、プログラムが登録済みのフォルダ数をカウントする
                    //
					if ( sThreadProgramPathUpper.CompareTo( Program.settingData.FolderHistory[i].sProgramPath.ToUpper() ) == 0 ) { // 文字数/大文字小文字一致
						// Counted for every entry with the same full path, whatever its score, so
						// the total covers entries that are dropped later too.
						nThreadPrgRegistCount[nThreadIndex]++;
					}


                    //
                    // 一覧表示タイトルの作成
                    //
                    String sItemTitle = Program.settingData.FolderHistory[i].sFolder;
                    Int32 nOut_IconIndex;
                    Int32 nOut_IconType;
                    Boolean bPseud;
                    // The title, icon index and icon type come back through out parameters and are
                    // stored in the row below.
                    GetItemTitle( Program.settingData.FolderHistory[i].sFolder,
                                  Program.settingData.bDisplayFolderPath,
                                  Program.settingData.bDisplaySpecialFolder,
                                  Program.settingData.bShortPath, Program.settingData.nShortPathLen,
                                  out sItemTitle, out nOut_IconIndex, out nOut_IconType, out bPseud );

                    // フォルダグループ位置取得
                    Int32 nFolderGroupPos = -1;
                    // Without group view the folder group is still looked up and stored, so a
                    // later switch to group view has it.
                    if ( !bThreadFolderGroupView ) {
                        nFolderGroupPos = SearchFolderGroupPos( Program.settingData.FolderHistory[i].sFolder, sfThreadGroup );
                    } else {
                        if ( nThreadFolderGroupType == 0 ) {
                            nFolderGroupPos = SearchFolderGroupPos( Program.settingData.FolderHistory[i].sFolder, sfThreadGroup );
                        }
                        // Boundaries are checked newest first; each group runs from its boundary
                        // up to one second before the previous boundary. On Thursday, an entry
                        // from two days ago fails today and yesterday, then falls in week group 2.
                        if ( nThreadFolderGroupType == 4 ) { // 更新日の場合
                            DateTime dtCompare = DateTime.MaxValue;
                            for ( Int32 j = 0; j < dtFolderGroupDivideYMD.Length; j++ ) {
                                if ( Program.settingData.FolderHistory[i].dtUpdateTime.CompareTo( dtFolderGroupDivideYMD[j] ) >= 0
                                  && Program.settingData.FolderHistory[i].dtUpdateTime.CompareTo( dtCompare ) <= 0 ) {
                                    nFolderGroupPos = j;
                                    break;
                                }
                                // When the week boundary is MaxValue, the month group's upper
                                // limit becomes one second before MaxValue, so it takes the
                                // entries the empty week group would have held.
                                dtCompare = dtFolderGroupDivideYMD[j].AddSeconds( -1 );
                            }
                        } else if ( nThreadFolderGroupType == 3 ) {
                            if ( Program.settingData.FolderHistory[i].sUrl.Length > 0 ) {
                                String sUrlHostName = GetUrlHostName( Program.settingData.FolderHistory[i].sUrl );
                                if ( sUrlHostName.Length > 0 ) {
                                    // Array.BinarySearch needs sFolderHistoryUrlList sorted
                                    // ascending; a negative result means the host name is not in
                                    // it.
                                    nFolderGroupPos = Array.BinarySearch( sFolderHistoryUrlList, sUrlHostName ); // 検索結果のうち、いずれか1つのインデックスが返されますが、指定された配列内の特定の要素の最初の1つ目、最後の1つ目、または最初の出現箇所を返すという保証はありません。
                                    if ( nFolderGroupPos < 0 ) {
                                        nFolderGroupPos = -1;
                                    }
                                }
                            }
                            // Entries with no URL or an unknown host go to the second-to-last
                            // group.
                            if ( nFolderGroupPos == -1 ) {
                                nFolderGroupPos = sfThreadGroup.Length - 2;	// ドメイン該当しない場合は、その他
                            }
                        }
                    }

                    //
                    // nMatchingpoint最大値をnThreadMaxMatchingpointへ保存
                    //
                    if ( nUrlRuleMatchPoint > nThreadMaxMatchPoint[ nThreadIndex ] ) {
						// Only positive scores raise the slot maximum, which starts at 0, so -1
						// rows never affect it.
						nThreadMaxMatchPoint[nThreadIndex] = nUrlRuleMatchPoint;
					}
					
					//
					// 作業フォルダリストに結果を設定
					//
					sflThreadWork[i].sFolder			= Program.settingData.FolderHistory[i].sFolder;
					// Each field of the row is overwritten for this index, so values from an
					// earlier scan do not survive.
					sflThreadWork[i].sItemTitle			= sItemTitle;
					sflThreadWork[i].nFolderType		= nOut_IconType;
					sflThreadWork[i].sProgramPath	    = Program.settingData.FolderHistory[i].sProgramPath;
					sflThreadWork[i].dtUpdateTime		= Program.settingData.FolderHistory[i].dtUpdateTime;
					sflThreadWork[i].sUrlString			= Program.settingData.FolderHistory[i].sUrl;
					// Merging, duplicate removal and copying in ExtractFolderList use this score,
					// where -1 means the row is dropped.
					sflThreadWork[i].nMatchPoint		= nUrlRuleMatchPoint;
					sflThreadWork[i].bSearchBoxWord		= bEqSearchBoxWord;
					sflThreadWork[i].nOrder				= 0;
					// Keeps the history index; SortFolderList uses it with the folder type to find
					// the selected row again after sorting.
					sflThreadWork[i].nFolderHistoryPos  = i;
					sflThreadWork[i].nIconIndex			= nOut_IconIndex;
					sflThreadWork[i].nIconType          = nOut_IconType;
					sflThreadWork[i].nFolderGroupIndex	= nFolderGroupPos;
					// Upper-case folder and its length are the keys of the duplicate checks in
					// ExtractFolderList.
					sflThreadWork[i].sFolderUpper       = Program.settingData.FolderHistory[i].sFolder.ToUpper().Trim();
					sflThreadWork[i].nFolderLen         = Program.settingData.FolderHistory[i].sFolder.Length;
					sflThreadWork[i].sItemTitleUpper	= sItemTitle.ToUpper();
					sflThreadWork[i].nItemTitleLen		= sItemTitle.Length;
				}
			} catch ( System.Threading.ThreadAbortException ) {
			} catch ( System.Exception ) {
				StackTrace stackTrace = new StackTrace();
			}
        }

        // ========================
        // URLルール検索
        // ========================
        public static bool SearchUrlRule( String sUrlString, out String sRuleName, out String sUrlRuleString, out Int32 nRuleType, out Boolean bUpper ) {
            // Rules are tried in their stored order and the first match wins; if none matches, the
            // out values stay empty and the method still returns true.
            sRuleName		  = "";
			sUrlRuleString	  = "";
			nRuleType		  = 0;
			bUpper			  = false;
			try {
                for (Int32 i = 0; i < Program.settingData.UrlRule.Length; i++) {
					// Each rule string is converted the same way ExtractFolderList converts the
					// chosen one, so matching here and in the workers agrees.
					String sConvUrlRuleString = ConvUrlRuleString( Program.settingData.UrlRule[i].sUrlRuleString, Program.settingData.UrlRule[i].nRuleType, Program.settingData.UrlRule[i].bUpper );
                    if ( IsUrlRule( sUrlString, Program.settingData.UrlRule[i].nRuleType, sConvUrlRuleString, Program.settingData.UrlRule[i].bUpper ) ) {
							sRuleName		  = Program.settingData.UrlRule[i].sRuleName;
							sUrlRuleString	  = Program.settingData.UrlRule[i].sUrlRuleString;
							nRuleType		  = Program.settingData.UrlRule[i].nRuleType;
							bUpper			  = Program.settingData.UrlRule[i].bUpper;
							break;
					}
                }
                // Only an exception returns false.
                return true;

		    } catch ( System.Exception ) {
			    StackTrace stackTrace = new StackTrace();
			    return false;
		    }
        }


        // ========================
        // URLルール判定
        // ========================
        private static bool IsUrlRule( String sUrlString, Int32 nRuleType, String sUrlRuleString, Boolean bUpper ) {
            try {
                // When the rule is not case-sensitive, the URL is upper-cased to meet the rule
                // string that ConvUrlRuleString already upper-cased.
                if ( !bUpper ) {
                    sUrlString = sUrlString.ToUpper();			// 英大文字小文字を区別しない場合は大文字で比較
                }

				//
				// URLルール判定
				//
                if ( nRuleType == 0 || nRuleType == 1 ) { //0or1
                    // Types 0 and 1 are both regular expressions here; type 0 wildcards were
                    // already turned into a pattern.
                    Regex rulePattern = new Regex( sUrlRuleString );
                    if ( rulePattern.IsMatch( sUrlString ) ) {
                        Match match = rulePattern.Match( sUrlString );
                        return true;
                    }
                } else {
                    // スペース区切りのキーワードがすべて含まれるか判定
                    String[] sCheckList = sUrlRuleString.Split( ' ' );
                    // Other types treat the rule as space-separated keywords; the loop stops at
                    // the first keyword that fails the IndexOf check, and only a pass through
                    // every keyword returns true.
                    Boolean  bMatchList = false;
                    for ( Int32 i=0; i < sCheckList.Length; i++ ) {
                        if ( sUrlString.IndexOf( sCheckList[i] ) <= 0 ) {
                            bMatchList = false;
                            break;
                        }
                        bMatchList = true;
                    }
                    if ( bMatchList ) {
                        return true;
                    }
                }
			    // Also returned for a pattern that does not match.
			    return false;
		    } catch ( System.Exception ) {
			    StackTrace stackTrace = new StackTrace();
			    return false;
		    }
        }		


        // ========================
        // 場合によって置換をしたURLルール文字列を返す
        // ========================
        private static String ConvUrlRuleString( String sUrlRuleString, Int32 nRuleType, Boolean bUpper ) {
            // Returns the compare form of a rule string: upper-cased when not case-sensitive, and
            // for type 0 turned from a wildcard into an anchored regular expression.
            String sConvUrlRuleString ="";
            try {
                sConvUrlRuleString = sUrlRuleString;
                // URLルール文字列が空
                if ( sUrlRuleString.Length <= 0 ) {
                    // An empty rule gives an empty result before any Substring call on it.
                    return "";
                }
                // Upper-casing happens before wildcard conversion, so the pattern and the
                // upper-cased URL in IsUrlRule meet in the same case.
                if ( !bUpper ) {
                    sConvUrlRuleString = sConvUrlRuleString.ToUpper();			// 英大文字小文字を区別しない場合は大文字で比較
                }

                //
                // ワイルドカード指定の場合は正規表現パターンに置換する
                //
                if ( nRuleType == 0 || nRuleType == 1 ) { //0or1
                    // Type 1 is already a pattern and is returned only case-adjusted.
                    if ( nRuleType == 0 ) {
                        // ワイルドカード置換文字列
                        String sWork = sConvUrlRuleString;
                        // 前方一致　アンカー設定
                        if ( sUrlRuleString.Substring( 0, 1 ).CompareTo( "*" ) != 0 ) {
                            // A rule that does not start with * must match from the start of the
                            // URL.
                            sWork = "^" + sWork; // 先頭アンカー
                        }
                        // 後方一致　アンカー設定
                        Int32 nStrLen = sUrlRuleString.Length;
                        // A rule that does not end with * must match up to the end; for rule abc*
                        // without case sensitivity the result is ^ABC.* with only the start
                        // anchored.
                        if ( sUrlRuleString.Substring( nStrLen - 1, 1 ).CompareTo( "*" ) != 0 ) {
                            sWork = sWork + "$"; // 末尾アンカー
                        }
                        // ワイルドカードを正規表現に置換
                        sConvUrlRuleString = sWork.Replace( "*", ".*" ).Replace( "?", "." );
                    }
                }
                
			    // Type 1 and keyword rules come back only case-adjusted.
			    return sConvUrlRuleString;

		    } catch ( System.Exception ) {
			    StackTrace stackTrace = new StackTrace();
			    return "";
		    }
        }


        // ========================
        // URLマッチングポイント取得
        // ========================
		// IN：  String  sCheckUrl	         履歴のURL文字列
		// IN：  String  sUrlString 	     閲覧中のURL文字列
		// IN    String[]  sArgUrlParts		 閲覧中のURL文字列の/で分割した文字列配列
		// IN：  Int32   nUrlSearchLevel     URL検索レベル 0:完全一致 1:ドメインマッチング 2:サブドメインマッチング
        // IN:   Boolean bUrlRule            URLルール判定 false:しない true:する
		// IN：  UrlRule urlRule	         マッチングするURLルール構造体
		// IN:   String  sConvUrlRuleString  検索時に作成した変換済みURLルール文字列
        // OUT:  Boolean bUrlCompare         true:URLまたはURLルールが一致した
        // RES:  Int32   nMatchingpoint      マッチングポイント
		private static Int32 GetUrlMatchPoint( String sCheckUrl, String sUrlString, String[] sArgUrlParts, Int32 nUrlSearchLevel, Boolean bUrlRule, Program.UrlRule urlRule, String sConvUrlRuleString, out Boolean bUrlCompare ) {
            // Scores one history URL against the current URL: an exact match or a rule match gives
            // IDM_EXPLORER_OPEN and sets bUrlCompare; otherwise path segments are compared for a
            // smaller score.
            bUrlCompare = false;
            try {
				Int32 nMatchingpoint = 0;
				
                // URLが完全に一致するか
				if ( sCheckUrl.CompareTo( sUrlString ) == 0 ) {
					// Exact string equality is case-sensitive because CompareTo is used on the raw
					// strings.
					nMatchingpoint = IDM_EXPLORER_OPEN;	// 10000
                    bUrlCompare = true;
				} else if ( urlRule.sUrlRuleString.Length > 0 && 
                            bUrlRule != false ) {
					// URLルールに一致するか
                    if ( IsUrlRule( sCheckUrl, urlRule.nRuleType, sConvUrlRuleString, urlRule.bUpper ) ) {
						nMatchingpoint = IDM_EXPLORER_OPEN;	// 10000
                        bUrlCompare = true;
                    }
                } else {
                    // URLの「//」より後ろを/で分割
                    Int32 nDoubleSlashPos = sCheckUrl.IndexOf( "//" );
                    String sConvertCheckUrl = sCheckUrl;
                    // Scheme is stripped only when "//" is found past index 0 with text after it;
                    // otherwise the whole URL is split.
                    if ( nDoubleSlashPos > 0 && (nDoubleSlashPos + 2) < sCheckUrl.Length ) {
                        sConvertCheckUrl = sCheckUrl.Substring( nDoubleSlashPos + 2 );
                    }
                    String[] sCheckParts = sConvertCheckUrl.Split( '/' );

                    // 比較する要素数
                    Int32 nUrlCount = 0;
                    // Only as many segments as the shorter URL has are compared, so the loops
                    // below never index past either array.
                    if ( sArgUrlParts.Length <= sCheckParts.Length ) {
                        nUrlCount = sArgUrlParts.Length;
                    } else {
                        nUrlCount = sCheckParts.Length;
                    }

                    // Each matching segment adds 50 until the first mismatch; after that, search
                    // levels 1 and 2 give 30 for later matches.
                    Int32 nMatchPoint = 50;	// 要素が一致した場合のポイント
                    for ( Int32 i=0; i < nUrlCount; i++ ) {
                        // Empty segments, such as the one after a trailing slash, neither score
                        // nor count as a mismatch.
                        if ( sArgUrlParts[i].Length != 0 && sCheckParts[i].Length != 0 ) {
                            if ( sArgUrlParts[i].CompareTo( sCheckParts[i] ) == 0 ) {
                                // 一致部分を見つけた場合はカウントアップして次の要素へ
                                nMatchingpoint += nMatchPoint;
                            } else {
                                // URL検索レベル 0:完全一致 1:ドメインマッチング 2:サブドメインマッチング
                                if ( nUrlSearchLevel == 0 ) {
                                    // Level 0 stops at the first differing segment, so only the
                                    // matching leading segments score.
                                    break;
                                }
                                if ( nUrlSearchLevel == 1 ) {
                                    // レベル1:ドメインマッチング
                                    nMatchPoint = 30;
                                } else if ( nUrlSearchLevel == 2 ) {
                                    // レベル2:サブドメインマッチング
                                    nMatchPoint = 30;
                                    // Level 2 also looks for the mismatched current segment
                                    // further along the history URL, unless that text already
                                    // appeared earlier in the current URL.
                                    Boolean bEnableSub = false;
                                    // If the mismatched segment repeats an earlier one of the
                                    // current URL, it is not searched again, so one text is not
                                    // rewarded twice.
                                    for ( Int32 j=i-1; j>=0; j-- ) {
                                        if ( sArgUrlParts[i].CompareTo( sArgUrlParts[j] ) == 0 ) {
                                            bEnableSub = true;
                                            break;
                                        }
                                    }
                                    if ( bEnableSub == false ) {
                                        // For current a/b/c and history a/x/b: a scores 50, b is
                                        // found one place later for 30-3=27, c is not found, total
                                        // 77.
                                        for ( Int32 k=i+1; k<nUrlCount; k++ ) {
                                            if ( sArgUrlParts[i].CompareTo( sCheckParts[k] ) == 0 ) {
                                                // 位置がずれているほどポイントを下げる
                                                Int32 n10Part = nMatchPoint - ((k-i) * 3);
                                                // The shifted-match score never drops below 1,
                                                // however far the segment moved.
                                                if ( n10Part <= 0 ){
                                                    n10Part = 1;
                                                } 
                                                nMatchingpoint += n10Part;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Segment scores stay far below the exact-match score, so an exact or rule match
                // always ranks higher.
                return nMatchingpoint;

            } catch ( System.Threading.ThreadAbortException ) {
                return 0;
            } catch ( System.Exception ) {
                StackTrace stackTrace = new StackTrace();
                return 0;
            }
        }

        //
        // ステータスバーに表示するメッセージを作成する
        //
        // IN:  String   sSearchBoxWord             絞込み検索ボックス入力値
        // IN:  Int32    nDataCount                 取得件数
        // IN:  Int32    nFavoriteCount             お気に入りフォルダ件数
        // IN:  Int32    nMatchCount                関連フォルダ件数
        // IN： Boolean  bUrlRule                   URLルール判定 true:する false:しない
        // IN:  String   sUrlRuleName               URLルール名称
        // RES: String   ステータスバー状態表示メッセージ
        public static String GetStatusbarMsg( String sSearchBoxWord, Int32 nDataCount, Int32 nFavoriteCount, Int32 nMatchCount, Boolean bUrlRule, String sUrlRuleName ) {
            // Builds the status text in Japanese: without a search word it reports the count with
            // the rule name and favorite count in brackets; with one it reports the hits and
            // brackets zero related folders and favorites.
            try {
                String sStatusbarMsg = "";
                //
                // 絞込みキーワードなし
                //
                if ( sSearchBoxWord.Trim().Length == 0 ) {
                    // A zero total gives the "not registered" text and no condition brackets.
                    if ( nDataCount == 0 ) {
                        sStatusbarMsg = "フォルダは未登録です";
                    } else {
                        sStatusbarMsg = nDataCount.ToString() + "件の関連フォルダがあります";
                        String sCondition = "";
                        // Rule name and favorite count are joined with two spaces; the brackets
                        // appear only if one of them is present.
                        if ( sUrlRuleName.Trim().Length > 0 ) {
                            sCondition = sCondition + "URLルール " + sUrlRuleName.Trim();
                        }
                        if ( nFavoriteCount > 0 ) {
                            if ( sCondition.Length > 0 ) {
                                sCondition += "  ";
                            }
                            sCondition = sCondition + "お気に入りフォルダ " + nFavoriteCount.ToString() + "件";
                        }
                        if ( sCondition.Length > 0 ) {
                            sStatusbarMsg = sStatusbarMsg + " (" + sCondition + ")";
                        }
                    }
                //
                // 絞込みキーワードあり
                //
                } else {
                    // 検索語句
                    sStatusbarMsg = "検索語句 " + sSearchBoxWord.Trim() + " に該当するフォルダ";
                    // With a search word, zero hits give the "not registered" text for that word.
                    if ( nDataCount == 0 ) {
                        sStatusbarMsg += "は未登録です";
                    } else {
                        sStatusbarMsg = sStatusbarMsg + "が" + nDataCount.ToString() + "件あります";
                        // Brackets are added only when no related folders were found or favorites
                        // were merged; with both, they are separated by one space.
                        if ( nMatchCount == 0 || nFavoriteCount > 0 ) {
                            sStatusbarMsg += " (";
                            if ( nMatchCount == 0 ) {
                                sStatusbarMsg += "関連フォルダ0件";
                                if ( nFavoriteCount > 0 ) {
                                    sStatusbarMsg += " ";
                                }
                            }
                            if ( nFavoriteCount > 0 ) {
                                sStatusbarMsg = sStatusbarMsg + "お気に入りフォルダ" + nFavoriteCount.ToString() + "件";
                            }
                            sStatusbarMsg += ")";
                        }
                    }
                }
                return sStatusbarMsg;
            } catch ( System.Exception ) {
                StackTrace stackTrace = new StackTrace();
                return "";
            }
        }

		// =======================
        // フォルダリストの再配置
        // =======================
		public static bool SortFolderList( Int32  nSortItem,
										   Boolean bSortAsc,
                                           Boolean bDisplayFolderPath,
										   ref SelectFolderList[] sfl ) {
			// Sorts without tracking a selected row; a fresh SelectFolderList is passed and the
			// new position is thrown away.
			try {
                Int32 nNewSelectPos = -1;
                return SortFolderList( nSortItem, bSortAsc, bDisplayFolderPath, new SelectFolderList(), out nNewSelectPos, ref sfl );
			} catch ( System.Exception ) {
				StackTrace stackTrace = new StackTrace();
				return false;
			}
		}

        /// <summary>
        /// Sorts sfl with MargeSortFolderList using the given sort item and direction, then finds
        /// where the selected row sfl ended up. The row is matched first by folder type and history
        /// index, then by folder or title text, program path, update time and URL. nNewSelectPos is
        /// its new index, or -1 when no row matches or the selection has a negative history index.
        /// </summary>
        public static bool SortFolderList( Int32 nSortItem,
                                           Boolean bSortAsc,
                                           Boolean bDisplayFolderPath,
                                           SelectFolderList sflSelect,
                                           out Int32 nNewSelectPos,
                                           ref SelectFolderList[] sfl ) {
            nNewSelectPos = -1;
            try {
                // マージソートで並べ替え
                MargeSortFolderList( ref sfl, nSortItem, bSortAsc, bDisplayFolderPath );

                // 選択中のフォルダの移動先を探し、コントロールの選択位置を返す
                if ( sflSelect.nFolderHistoryPos >= 0 ) {
                    // When full paths are not displayed, the title text is compared instead of the
                    // folder path, matching what the list shows.
                    String sSelectFolderUpper     = sflSelect.sFolderUpper;
                    Int32  nSelectFolderLen       = sflSelect.nFolderLen;
                    if ( !bDisplayFolderPath ) {
                        sSelectFolderUpper        = sflSelect.sItemTitleUpper;
                        nSelectFolderLen          = sflSelect.nItemTitleLen;
                    }
                    // The first row that passes every check is taken and the search stops.
                    for ( Int32 i = 0; i < sfl.Length; i++ ) {
                        if ( sfl[i].nFolderType == sflSelect.nFolderType
                          && sfl[i].nFolderHistoryPos == sflSelect.nFolderHistoryPos ) {
                            String sWorkUpper             = sfl[i].sFolderUpper;
                            Int32  nWorkLen               = sfl[i].nFolderLen;
                            if ( !bDisplayFolderPath ) {
                                sWorkUpper                = sfl[i].sItemTitleUpper;
                                nWorkLen                  = sfl[i].nItemTitleLen;
                            }
                            // Length is compared before the strings, so rows of other lengths are
                            // rejected without a string compare.
                            if ( nSelectFolderLen == nWorkLen
                              && sWorkUpper.CompareTo( sSelectFolderUpper ) == 0
                              && sfl[i].sProgramPath.CompareTo( sflSelect.sProgramPath ) == 0
                              && sfl[i].dtUpdateTime.CompareTo( sflSelect.dtUpdateTime ) == 0
                              && sfl[i].sUrlString.CompareTo( sflSelect.sUrlString ) == 0 ) {
                                //結果リストにおいて「フォルダ」「プログラム」「日時」「URL」が全て一致の場合
                                nNewSelectPos = i;
                                break;
                            }
                        }
                    }
                }
                return true;
            } catch ( System.Exception ) {
                StackTrace stackTrace = new StackTrace();
                return false;
            }
        }
	}
}
