namespace Firethorn.Red
{
    /// <summary>
    /// A leaf of a syntax tree: a piece of the source text. Tokens compare by identity.
    /// </summary>
    public sealed class SyntaxToken
    {
        private readonly string text;

        public SyntaxToken(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }
}
