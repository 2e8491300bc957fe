internal class NodeContext
{
    internal BlockType Node;
    internal bool IsActive;
    internal int Depth;
    internal bool IsPending;
    internal int Level;
    internal string Text;
    /// <summary>
    /// Starts inactive, not pending, at depth and level zero with empty text; only the node is
    /// supplied.
    /// </summary>
    internal NodeContext(BlockType node)
    {
        Node = node;
        IsActive = false;
        Depth = 0;
        IsPending = false;
        Level = 0;
        Text = "";
    }

    /// <summary>
    /// Each read returns a new shallow copy, so Node still refers to the same block type.
    /// </summary>
    internal NodeContext Clone
    {
        get
        {
            NodeContext c = (NodeContext)MemberwiseClone();
            return c;
        }
    }
}
