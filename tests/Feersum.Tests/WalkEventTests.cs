/*
 * Checks that WalkEvent values made from the same case and the same node or token compare and hash
 * equal, while a different case or node does not. The test also pins each case's tag number, kind
 * flag and text form.
 */
using System.Collections.Generic;
using Firethorn.Red;
using Xunit;

namespace Feersum.Tests
{
    public class WalkEventTests
    {
        [Fact]
        public void EventsOfOneKindForOneItemAreEqual()
        {
            var name = new SyntaxToken("x");
            var node = new SyntaxNode(new SyntaxToken("("), new SyntaxNode(name), new SyntaxToken(")"));
            WalkEvent enter = WalkEvent.NewEnterNode(node), leave = WalkEvent.NewLeaveNode(node), token = WalkEvent.NewOnToken(name);

            Assert.True(enter.Equals(WalkEvent.NewEnterNode(node)));
            Assert.True(enter.Equals((object)WalkEvent.NewEnterNode(node)));
            Assert.True(token.Equals(WalkEvent.NewOnToken(name), EqualityComparer<object>.Default));
            Assert.Equal(enter.GetHashCode(), WalkEvent.NewEnterNode(node).GetHashCode());
            Assert.False(enter.Equals(leave));
            Assert.False(enter.Equals((object)leave, EqualityComparer<object>.Default));
            // The new node holds the same token but not the parentheses, so the events differ.
            Assert.False(enter.Equals(WalkEvent.NewEnterNode(new SyntaxNode(name))));

            // Tags follow the case order: enter 0, leave 1, token 2.
            Assert.Equal(new[] { 0, 1, 2 }, new[] { enter.Tag, leave.Tag, token.Tag });
            Assert.True(enter.IsEnterNode && leave.IsLeaveNode && token.IsOnToken);
            // The node is rendered as its tokens' text, so the node built from "(", "x" and ")"
            // prints as "(x)".
            Assert.Equal("EnterNode (x)", enter.ToString());
            Assert.Equal("LeaveNode (x)", leave.ToString());
            Assert.Equal("OnToken x", token.ToString());
        }
    }
}
