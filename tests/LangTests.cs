using System.IO;
using BasicUtility;
using Xunit;

public class LangTests
{
    [Fact]
    public void Lookup()
    {
        string path = Path.Combine(Path.GetTempPath(), "lang_test_res.xml");
        File.WriteAllText(path, "<res><frame name=\"f\"><tag name=\"k\">Hello %p\\nthere</tag></frame></res>");
        Lang.Init(path);
        Assert.Equal("Hello " + Lang.PRODUCT_NAME + "\nthere", Lang.GetResource("f", "k", "x"));
        Assert.Equal("def", Lang.GetResource("f", "missing", "def"));
    }
}
