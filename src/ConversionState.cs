/// <summary>
/// Holds the state shared while converting source: flags and counters for the member, block and
/// line being handled, stacks of open blocks, loops, With expressions, exit labels, conditionals
/// and statement kinds, and lists of collected members, modules, initializers and imports. Most
/// block queries read the top of Blocks, which is the innermost open block, while OuterTypeName
/// reads the bottom. Clone copies every field and then reassigns Context and each collection from a
/// clone of the original's.
/// </summary>
internal class ConversionState
{

	internal bool InProperty;
	internal bool InFunction;
	internal bool InSub;

	internal int LineNumber;
	internal int IndentLevel;
	internal bool InEnum;
	internal bool InInterface;
	internal bool InEvent;
	internal MemberKind CurrentMemberKind;
	internal bool InConstructor;
	internal bool InLambda;
	internal bool InWithBlock;
	internal bool InTryBlock;
	internal bool InUsingBlock;
	internal int NestingDepth;
	internal bool InAttribute;
	internal bool InLineContinuation;

	internal CodeContext Context = new CodeContext();
	internal System.Collections.Generic.Stack<BlockInfo> Blocks = new System.Collections.Generic.Stack<BlockInfo>();
	internal System.Collections.Generic.Stack<LoopContext> Loops = new System.Collections.Generic.Stack<LoopContext>();
	internal System.Collections.Generic.List<MemberEntry> Members = new System.Collections.Generic.List<MemberEntry>();
	internal System.Collections.Generic.List<ModuleEntry> Modules = new System.Collections.Generic.List<ModuleEntry>();
	internal System.Collections.Generic.List<InitializerEntry> Initializers = new System.Collections.Generic.List<InitializerEntry>();
	internal System.Collections.Generic.Stack<string> WithExpressions = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<string> ExitLabels = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<bool> ConditionalStack = new System.Collections.Generic.Stack<bool>();
	internal System.Collections.Generic.List<string> Imports = new System.Collections.Generic.List<string>();
	internal System.Collections.Generic.Stack<StatementKind> StatementKinds = new System.Collections.Generic.Stack<StatementKind>();

	internal string CurrentPropertyName = "";
	internal string CurrentMethodName = "";
	internal string CurrentReturnType = "";
	internal string CurrentNamespace = "";
	internal string CurrentTypeName = "";
	internal string CurrentBaseTypeName = "";
	internal string PendingComment = "";
	/// <summary>
	/// Starts at -1 so it sits below any non-negative index.
	/// </summary>
	internal int LastLineIndex = -1;

	internal ConversionState Clone
	{
		get
		{
			// MemberwiseClone copies only references for Context and the collections, so each is
			// reassigned below; value fields and strings carry over as they are.
			ConversionState e = (ConversionState)MemberwiseClone();
			// Context can be null if a caller cleared it; the copy then keeps null.
			if (Context != null)
			{
				e.Context = Context.Clone;
			}
			// String and bool collections pass null as the element cloner because their elements
			// are immutable, while the other collections clone each element through its Clone.
			e.Imports = CloneHelper.Clone(Imports, null);
			e.Blocks = CloneHelper.Clone(Blocks, c => c.Clone);
			e.Loops = CloneHelper.Clone(Loops, c => c.Clone);
			e.Members = CloneHelper.Clone(Members, c => c.Clone);
			e.Modules = CloneHelper.Clone(Modules, c => c.Clone);
			e.Initializers = CloneHelper.Clone(Initializers, c => c.Clone);
			e.WithExpressions = CloneHelper.Clone(WithExpressions, null);
			e.ExitLabels = CloneHelper.Clone(ExitLabels, null);
			e.ConditionalStack = CloneHelper.Clone(ConditionalStack, null);
			e.StatementKinds = CloneHelper.Clone(StatementKinds, null);
			return e;
		}
	}

	internal bool IsInModule
	{
		get
		{
			// Peek returns the innermost open block; an empty stack yields false rather than
			// throwing.
			return Blocks.Count > 0 && Blocks.Peek().IsModule;
		}
	}

	internal bool IsInStructure
	{
		get
		{
			return Blocks.Count > 0 && Blocks.Peek().IsStructure;
		}
	}

	internal bool IsInType
	{
		get
		{
			return Blocks.Count > 0 && Blocks.Peek().IsType;
		}
	}

	internal bool CurrentHasConstructor
	{
		get
		{
			return Blocks.Count > 0 && Blocks.Peek().HasConstructor;
		}
		set
		{
			// With no open block the write is dropped, and the getter then reports false.
			if (Blocks.Count > 0)
			{
				Blocks.Peek().HasConstructor = value;
			}
		}
	}

	internal bool CurrentHasStaticConstructor
	{
		get
		{
			return Blocks.Count > 0 && Blocks.Peek().HasStaticConstructor;
		}
		set
		{
			if (Blocks.Count > 0)
			{
				Blocks.Peek().HasStaticConstructor = value;
			}
		}
	}

	internal string OuterTypeName
	{
		get
		{
			if (Blocks.Count > 0)
			{
				// Stack.ToArray lists items from top to bottom, so the last element is the first
				// pushed, outermost block; for example, pushing A then B gives [B, A], and A is
				// the one checked.
				BlockInfo[] c = Blocks.ToArray();
				if (c[c.Length - 1].IsType)
				{
					return c[c.Length - 1].Name;
				}
			}
			return "";
		}
	}

	internal BlockInfo CurrentBlock
	{
		get
		{
			if (Blocks.Count > 0)
			{
				return Blocks.Peek();
			}
			// Returns null when no block is open, so callers must check before use.
			return null;
		}
	}
}
