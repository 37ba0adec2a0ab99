using System.IO;
using System.Reflection;
using BasicUtility;
using Xunit;

[Collection("Suite")]
public class BasicUtilityTests
{
    [Fact]
    public void LangFindsFrameKeyAndFallsBackToDefault()
    {
        string path = Path.Combine(Path.GetTempPath(), "lang_test_res.xml");
        File.WriteAllText(path, "<res><frame name=\"frmA\"><tag name=\"k\">Hello %p\\nthere</tag></frame></res>");
        Lang.Init(path);
        try
        {
            Assert.Equal("Hello " + Lang.PRODUCT_NAME + "\nthere", Lang.GetResource("frmA", "k", "x"));
            Assert.Equal("def", Lang.GetResource("frmA", "missing", "def"));
            Assert.Equal("in " + Lang.PRODUCT_NAME, Lang.GetResource("noFrame", "k", "in %p"));
        }
        finally
        {
            // The other test classes read the suite's strings.
            Lang.Init(Path.Combine(Path.GetDirectoryName(typeof(Lang).Assembly.Location), "res.xml"));
        }
    }

    [Fact]
    public void DpiScalingRoundsUp()
    {
        FieldInfo x = typeof(FSUtility).GetField("fDpiX", BindingFlags.NonPublic | BindingFlags.Static);
        FieldInfo y = typeof(FSUtility).GetField("fDpiY", BindingFlags.NonPublic | BindingFlags.Static);
        x.SetValue(null, 144f);
        y.SetValue(null, 120f);
        Assert.Equal(15, FSUtility.ScaleX_ByDpi(10));
        Assert.Equal(9, FSUtility.ScaleY_ByDpi(7));
        x.SetValue(null, 0f);
        y.SetValue(null, 0f);
    }
}
