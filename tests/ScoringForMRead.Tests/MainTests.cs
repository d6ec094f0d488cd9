/*
 * Checks two buttons of the main form in a started Session. For the manual, a shell script named
 * xdg-open is put first on PATH and writes its argument to a file. Clicking BtnManual must pass it
 * the PDF from the user folder, raising no error or message. Once the PDF is deleted, the same
 * click yields one warning. The quit test expects the program to end after BtnQuit.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BelbeLio.ScoringForMRead.Tests
{
    public class MainTests
    {
        static readonly string Manual = Session.UserPath + "/採点forマークシート読取君取扱説明書.pdf";

        [Fact]
        public void Manual_IsOpenedFromTheWorkingFolder_OrMissingIsWarned()
        {
            using (Session session = new Session().Start())
            {
                // The manual goes to xdg-open: a script of that name, first on PATH, records it.
                string bin = Session.Home + "/bin";
                Directory.CreateDirectory(bin);
                File.WriteAllText(bin + "/xdg-open", "#!/bin/sh\necho \"$1\" > \"" + bin + "/opened\"\n");
                Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
                // Only this process's PATH changes, and programs it starts inherit it, so the
                // script is found before any system xdg-open.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
                session.Click(session.Main, "BtnManual");
                // WaitFor keeps asking until the script has written its file, then yields the
                // trimmed path it was given.
                Assert.Equal(Manual, session.WaitFor(() => File.Exists(bin + "/opened") ? File.ReadAllText(bin + "/opened").Trim() : null, "xdg-open"));
                Assert.True(session.Ui(() => session.Main.Visible));
                Assert.Empty(session.Errors);
                Assert.Empty(session.Messages);

                File.Delete(Manual);
                session.Click(session.Main, "BtnManual");
                Assert.Equal("取扱説明書が削除されています。" + Environment.NewLine + Environment.NewLine + "再インストールしてください。", Assert.Single(session.Messages));
            }
        }

        [Fact]
        public void Quit_EndsTheProgram()
        {
            using (Session session = new Session().Start())
            {
                session.Click(session.Main, "BtnQuit", wait: false);
                Assert.True(session.WaitForExit());
                Assert.Empty(session.Errors);
            }
        }
    }
}
