using ClosedXML.Excel;
using BelbeLio.Extensions;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace BelbeLio.ScoringForMRead {
    internal partial class Scoring {
        #region Privateメソッド
        /// <summary>
        /// 採点結果行を追加する
        /// </summary>
        /// <param name="csvRow">CSV行番号</param>
        /// <param name="xlsResult">採点結果シート</param>
        /// <param name="xlsError">エラー一覧シート</param>
        /// <param name="scores">採点結果行</param>
        private void CreateExcelRow(int csvRow, IXLWorksheet xlsResult, IXLWorksheet xlsError, List<string> scores) {
            // The row goes below the last used row; the first student is row 1, since the header
            // rows are inserted only after sorting.
            int resultRow = (xlsResult.LastRowUsed() == null ? 0 : xlsResult.LastRowUsed().RowNumber()) + 1;
            // Column i+1 is result-master row i, as in CreateResultHeader.
            for (int i = 0; i < _rowsResult.Length; i++) {
                DataRow result = _rowsResult[i];
                IXLCell cell = xlsResult.Cell(resultRow, i + 1);
                string no = result["採点No"].ToStringOrEmpty("");
                string sum = result["集計"].ToStringOrEmpty("");
                if (no.Length > 0) {
                    // 採点No n は scores[n + 1]
                    int index = int.Parse(no);
                    if (!IsScoreIndex(index, scores)) {
                        OutOfRangeError(resultRow, index, result, xlsError);
                        continue;
                    }
                    string value = scores[index + 1];
                    // The ID keeps its leading zeros as text; other values go in as numbers.
                    if (_rowsScore[index - 1]["採点区分"].ToString() != "ID" && double.TryParse(value, out double number)) {
                        cell.Value = number;
                    } else {
                        cell.Value = value;
                    }
                } else if (sum.Length > 0) {
                    // 集計: "a-b{式}, c{式}{{式}}"
                    Match matchCalc = Regex.Match(sum, @"^(.*?)(?:\{\{(.*)\}\})?$");
                    int total = 0;
                    foreach (string itemCalc in matchCalc.Groups[1].Value.Split(',')) {
                        Match match = Regex.Match(itemCalc, @"^(.*?)(?:\{(.*)\})?$");
                        string[] nums = match.Groups[1].Value.Split('-');
                        int from = int.Parse(nums[0].Trim());
                        int to = int.Parse(nums[nums.Length - 1].Trim());
                        int itemScore = 0;
                        for (int index = from; index <= to; index++) {
                            if (!IsScoreIndex(index, scores)) {
                                OutOfRangeError(resultRow, index, result, xlsError);
                                continue;
                            }
                            // 数値でない値は0
                            int.TryParse(scores[index + 1], out int value);
                            itemScore += value;
                        }
                        if (match.Groups[2].Length > 0) {
                            itemScore = this.FormulaScore(scores, new[] { match.Groups[2].Value, "{" + match.Groups[2].Value + "}" }, itemScore, xlsError);
                        }
                        total += itemScore;
                    }
                    if (matchCalc.Groups[2].Length > 0) {
                        total = this.FormulaScore(scores, new[] { matchCalc.Groups[2].Value, "{{" + matchCalc.Groups[2].Value + "}}" }, total, xlsError);
                    }
                    cell.Value = total;
                }
            }
        }

        /// <summary>
        /// 採点Noに対応する採点結果があるか
        /// </summary>
        private bool IsScoreIndex(int index, List<string> scores) {
            // scores[0] is the CSV line number and scores[1] the image file name.
            return index >= 1 && index + 1 < scores.Count;
        }
        #endregion
    }
}
