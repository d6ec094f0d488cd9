/*
 * Extension methods that give a DataTable its columns from a name/type spec and copy rows into it
 * from other tables, matched by column name. Create resets the table before defining columns, so
 * earlier rows, columns and constraints are lost. The row loaders fill only the columns both
 * tables share and leave the rest at their defaults.
 */
namespace BelbeLio.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class DataTableExtension
    {
        /// <summary>
        /// データテーブルの項目定義を行う
        /// </summary>
        /// <param name="self">【this】対象データテーブル</param>
        /// <param name="tableName">テーブル名</param>
        /// <param name="columnSpecs">項目定義</param>
        public static void Create(this DataTable self, string tableName, string[][] columnSpecs)
        {
            self.Reset();
            self.TableName = tableName;
            for (int i = 0; i < columnSpecs[0].Length; i++)
            {
                DataColumn column = new DataColumn();
                column.ColumnName = columnSpecs[0][i];
                // Type names are taken from the System namespace: "String" resolves to
                // System.String and "Int32" to System.Int32.
                column.DataType = Type.GetType("System." + columnSpecs[1][i]);
                self.Columns.Add(column);
            }
        }

        /// <summary>
        /// データ行を一括追加する。
        /// </summary>
        /// <param name="self">【this】対象データテーブル</param>
        /// <param name="rows">追加するデータ行</param>
        public static void LoadDataRows(this DataTable self, DataRow[] rows)
        {
            if (rows.Length == 0)
            {
                return;
            }

            List<string> columnNames = new List<string>();

            // The shared columns come from the first row's table only, so every row in the array
            // is read with that row's schema.
            foreach (DataColumn column in rows[0].Table.Columns)
            {
                if (self.Columns.Contains(column.ColumnName))
                {
                    columnNames.Add(column.ColumnName);
                }
            }

            foreach (DataRow row in rows)
            {
                DataRow newRow = self.NewRow(); // 新レコードの作成

                foreach (string columnName in columnNames)
                {
                    newRow[columnName] = row[columnName];
                }

                // Each row is added as soon as it is built; if Rows.Add throws, for example on a
                // duplicate primary key, the rows added before it stay in the table.
                self.Rows.Add(newRow); // テーブルに追加
            }
        }

        /// <summary>
        /// データ行を一行追加する。
        /// </summary>
        /// <param name="self">【this】対象データテーブル</param>
        /// <param name="srcRow">追加するデータ行</param>
        public static void LoadDataRow(this DataTable self, DataRow srcRow)
        {
            List<string> columnNames = new List<string>();

            foreach (DataColumn column in srcRow.Table.Columns)
            {
                if (self.Columns.Contains(column.ColumnName))
                {
                    columnNames.Add(column.ColumnName);
                }
            }

            DataRow newRow = self.NewRow(); // 新レコードの作成

            foreach (string columnName in columnNames)
            {
                newRow[columnName] = srcRow[columnName];
            }
            self.Rows.Add(newRow); // テーブルに追加
        }

        public static void RemoveDataRows(this DataTable self, DataRow[] rows)
        {
            foreach (DataRow row in rows)
            {
                // Rows.Remove throws when a row does not belong to this table.
                self.Rows.Remove(row);
            }
        }
    }
}
