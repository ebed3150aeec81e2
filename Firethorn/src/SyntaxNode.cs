namespace Firethorn.Red
{
    /// <summary>
    /// A node of a syntax tree. Its children, in source order, are each a SyntaxNode or a
    /// SyntaxToken. Nodes compare by identity.
    /// </summary>
    public sealed class SyntaxNode
    {
        private readonly object[] children;

        public SyntaxNode(params object[] children)
        {
            this.children = children;
        }

        /// <summary>
        /// The source text the node covers: its children's text, joined.
        /// </summary>
        public override string ToString() => string.Concat(children);
    }
}
