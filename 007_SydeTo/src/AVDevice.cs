/*
 * Pairs a category with a name; CopyFrom overwrites both from another device.
 */
namespace SydeTo
{

    public class AVDevice
    {
        public void CopyFrom(AVDevice src)
        {
            Category = src.Category;
            Name = src.Name;
        }

        public string Category = "";
        public string Name = "";
    }

}
