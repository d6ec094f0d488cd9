/*
 * Grades a CSV of read mark-sheet values for one form against that form's score master and writes
 * the results to an Excel workbook. Execute drives the run: it finds the CSV (asking the user when
 * the default file is missing) and loads the score and result masters into the private fields. It
 * then reads the CSV line by line, scoring each line with ScoringForLine into a reused list that
 * CreateExcelRow turns into a sheet row. The other methods read those fields, so Execute must fill
 * them first. Afterwards the result sheet is sorted and headed, duplicate or malformed IDs go to
 * the error sheet, the book is saved with a retry loop, and the column widths are fitted in a
 * second pass.
 */
using ClosedXML.Excel;
using ClosedXML.Graphics;
using BelbeLio.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BelbeLio.ScoringForMRead {
    internal partial class Scoring {
        // お試し利用時の最大採点行数
        private static readonly int maxDataCount = 100;
        #region privateフィールド
        /// <summary>
        /// One row per scoring item, in master order; ScoringForLine appends one value per item,
        /// and the first row's 列数 sets the expected ID length.
        /// </summary>
        DataRow[] _rowsScore;
        DataRow[] _rowsResult;
        /// <summary>
        /// Kept as a field so FormulaScore can call Compute on it; cleared at the end of Execute.
        /// </summary>
        MstResult _mstResult;
        string _idName;
        int _idLength;
        /// <summary>
        /// Sum over all items of each item's largest point value, worked out by MaxScore;
        /// FormulaScore clamps its results to it.
        /// </summary>
        int _maxScore;
        #endregion
        #region publicメソッド
        /// <summary>
        /// 採点開始
        /// </summary>
        /// <param name="formCode">様式印影チェック用コード</param>
        internal void Execute(string formCode) {
            // お試し版メッセージ
            if (!Program.s_license.ValidLicense) {
                // Trial users are only warned here; the actual cut-off happens in the read loop
                // below.
                MessageBox.Show("お試しでは" + maxDataCount.ToString() + "行のみ採点処理が行われます。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // 様式マスタを読み込み
            MstForm mstForm = new MstForm();
            mstForm.LoadFile();
            var formRow = mstForm.GetFormRow(formCode);

            // 採点対象CSVファイルを検索
            string fileName = (formRow["ファイル名"].ToStringOrEmpty("").Length == 0) ? formCode : formRow["ファイル名"].ToString();
            var openFileDialog = new OpenFileDialog();
            string filePath = Program.s_basePath + Program.s_csvDir;
            // The default input is "<name>-読取値.csv" in the CSV folder; the file dialog only
            // appears when that file is absent.
            string csvFile = fileName + "-読取値.csv";
            string csvPath = filePath + "\\" + csvFile;
            if (!File.Exists(csvPath)) {
                openFileDialog.Title = "採点する読取値CSVファイルを選択してください";
                openFileDialog.InitialDirectory = filePath;
                openFileDialog.FileName = csvFile;
                openFileDialog.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";

                // Cleared so that a cancelled dialog leaves it empty and the length check below
                // ends the run.
                csvPath = "";
                if (openFileDialog.ShowDialog() == DialogResult.OK) {
                    csvPath = openFileDialog.FileName;
                }

                if (csvPath.Length == 0) {
                    MessageBox.Show("採点処理はキャンセルされました。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                filePath = Path.GetDirectoryName(csvPath);
                fileName = Path.GetFileNameWithoutExtension(csvPath);
                // Drops the four-character "-読取値" suffix so the output file name is built from the
                // base name, e.g. "A01-読取値" becomes "A01".
                if (fileName.Right(4) == "-読取値") {
                    fileName = fileName.Substring(0, fileName.Length - 4);
                }
                // A file named only "-読取値.csv" leaves an empty name, so the form code is used
                // instead.
                if (fileName.Length == 0) {
                    fileName = formCode;
                }
            }

            // 採点マスタを読み込み
            MstScore mstScore = new MstScore();
            mstScore.LoadFile(formCode);
            _rowsScore = mstScore.TableRef.AsEnumerable().ToArray();

            // 配点の合計を求める
            _maxScore = this.MaxScore();

            // 採点結果マスタを読み込み
            _mstResult = new MstResult();
            _mstResult.LoadFile(formCode);
            _rowsResult = _mstResult.TableRef.AsEnumerable().ToArray();
            // The ID label comes from the first result-master row and the ID length from the first
            // score-master row; an empty table in either master throws here.
            _idName = _rowsResult[0]["表示1"].ToStringOrEmpty("");
            _idLength = int.Parse(_rowsScore[0]["列数"].ToString());

            // Excel出力フォルダ
            string resultPath = Program.s_basePath + Program.s_resultDir;
            // An empty result-folder setting means the workbook is written next to the CSV.
            if (Program.s_resultDir.Length == 0) {
                resultPath = filePath;
            }
            lock (typeof(Application)) {
                if (!Directory.Exists(resultPath)) {
                    Directory.CreateDirectory(resultPath);
                }
            }

            // Excelファイルオブジェクト
            LoadOptions.DefaultGraphicEngine = new DefaultGraphicEngine("Carlito");
            XLWorkbook xlsBook = new XLWorkbook();
            xlsBook.Style.Font.SetFontName("メイリオ").Font.SetFontSize(11);
            var xlsResult = xlsBook.Worksheets.Add("採点結果");
            var xlsError = xlsBook.Worksheets.Add("エラー");

            // CSVを読み込んで採点する
            List<string> scores = new List<string>();
            // Gathers one entry per scored line as [CSV line number, ID string, first CSV field];
            // CreateErrorList checks these for bad and repeated IDs.
            List<string[]> idList = new List<string[]>();
            Cursor.Current = Cursors.WaitCursor;
            bool isError = false;
            using (StreamReader sr = new StreamReader(csvPath, Encoding.GetEncoding("Shift_JIS"))) {
                // csvRow counts every physical line, skipped label lines included, so it matches
                // the line number in the file; count counts only data lines, for the trial limit.
                int csvRow = 0;
                int count = 0;
                while (!sr.EndOfStream) {
                    csvRow++;
                    string[] csv = sr.ReadLine().Split(',');
                    // Lines labelled as column numbers, answer, point or total input are master
                    // lines, not answers; they are skipped before the trial count.
                    if (csv[0] == "列番号" || csv[0] == "正答入力" || csv[0] == "配点入力" || csv[0] == "集計入力") { continue; }
                    // お試し利用時のデータを絞る
                    if (!Program.s_license.ValidLicense) {
                        if (count++ >= maxDataCount) {
                            break;
                        }
                    }
                    // A column-count mismatch aborts the whole run; the book is disposed below and
                    // nothing is saved.
                    isError = !ScoringForLine(csvRow, csv, ref scores, ref idList);
                    if (isError) {
                        break;
                    }
                    // 採点結果行を追加
                    this.CreateExcelRow(csvRow, xlsResult, xlsError, scores);
                }
                sr.Close();
            }
            if (isError) {
                xlsBook.Dispose();
                return;
            }

            // 採点結果を評価順にソートする
            if (scores.Count > 0) {
                // scores is non-empty only if at least one data line was scored. Sorting happens
                // before the header rows are inserted, so the headers stay on top.
                xlsResult.Sort();
            }

            // 列見出しを作成
            this.CreateResultHeader(xlsResult);

            // エラー一覧の表示
            int errorCount = this.CreateErrorList(xlsError, idList);
            Cursor.Current = Cursors.Default;

            // Excelファイルを保存
            string xlsFile;
            DialogResult ret;
            // The name carries only month and day, so a rerun on the same day writes to the same
            // file.
            xlsFile = resultPath + "\\" + fileName + "-採点結果-" + DateTime.Now.ToString("MMdd") + ".xlsx";
            // Any exception from SaveAs is reported as the file being open; Retry loops, and
            // Cancel leaves ret at Cancel, which skips the autofit and shows the cancel message.
            do {
                try {
                    xlsBook.SaveAs(xlsFile);
                    ret = DialogResult.OK;
                } catch {
                    ret = MessageBox.Show("Excelファイル" + Environment.NewLine + Environment.NewLine + xlsFile + Environment.NewLine + Environment.NewLine + "が開いています。" + Environment.NewLine + Environment.NewLine + "閉じてください。", Program.s_appTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
                }
            } while (ret == DialogResult.Retry);
            xlsBook.Dispose();
            if (ret == DialogResult.OK) {
                // Column widths are fitted by automating an installed Excel through COM after the
                // save, or by ClosedXML where Excel can't be had; either opens and saves the file
                // again.
                this.AutoFitExcelBook(xlsFile);
            }

            if (ret == DialogResult.OK) {
                MessageBox.Show("採点結果を" + Environment.NewLine + Environment.NewLine + xlsFile + Environment.NewLine + Environment.NewLine + "に出力しました。" + (errorCount > 0 ? Environment.NewLine + Environment.NewLine + _idName + "の誤りまたは重複があります。" + Environment.NewLine + "採点結果のエラーシートを参照してください。" : ""), Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show("採点処理はキャンセルされました。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            _mstResult = null;
        }
        #endregion

        #region Privateメソッド
        /// <summary>
        /// 配点の合計
        /// </summary>
        /// <returns></returns>
        private int MaxScore() {
            // 配点 may hold several semicolon-separated points, one per answer pattern, and the
            // largest one counts. For example, "3;1;" gives 3, 1 and 0 (a blank counts as 0), so
            // the item adds 3. Text that is not a number throws.
            int result = 0;
            foreach (DataRow row in _rowsScore) {
                int max = 0;
                string[] points = row["配点"].ToStringOrEmpty("").Split(';');
                foreach (string s in points) {
                    int point = int.Parse(s.Trim().EmptyToNull() ?? "0");
                    if (point > max) {
                        max = point;
                    }
                }
                result += max;
            }
            return result;
        }

        /// <summary>
        /// CSVを行を採点する
        /// </summary>
        /// <param name="line">行番号</param>
        /// <param name="csv">CSV行</param>
        /// <param name="scores">採点結果</param>
        /// <param name="idList">ID一覧</param>
        /// <returns>成功=true</returns>
        private bool ScoringForLine(int line, string[] csv, ref List<string> scores, ref List<string[]> idList) {
            // The list is reused for every line. Index 0 is the CSV line number, 1 is the first
            // CSV field, and each item that follows adds one value. FormulaScore reads index 2 as
            // the ID, so the ID item is expected to be the first one.
            scores.Clear();
            scores.Add(line.ToString());
            scores.Add(csv[0]);
            foreach (DataRow rowScore in _rowsScore) {
                int start = int.Parse(rowScore["開始列"].ToString());
                int length = int.Parse(rowScore["列数"].ToString());
                // An item needs start+length fields; e.g. start 5 with length 3 requires at least
                // 8.
                if (csv.Length < (start + length)) {
                    MessageBox.Show("列数が採点マスタと一致していません！" + Environment.NewLine + "処理を中止します。", Program.s_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                switch (rowScore["採点区分"].ToString()) {
                case "ID": {
                        string val = "";
                        for (int j = 0; j < length; j++) {
                            // Blank ID columns become spaces so digit positions are kept: fields
                            // "1", "", "3" give "1 3". CreateErrorList later strips the spaces and
                            // checks the length.
                            val += csv[start + j].EmptyToNull() ?? " ";
                        }
                        scores.Add(val);
                        idList.Add(new string[] { line.ToString(), val, csv[0] });
                        break;
                    }
                case "マーク値":
                    // Raw fields are concatenated; if all of them are empty the value is "0".
                    scores.Add(string.Join(null, csv, start, length).EmptyToNull() ?? "0");
                    break;
                case "正答採点": {
                        int score = 0;
                        // 正答 lists alternative patterns separated by ';'. Each pattern gives
                        // per-column answers separated by ','. Each column answer is a
                        // space-separated token list. The first pattern that fully matches decides
                        // the points.
                        string[] anss = rowScore["正答"].ToString().Split(';');
                        for (int i = 0; i < anss.Length; i++) {
                            // 正答を","で分解し、配列[0]に列1の正答が、配列[1]に列2の正答が入る
                            string[] ans = anss[i].Split(',');
                            // 読取値にマークがない(-1)があれば空白にして分離する
                            for (int j = 0; j < ans.Length; j++) {
                                List<string> marks = new List<string>(csv[start + j].Trim().Split(' '));
                                for (int k = marks.Count - 1; k >= 0; k--) {
                                    if (marks[k] == "-1") {
                                        marks.RemoveAt(k);
                                    }
                                }
                                // 正答を空白で分離する
                                List<string> ok = new List<string>(ans[j].Trim().Split(' '));
                                // maxOkCount counts all tokens, minOkCount counts every token
                                // except "*", and ok keeps only the tokens that are neither "?"
                                // nor "*". For example, "1 *" allows one or two marks that include
                                // 1, while "1 ?" requires exactly two marks that include 1.
                                int maxOkCount = ok.Count;
                                int minOkCount = 0;
                                for (int k = ok.Count - 1; k >= 0; k--) {
                                    if (ok[k] != "*") {
                                        minOkCount++;
                                    }
                                    if (ok[k] == "?" || ok[k] == "*") {
                                        ok.RemoveAt(k);
                                    }
                                }
                                // 読取値が正答以外を含んでいれば終了
                                if (marks.Count < minOkCount || marks.Count > maxOkCount) {
                                    score = 0;
                                    break;
                                }
                                // Counts the marks found in ok; the column passes only when that
                                // count equals the number of required tokens.
                                int count = 0;
                                foreach (string item in marks) {
                                    if (ok.Contains(item)) {
                                        count++;
                                    }
                                }
                                if (ok.Count != count) {
                                    score = 0;
                                    break;
                                }
                                // -1 means every column checked so far matched; a failing column
                                // resets it to 0, and the loop moves on to the next pattern.
                                score = -1;
                            }
                            // 正答していれば配点の文字列を送る
                            if (score == 0) { continue; }
                            string[] scs = rowScore["配点"].ToString().Split(';');
                            // Pattern i earns the i-th point value, or the last one when 配点 has
                            // fewer entries; e.g. "5;2" with pattern index 2 gives 2.
                            score = int.Parse(i > scs.Length - 1 ? scs[scs.Length - 1] : scs[i]);
                            break;
                        }
                        // If no pattern matched, 0 is recorded.
                        scores.Add(score.ToString());
                        break;
                    }
                // Other item types add no value, so later values in scores are no longer aligned
                // with the master rows.
                default:
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// エラー一覧に範囲外エラーを表示する
        /// </summary>
        /// <param name="resultRow">結果行</param>
        /// <param name="index">演算インデックス</param>
        /// <param name="result">結果列</param>
        /// <param name="xlsError">エラー一覧シート</param>
        private void OutOfRangeError(int resultRow, int index, DataRow result, IXLWorksheet xlsError) {
            // Only writes for result row 1 or below, so the message is logged once rather than
            // once per CSV line.
            if (resultRow > 1) {
                return;
            }
            // On an empty sheet this gives row 2, leaving row 1 for the header that
            // CreateErrorList writes.
            int errorRow = (xlsError.LastRowUsed() == null ? 1 : xlsError.LastRowUsed().RowNumber()) + 1;
            xlsError.Cell(errorRow, 3).Value = result["表示1"].ToStringOrEmpty("") + result["表示2"].ToStringOrEmpty("") + " : 採点No " + index.ToString() + " が範囲外です。";
        }

        /// <summary>
        /// 演算式による値を求める
        /// </summary>
        /// <param name="scores">採点結果行</param>
        /// <param name="formula">演算式配列</param>
        /// <param name="score">現在値</param>
        /// <param name="xlsError">エラー一覧シート</param>
        /// <returns></returns>
        private int FormulaScore(List<string> scores, string[] formula, int score, IXLWorksheet xlsError) {
            int result = 0;
            int errorRow = (xlsError.LastRowUsed() == null ? 1 : xlsError.LastRowUsed().RowNumber()) + 1;
            if (formula.Length > 0) {
                // The expression is the current score followed by the formula with $v replaced.
                // With score 40, "*2" becomes "40*2" and "+$v/2" becomes "40+40/2". formula[1] is
                // used only in the messages.
                string ret = _mstResult.Compute(score.ToString() + formula[0].Replace("$v", score.ToString()));
                // An empty result from Compute means the expression failed; the error row records
                // the CSV line, the ID, the message and the first CSV field, matching the error
                // sheet's header columns.
                if (ret.Length == 0) {
                    xlsError.Cell(errorRow, 1).Value = scores[0];
                    xlsError.Cell(errorRow, 2).Value = scores[2];
                    xlsError.Cell(errorRow, 3).Value = "演算式 " + formula[1] + " が計算できません";
                    xlsError.Cell(errorRow, 4).Value = scores[1];
                    return result;
                } else {
                    result = int.Parse(ret);
                    // Negative results are clamped to 0 and results above _maxScore are clamped to
                    // it; each clamp is noted on the error sheet.
                    if (result < 0) {
                        xlsError.Cell(errorRow, 1).Value = scores[0];
                        xlsError.Cell(errorRow, 2).Value = scores[2];
                        xlsError.Cell(errorRow, 3).Value = "演算式 " + formula[1] + " の結果がマイナスになるため 0 にしました";
                        xlsError.Cell(errorRow, 4).Value = scores[1];
                        result = 0;
                    }
                    if (result > _maxScore) {
                        xlsError.Cell(errorRow, 1).Value = scores[0];
                        xlsError.Cell(errorRow, 2).Value = scores[2];
                        xlsError.Cell(errorRow, 3).Value = "演算式 " + formula[1] + " の結果が " + _maxScore + " を超えるため " + _maxScore + " にしました";
                        xlsError.Cell(errorRow, 4).Value = scores[1];
                        result = _maxScore;
                    }
                }
            }
            // An empty formula array yields 0.
            return result;
        }

        /// <summary>
        /// 結果の見出し行を作成する
        /// </summary>
        /// <param name="xlsResult"></param>
        private void CreateResultHeader(IXLWorksheet xlsResult) {
            // The two header rows are inserted above data that is already written and sorted; they
            // are text-formatted and take one column per result-master row, from 表示1 and 表示2.
            xlsResult.Row(1).InsertRowsAbove(2);
            xlsResult.Rows(1, 2).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center).NumberFormat.SetFormat("@");
            for (int i = 0; i < _rowsResult.Length; i++) {
                xlsResult.Cell(1, i + 1).Value = _rowsResult[i]["表示1"].ToString();
                xlsResult.Cell(2, i + 1).Value = _rowsResult[i]["表示2"].ToString();
            }
        }

        /// <summary>
        /// エラー一覧を表示する
        /// </summary>
        /// <param name="xlsSheet">エラーワークシート</param>
        /// <param name="idList">ID列反転内容リスト</param>
        /// <returns>エラー数</returns>
        private int CreateErrorList(IXLWorksheet xlsSheet, List<string[]> idList) {
            // ヘッダ行
            xlsSheet.Row(1).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center).NumberFormat.SetFormat("@");
            xlsSheet.Cell(1, 1).Value = "CSV行";
            xlsSheet.Cell(1, 2).Value = _idName;
            xlsSheet.Cell(1, 3).Value = "エラー内容";
            xlsSheet.Cell(1, 4).Value = "jpgファイル名";
            // ID列
            xlsSheet.Column(2).Style.Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center).NumberFormat.SetFormat("@");
            // Header row 1 is written first, so this is at least 2; errors that FormulaScore or
            // OutOfRangeError wrote earlier stay above the ID errors.
            int errorRow = xlsSheet.LastRowUsed().RowNumber() + 1;

            foreach (String[] row in idList) {
                // Spaces from blank columns are removed first; e.g. with an ID length of 5, "12
                // 45" leaves 4 characters and is reported.
                if (row[1].Replace(" ", "").Length != this._idLength) {
                    xlsSheet.Cell(errorRow, 1).Value = row[0];
                    xlsSheet.Cell(errorRow, 2).Value = row[1];
                    xlsSheet.Cell(errorRow, 3).Value = this._idName + "が誤っています";
                    xlsSheet.Cell(errorRow, 4).Value = row[2];
                    errorRow++;
                }
            }
            // Every line of each ID that appears more than once is listed, including IDs made only
            // of spaces.
            foreach (var id in (from x in idList
                                group x by x[1] into g
                                where g.Count() > 1
                                select g.Key).ToList()) {
                var rows = (from x in idList
                            where x[1] == id
                            select x).ToList();
                foreach (var row in rows) {
                    xlsSheet.Cell(errorRow, 1).Value = row[0];
                    xlsSheet.Cell(errorRow, 2).Value = row[1];
                    xlsSheet.Cell(errorRow, 3).Value = this._idName + "が重複しています";
                    xlsSheet.Cell(errorRow, 4).Value = row[2];
                    errorRow++;
                }
            }

            // Rows below the header, counting any earlier formula or range errors; with no errors
            // errorRow is still 2, giving 0.
            return errorRow - 2;
        }

        /// <summary>
        /// ワークシートの列幅を自動で調整する
        /// </summary>
        /// <param name="fileName">対象ブックのファイル名</param>
        private void AutoFitExcelBook(string fileName) {
            // Mono has no COM (GetTypeFromProgID throws), and without Excel the type is null.
            Type xlType;
            try {
                xlType = Type.GetTypeFromProgID("Excel.Application");
            } catch (NotImplementedException) {
                xlType = null;
            }
            if (xlType == null) {
                // Stand-in for Excel, which can't be had here: ClosedXML fits the columns of each
                // sheet to their contents and saves the book again.
                using (XLWorkbook book = new XLWorkbook(fileName)) {
                    foreach (IXLWorksheet sheet in book.Worksheets) {
                        sheet.Columns().AdjustToContents();
                    }
                    book.Save();
                }
                return;
            }
            // Late-bound COM automation; Excel's worksheet collection is indexed from 1.
            dynamic xlApp = Activator.CreateInstance(xlType);
            dynamic xlsBook = xlApp.Workbooks.Open(fileName);
            for (int i = 1; i <= xlsBook.Worksheets.Count; i++) {
                xlsBook.Worksheets(i).Cells.EntireColumn.AutoFit();
            }
            xlsBook.Save();
            xlsBook.Close();
            xlApp.Quit();
            // The application reference is released and a collection is forced so that the Excel
            // process can exit.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(xlApp);
            GC.Collect();
        }
        #endregion
    }
}
