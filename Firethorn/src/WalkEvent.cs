/*
 * Represents one step of a tree walk as one of three cases: entering a syntax node, leaving one,
 * or visiting a token. The factory methods build the nested case classes. Tag numbers the cases,
 * and ItemValue fetches the wrapped item, so equality and hashing can compare the kind first and
 * then the item. An EnterNode and a LeaveNode for the same node are therefore not equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Firethorn.Red
{
    public abstract class WalkEvent : IEquatable<WalkEvent>, IStructuralEquatable
    {
        internal WalkEvent()
        {
        }

        public static WalkEvent NewEnterNode(SyntaxNode item) => new EnterNode(item);

        public static WalkEvent NewLeaveNode(SyntaxNode item) => new LeaveNode(item);

        public static WalkEvent NewOnToken(SyntaxToken item) => new OnToken(item);

        public bool IsEnterNode => this is EnterNode;

        public bool IsLeaveNode => this is LeaveNode;

        public bool IsOnToken => this is OnToken;

        /// <summary>
        /// Maps each case to a number: EnterNode is 0, LeaveNode is 1 and OnToken is 2, and any
        /// other subclass also falls to 0.
        /// </summary>
        public int Tag
        {
            get
            {
                if (this is OnToken)
                {
                    return 2;
                }
                if (this is LeaveNode)
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the wrapped node or token as an object, so the shared equality and hashing code
        /// can treat all three cases alike; it yields null for an unknown case.
        /// </summary>
        private object ItemValue => this switch
        {
            OnToken token => token.Item,
            LeaveNode leave => leave.Item,
            EnterNode enter => enter.Item,
            _ => null,
        };

        public override string ToString() => this switch
        {
            OnToken token => "OnToken " + token.Item,
            LeaveNode leave => "LeaveNode " + leave.Item,
            EnterNode enter => "EnterNode " + enter.Item,
            _ => string.Empty,
        };

        public int GetHashCode(IEqualityComparer comp)
        {
            object item = ItemValue;
            int hash = Tag;
            // Mixes the tag into the item hash. Tag 1 adds (1<<6)+(1>>2)=64 and tag 2 adds 128, so
            // the same node hashed as an EnterNode and as a LeaveNode lands on different values.
            return -1640531527 + ((item == null ? 0 : comp.GetHashCode(item)) + ((hash << 6) + (hash >> 2)));
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(EqualityComparer<object>.Default);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is not WalkEvent other || Tag != other.Tag)
            {
                return false;
            }
            object mine = ItemValue;
            object theirs = other.ItemValue;
            // A null item equals only another null item, so the comparer is never called with
            // null.
            if (mine == null || theirs == null)
            {
                return mine == null && theirs == null;
            }
            return comp.Equals(mine, theirs);
        }

        public bool Equals(WalkEvent obj)
        {
            if (obj == null || Tag != obj.Tag)
            {
                return false;
            }
            // Unlike the comparer overload, this compares the items with their own Equals.
            return object.Equals(ItemValue, obj.ItemValue);
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is WalkEvent other)
            {
                return Equals(other);
            }
            return false;
        }

        public class EnterNode : WalkEvent
        {
            internal readonly SyntaxNode item;

            internal EnterNode(SyntaxNode item)
            {
                this.item = item;
            }

            public SyntaxNode Item => item;
        }

        public class LeaveNode : WalkEvent
        {
            internal readonly SyntaxNode item;

            internal LeaveNode(SyntaxNode item)
            {
                this.item = item;
            }

            public SyntaxNode Item => item;
        }

        public class OnToken : WalkEvent
        {
            internal readonly SyntaxToken item;

            internal OnToken(SyntaxToken item)
            {
                this.item = item;
            }

            public SyntaxToken Item => item;
        }
    }
}
