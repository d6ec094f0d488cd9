using System;
using System.ComponentModel;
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
                // Mono 6.8 hands no document to xdg-open: Process.Start refuses the PDF.
                Exception error = Record.Exception(() => session.Click(session.Main, "BtnManual"));
                Assert.True(error == null || error.GetBaseException() is Win32Exception, error?.ToString());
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
