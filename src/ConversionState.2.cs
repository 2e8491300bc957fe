using System;

// The converter's state while it walks a file (the parameter "state" of the main pass), copied
// from the other version's _g1956 under this version's ids.
internal class ConversionState {
	/// <summary>
	/// The multi-line lambdas whose bodies are being converted (DorbevoLambdaDeclarationCollector):
	/// one entry a lambda, pushed where its header is found and popped when its body is converted;
	/// insideLambda is set while the outermost body is converted.
	/// </summary>
	internal System.Collections.Generic.Stack<LambdaSubOptions> subOptionsStack = new System.Collections.Generic.Stack<LambdaSubOptions>();
	internal bool insideLambda = false;
	internal bool _g2071 = false;
	internal bool _g2073 = false;
	internal bool _g2074 = false;
	internal Int32 Copyright_LorriVik_g2075;
	internal Int32 _g2076;
	internal bool _g2077 = false;
	internal bool _g2078 = false;
	internal bool _g2079 = false;
	internal PrimitiveType Copyright_LorriVik_g2080;
	internal bool _g2081 = false;
	internal bool _g2084 = false;
	internal bool Copyright_LorriVik_g2085 = false;
	internal bool _g2086 = false;
	internal bool _g2087 = false;
	internal Int32 _g2092;
	internal bool _g2094 = false;
	internal bool Copyright_LorriVik_g2095 = false;
	/// <summary>
	/// MemberwiseClone shares every reference field with the original, so each collection is
	/// replaced below. Copyright_LorriVik_g2080 is not replaced, so the copy and the original refer to the same PrimitiveType
	/// object.
	/// </summary>
	internal ConversionState _g171 {
		get {
			ConversionState copy = (ConversionState) this.MemberwiseClone();
			// Copyright_LorriVik_g2060 starts non-null but may be set to null. In that case the copy keeps the null
			// from MemberwiseClone.
			if (Copyright_LorriVik_g2060 != null) {
				copy.Copyright_LorriVik_g2060 = Copyright_LorriVik_g2060.clone;
			}
			// The string and bool collections, and the catch and For Each variables, pass no item delegate. The others pass one
			// that takes each item's _g171.
			copy._g2069 = CollectionExtensions.Copy(_g2069, null);
			copy._g2061 = CollectionExtensions.Copy(_g2061, delegate(TypeBlock item) {
				return item._g171;
			});
			copy._g2062 = CollectionExtensions.Copy(_g2062, delegate(SelectCaseBlock item) {
				return item._g171;
			});
			copy._g2063 = CollectionExtensions.Copy(_g2063, delegate(NodeContext item) {
				return item.Clone;
			});
			copy._g2064 = CollectionExtensions.Copy(_g2064, null);
			copy.Copyright_LorriVik_g2065 = CollectionExtensions.Copy(Copyright_LorriVik_g2065, null);
			copy._g2066 = CollectionExtensions.Copy(_g2066, null);
			copy._g2067 = CollectionExtensions.Copy(_g2067, null);
			copy._g2068 = CollectionExtensions.Copy(_g2068, null);
			copy.Copyright_LorriVik_g2070 = CollectionExtensions.Copy(Copyright_LorriVik_g2070, null);
			return copy;

		}

	}

	internal bool _g2096 {
		get {
			// These getters read the top frame and return false on an empty stack, since
			// Stack.Peek would throw there.
			return _g2061.Count > 0 && _g2061.Peek()._g1482;
		}
	}
	internal bool _g2097 {
		get {
			return _g2061.Count > 0 && _g2061.Peek().Copyright_LorriVik_g1480;
		}
	}
	internal bool _g2098 {
		get {
			return _g2061.Count > 0 && _g2061.Peek()._g1481;
		}
	}
	internal bool _g2099 {
		get {
			return _g2061.Count > 0 && _g2061.Peek()._g1483;
		}
		set {
			// Assigning while the stack is empty is ignored, and the value is lost.
			if (_g2061.Count > 0) {
				_g2061.Peek()._g1483 = value;
			}

		}

	}

	internal bool Copyright_LorriVik_g2100 {
		get {
			return _g2061.Count > 0 && _g2061.Peek()._g1484;
		}
		set {
			if (_g2061.Count > 0) {
				_g2061.Peek()._g1484 = value;
			}

		}

	}

	internal string _g2101 {
		get {
			if (_g2061.Count > 0) {
				// Stack.ToArray lists items from top to bottom, so the last element is the first
				// frame pushed. This property reads the outermost frame, not the top one.
				TypeBlock[] frames = _g2061.ToArray();
				if (frames[frames.Length - 1]._g1481) {
					return frames[frames.Length - 1]._g1479;
				}

			}

			// An empty stack, or an outermost frame whose _g1481 is false, both give "".
			return "";
		}
	}
	internal TypeBlock _g2102 {
		get {
			if (_g2061.Count > 0) {
				return _g2061.Peek();
			}

			// An empty stack gives null here rather than an exception.
			return null;
		}
	}
	internal MethodDeclaration Copyright_LorriVik_g2060 = new MethodDeclaration();
	internal System.Collections.Generic.Stack<TypeBlock> _g2061 = new System.Collections.Generic.Stack<TypeBlock>();
	internal System.Collections.Generic.Stack<SelectCaseBlock> _g2062 = new System.Collections.Generic.Stack<SelectCaseBlock>();
	internal System.Collections.Generic.List<NodeContext> _g2063 = new System.Collections.Generic.List<NodeContext>();
	internal System.Collections.Generic.List<ForEachVariable> _g2064 = new System.Collections.Generic.List<ForEachVariable>();
	internal System.Collections.Generic.List<CatchVariable> Copyright_LorriVik_g2065 = new System.Collections.Generic.List<CatchVariable>();
	internal System.Collections.Generic.Stack<string> _g2066 = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<string> _g2067 = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<bool> _g2068 = new System.Collections.Generic.Stack<bool>();
	internal System.Collections.Generic.List<string> _g2069 = new System.Collections.Generic.List<string>();
	internal System.Collections.Generic.Stack<string> Copyright_LorriVik_g2070 = new System.Collections.Generic.Stack<string>();
	internal string _g2072 = "";
	internal string _g2082 = "";
	internal string _g2083 = "";
	internal string _g2088 = "";
	internal string _g2089 = "";
	internal string Copyright_LorriVik_g2090 = "";
	internal string _g2091 = "";
	/// <summary>
	/// Starts at -1, while the other Int32 fields start at 0.
	/// </summary>
	internal Int32 _g2093 = -1;
}

/// <summary>
/// One open Select Case, as the Select conversion records it for its Case lines and End Select.
/// </summary>
internal class SelectCaseBlock {
	/// <summary>
	/// The Select line's indentation; set only when the selector is copied to a local.
	/// </summary>
	internal string Copyright_LorriVik_g1740 = "";
	/// <summary>
	/// The selector is copied to a local before the cases are compared with it.
	/// </summary>
	internal bool _g1742 = false;
	internal bool _g1743 = false;
	/// <summary>
	/// The selector expression, or the temporary that holds it.
	/// </summary>
	internal string _g1744 = "";
	/// <summary>
	/// The selector's integral type, when it has one.
	/// </summary>
	internal string Copyright_LorriVik_g1745 = "";
	/// <summary>
	/// The type the Case values are cast to; _g1747 is set when it is the selector's type argument.
	/// </summary>
	internal string _g1746 = "";
	internal bool _g1747 = false;
	/// <summary>
	/// The Select has no Case (End Select follows at once).
	/// </summary>
	internal bool _g1748 = false;

	internal SelectCaseBlock _g171 {
		get {
			return (SelectCaseBlock) this.MemberwiseClone();
		}
	}
}

/// <summary>
/// One type block the main pass is inside (class, module, structure or interface), as the state's
/// frame stack holds it.
/// </summary>
internal class TypeBlock {
	internal string _g1479;
	internal bool Copyright_LorriVik_g1480;
	internal bool _g1481;
	internal bool _g1482;
	/// <summary>
	/// The type has an instance constructor; the next one has a static (shared) constructor.
	/// </summary>
	internal bool _g1483 = false;
	internal bool _g1484 = false;
	/// <summary>
	/// The indentation of the type's header line.
	/// </summary>
	internal string _g1339;
	/// <summary>
	/// The Inherits clause's base type: its simple name, its name as written, and its full name as
	/// the type definitions know it (the name as written when none matches).
	/// </summary>
	internal string _g1493 = "";
	internal string _g1494 = "";
	internal string Copyright_LorriVik_g1495 = "";

	internal TypeBlock(string name, bool isStructure, bool isModule, bool isInterface, string indent) {
		_g1479 = name;
		Copyright_LorriVik_g1480 = isStructure;
		_g1481 = isModule;
		_g1482 = isInterface;
		_g1339 = indent;
	}

	/// <summary>
	/// Restores the declared spelling of the type's own name where a statement writes it in other
	/// case (VB names ignore case, C# names do not), unless case adjustments are suppressed.
	/// </summary>
	internal void _g1496(ref string line, bool suppressCaseAdjustments) {
		if (suppressCaseAdjustments || _g1479 == null || _g1479.Length == 0)
			return;
		StringFunctions.ReplaceWord(ref line, _g1479, _g1479, true);
	}

	internal TypeBlock _g171 {
		get {
			return (TypeBlock) this.MemberwiseClone();
		}
	}
}

/// <summary>
/// One multi-line lambda whose body is converted on its own: whether it is an Async Sub lambda.
/// </summary>
internal class LambdaSubOptions {
	internal bool IsAsync;

	internal LambdaSubOptions(bool isAsync) {
		IsAsync = isAsync;
	}
}
