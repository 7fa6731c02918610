/*
 * Base for tokens without children, plus an end-of-expression marker. A leaf keeps optional
 * attributes through AttributeCollectionOwner: a display string stored there takes precedence over
 * the subclass's own text when shown, while encoding adds the attributes to the leaf's local text.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	internal class DummyEndExpressionToken : TreeTokenLeaf
	{
		public DummyEndExpressionToken()
		{
		}
		public override TreeTokenType TokenType
		{
			get
			{
				return TreeTokenType.EOF;
			}
		}
		public override String DisplayStringWithoutAttributes
		{
			get
			{
				return "";
			}
		}
		public override ITreeToken Clone()
		{
			return new DummyEndExpressionToken();
		}
		public override void Accept(ITreeTokenVisitor visitor)
		{
			// Visiting the end marker throws BreakingException, so walks must keep clear of EOF
			// tokens, for instance by using GetChildrenWithoutEOF.
			throw new BreakingException();
		}
	}
	/// <summary>
	/// Json.NET writes only members marked for it, keeps object identity as references, and records
	/// type names for items so subclasses can be rebuilt.
	/// </summary>
	[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Serialize, ItemTypeNameHandling = Newtonsoft.Json.TypeNameHandling.All)]
	public abstract class TreeTokenLeaf : AttributeCollectionOwner, ITreeTokenLeaf, IAntlrConvertable
	{
		public abstract String DisplayStringWithoutAttributes { get; }
		public abstract TreeTokenType TokenType { get; }
		public abstract void Accept(ITreeTokenVisitor visitor);
		public abstract ITreeToken Clone();
		protected TreeTokenLeaf()
		{
		}
		protected TreeTokenLeaf(AttributeCollection attributes)
			: this()
		{
			_Attributes = attributes;
		}
		protected TreeTokenLeaf(TreeTokenLeaf cloneMe)
			: base(cloneMe)
		{
		}
		public virtual String GetLocalEncodingWithoutAttributes(EncodingAttributeHandling handling)
		{
			return DisplayStringWithoutAttributes;
		}
		public virtual Boolean RefuseToEncodeDisplayString()
		{
			return false;
		}
		public virtual String GetLocalEncoding(EncodingAttributeHandling handling)
		{
			String encoding = GetLocalEncodingWithoutAttributes(handling);
			var newHandling = handling;
			// When a subclass refuses and the attributes carry a display string, the handling
			// passed on excludes the display string; in every other case the handling goes through
			// unchanged.
			if (RefuseToEncodeDisplayString())
			{
				if (this.GetAttributes(true)?.AttributeDisplayString != null)
				{
					newHandling = handling.WithoutDisplayString();
				}
			}
			return this.GetEncodingIncludingAttributes(encoding, newHandling);
		}
		public virtual Int32 GetCursorLength()
		{
			return 1;
		}
		public virtual Int32 GetParenNestingLevelChange()
		{
			return 0;
		}
		public virtual Int32 GetBraceNestingLevelChange()
		{
			return 0;
		}
		public virtual String GetDisplayString()
		{
			// A non-null attribute display string wins, otherwise the subclass text is used; a
			// symbol named "π" by CreateSymbolToken thus shows "π" whatever its value's own text.
			string localAttributeDisplayString = null;
			var attributes = this.GetAttributes(false);
			if (attributes != null)
			{
				localAttributeDisplayString = attributes.AttributeDisplayString;
			}
			if (localAttributeDisplayString == null)
			{
				localAttributeDisplayString = DisplayStringWithoutAttributes;
			}
			return localAttributeDisplayString;
		}
		public virtual String GetDisplayString(IGetWindowModel window)
		{
			return GetDisplayString();
		}
		public virtual String GetAntlrString()
		{
			return GetLocalEncoding(EncodingAttributeHandlings.None);
		}
		/// <summary>
		/// Unlike GetDisplayString, this ignores any display string in the attributes.
		/// </summary>
		public override String ToString()
		{
			return DisplayStringWithoutAttributes;
		}
		public IEnumerable<ITreeToken> GetChildren()
		{
			// Each call returns a new empty list.
			var result = new List<ITreeToken>();
			return result;
		}
		public virtual Boolean IsError()
		{
			return false;
		}
		public virtual Boolean IsBool()
		{
			return false;
		}
		public virtual Boolean IsString()
		{
			return false;
		}
		public virtual Boolean IsComma()
		{
			return false;
		}
		public virtual String StringPayload
		{
			get
			{
				return null;
			}
		}
		public virtual Int32 EncodingWantsSpaceBefore()
		{
			return 0;
		}
		public virtual Int32 EncodingWantsSpaceAfter()
		{
			return 0;
		}
	}
}
