namespace zaldaTo
{
    /// <summary>
    /// Walk state of CFolderTree.GetNextNode.
    /// </summary>
    public enum EDirection
    {
        ToChild,
        ToSibling,
        ToParent
    }
}
