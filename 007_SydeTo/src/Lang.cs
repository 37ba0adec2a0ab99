namespace SydeTo
{
    public class Lang : BasicUtility.Lang
    {
    }
}
