using System;
using System.IO;
using SydeTo;
using Xunit;

/// <summary>
/// Writes the licence INI (RegData.ini under CommonApplicationData) for a test and puts back what
/// was there before.
/// </summary>
public sealed class RegData : IDisposable
{
    private static readonly string m_folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SymeRex");
    private static readonly string m_file = Path.Combine(m_folder, "SydeTo", "RegData.ini");
    private bool m_bFolder = Directory.Exists(m_folder);
    private byte[] m_old = File.Exists(m_file) ? File.ReadAllBytes(m_file) : null;

    /// The install date (null: none written) and the last day the program ran.
    public void Write(DateTime? install, DateTime last)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(m_file));
        string strInstall = install.HasValue ? "DateP5=" + Global.StrToHex(install.Value.ToString("yyyy/M/d")) : "";
        File.WriteAllLines(m_file, new[] { "[SydeTo]", "LastDate5=" + last.ToString("yyyy/M/d"), strInstall, "p5key=" });
    }

    public void Dispose()
    {
        if (m_old != null)
            File.WriteAllBytes(m_file, m_old);
        else if (!m_bFolder)
            Directory.Delete(m_folder, true);
        else
            File.Delete(m_file);
    }
}

[Collection("Suite")]
public class RegisterTests
{
    [Fact]
    public void CheckExpireDateBranches()
    {
        DateTime now = DateTime.Now;
        using (RegData reg = new RegData())
        {
            // Trial: ten days in, last run yesterday; today becomes the last run.
            reg.Write(now.AddDays(-10), now.AddDays(-1));
            Assert.Equal(20, SydeTo.Register.CheckExpireDate());
            Assert.Equal(now.ToString("yyyy/M/d"), SydeTo.Register.ReadRegINI("LastDate5"));

            // The 30th day is the last one; the 31st is expired.
            reg.Write(now.AddDays(-30), now);
            Assert.Equal(0, SydeTo.Register.CheckExpireDate());
            reg.Write(now.AddDays(-31), now);
            Assert.Equal(-1, SydeTo.Register.CheckExpireDate());

            // Clock set back: the last run lies ahead of today. Expired, and the last run stays.
            reg.Write(now.AddDays(-10), now.AddDays(3));
            Assert.Equal(-1, SydeTo.Register.CheckExpireDate());
            Assert.Equal(now.AddDays(3).ToString("yyyy/M/d"), SydeTo.Register.ReadRegINI("LastDate5"));

            // An INI without its install date counts from 100 days back: removing it starts no new trial.
            reg.Write(null, now);
            Assert.Equal(-1, SydeTo.Register.CheckExpireDate());
            Assert.Equal("", SydeTo.Register.ReadRegINI("DateP5"));
        }
    }
}
