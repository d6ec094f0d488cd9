/*
 * xUnit tests for the master tables and string helpers. They cover saving the form master and
 * reading it back, restamping files of other versions, reading a one-table file, and moving the
 * folders out of a 22.01 settings file into the directory master. They also check change detection
 * against copied original columns. Each table test starts a new Session and works on files under
 * the Session paths, so a test's files are written by earlier steps of that same test.
 */
using System.Data;
using System.IO;
using System.Linq;
using BelbeLio.Extensions;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Sets the Program paths from the new Session before the table is created. It then saves
        /// two rows, A01 國語 and B02 数学, which the tests below read back by code.
        /// </summary>
        static MstForm SavedForms()
        {
            new Session();
            Program.s_basePath = Session.UserPath;
            Program.s_masterDir = "\\■採点マスタ";
            MstForm forms = new MstForm();
            forms.Create();
            forms.LoadDataRows(new[] { NewRow(forms, "A01", "国語"), NewRow(forms, "B02", "数学") });
            forms.SaveFile();
            return forms;
        }

        /// <summary>
        /// The row takes its columns from the table's schema but is not added to it; LoadDataRows
        /// receives it afterwards.
        /// </summary>
        static DataRow NewRow(MstForm forms, string code, string name)
        {
            DataRow row = forms.TableRef.NewRow();
            row["用紙コード"] = code;
            row["用紙名"] = name;
            return row;
        }

        [Fact]
        public void SaveFile_WritesInfoTableWithVersion_AndLoadFileReadsTheRowsBack()
        {
            SavedForms();
            // The saved file holds an info table whose content is the current version, 24.01.
            string xml = File.ReadAllText(Session.MasterPath + "/form.xml");
            Assert.Contains("<情報内容>24.01</情報内容>", xml);

            MstForm loaded = new MstForm();
            loaded.LoadFile();
            Assert.Equal(new[] { "A01", "B02" }, loaded.Table.AsEnumerable().Select(r => r["用紙コード"].ToString()));
            Assert.Equal("数学", loaded.GetFormRow("B02")["用紙名"]);
            // A missing file gives an empty table with the columns.
            File.Delete(Session.MasterPath + "/form.xml");
            loaded.LoadFile();
            Assert.Empty(loaded.TableRef.Rows);
            Assert.True(loaded.TableRef.Columns.Contains("ファイル名"));
        }

        [Fact]
        public void LoadFile_OtherVersion_IsStampedAndSaved_AndOneTableIsData()
        {
            SavedForms();
            string path = Session.MasterPath + "/form.xml";
            // Turning the version into 23.01 makes the file look older. Loading must still give
            // both rows and write the file back stamped 24.01.
            File.WriteAllText(path, File.ReadAllText(path).Replace("24.01", "23.01"));
            MstForm loaded = new MstForm();
            loaded.LoadFile();
            Assert.Equal(2, loaded.TableRef.Rows.Count);
            Assert.Contains("<情報内容>24.01</情報内容>", File.ReadAllText(path));

            // A file of one table has no info table: that table is the data.
            DataSet single = new DataSet("用紙マスタ");
            single.Tables.Add(loaded.Table);
            using (StreamWriter writer = new StreamWriter(path))
            {
                // XmlSerializer writes a DataSet with only this one table, so there is no info
                // table to find.
                new System.Xml.Serialization.XmlSerializer(typeof(DataSet)).Serialize(writer, single);
            }
            loaded = new MstForm();
            loaded.LoadFile();
            Assert.Equal("国語", loaded.GetFormRow("A01")["用紙名"]);
        }

        [Fact]
        public void LoadFile_Settings2201_MovesTheFoldersIntoDirectoryXml()
        {
            new Session();
            MstSettings settings = new MstSettings();
            settings.Create();
            settings.SetItemValue("マスタ保存ディレクトリ", "/data/work/Master");
            settings.SetItemValue("読取値CSVディレクトリ", "/data/work/CSV");
            settings.SetItemValue("採点結果出力ディレクトリ", "/data/work/Result");
            settings.SetItemValue("ライセンスキー", "KEY");
            settings.SaveFile();
            string path = Session.SettingsPath + "/settings.xml";
            // A 22.01 settings file makes LoadFile move the folders. Here the prefix /data/work
            // becomes a directory row with /Master, /CSV and /Result. The master folder setting is
            // emptied, and the license key is kept.
            File.WriteAllText(path, File.ReadAllText(path).Replace("24.01", "22.01"));

            settings = new MstSettings();
            settings.LoadFile();
            Assert.Equal("", settings.GetItemValue("マスタ保存ディレクトリ"));
            Assert.Equal("KEY", settings.LicenseKey);
            Assert.Contains("<情報内容>24.01</情報内容>", File.ReadAllText(path));

            MstDirectory directory = new MstDirectory();
            directory.LoadFile();
            DataRow row = directory.SelectDirectory("/data/work").Single();
            Assert.Equal(new object[] { "/Master", "/CSV", "/Result" }, new[] { row["Master"], row["CSV"], row["Result"] });
        }

        [Fact]
        public void IsUpdated_ComparesTheShownColumnsWithTheirOriginals()
        {
            MstForm forms = SavedForms();
            string[] columns = { "用紙コード", "用紙名" };
            // The original columns must be added and then filled with the current values. Only
            // then does IsUpdated have a baseline that matches.
            forms.AddOrigColumns(columns);
            forms.CopyToOrigColumns(columns);
            Assert.False(forms.IsUpdated());
            // An added empty row is no change.
            forms.AddNewRow(0);
            Assert.False(forms.IsUpdated());
            // Putting a value in a shown column of a row makes it differ from its original, so
            // IsUpdated turns true.
            forms.ModifyColumnValue(2, "用紙名", "英語");
            Assert.True(forms.IsUpdated());
        }

        [Fact]
        public void StringExtension_LeftMidRight()
        {
            // Left and Right return the whole string when the count is larger than the length. Mid
            // counts from zero, so Mid(2) on ABCDE gives CDE, and a start equal to the length
            // gives an empty string.
            Assert.Equal("ABC", "ABCDE".Left(3));
            Assert.Equal("AB", "AB".Left(5));
            Assert.Equal("CDE", "ABCDE".Mid(2));
            Assert.Equal("BC", "ABCDE".Mid(1, 2));
            Assert.Equal("", "AB".Mid(2));
            Assert.Equal("DE", "ABCDE".Right(2));
            Assert.Equal("AB", "AB".Right(5));
        }
    }
}
