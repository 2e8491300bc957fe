/*
 * Turns handler-to-event wiring clauses into C# event subscriptions and places them in the output
 * through marker comments. ConvertHandles queues each "event += method;" line in one of
 * GlobalVars' initializer lists, chosen by settings and by whether the type is a designer type.
 * AppendFlags tags converted method headers with a "DorbevoTempFlag_" marker naming the flag kind
 * and the type nesting. ProcessFlags later finds that marker in a line's comment, writes the
 * queued lines or the subscription calls for that type, and strips the marker.
 * AppendEndClassMembers declares the guarded SubscribeToPageInitEvent and SubscribeToEvents
 * methods once per type, and AppendStaticHandlers writes static wirings into the static
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Object = System.Object;
using LorriVik;

static class HandlesConverter
{
	/// <summary>
	/// Each comma-separated entry outside brackets becomes "handler += method;". Page-init handlers
	/// go to the late initializers, non-shared handlers to the field initializers, and shared
	/// designer handlers to the other initializers in delegate-constructor form.
	/// </summary>
	internal static void ConvertHandles(string className, string methodName, bool isStatic, string handlesClause, List<string> lines, ref int lineIndex, string namespaceName, string typeName, string sourceName, PreprocessDirectiveManager scope)
	{
		foreach (string handler in StringFunctions.SplitOutsideBrackets(handlesClause, ',', false))
		{
			string handlerName = handler.Trim();
			if (handlerName.Length > 0)
			{
				// Compared case-insensitively, a PAGE_LOAD method handling BASE.LOAD is wired to
				// this.Load instead.
				if (StringFunctions.EqualsIgnoreCase(methodName, "PAGE_LOAD") && StringFunctions.EqualsIgnoreCase(handlerName, "BASE.LOAD"))
				{
					handlerName = "this.Load";
				}

				bool isProtected;
				// In strict mode a handler is protected unless it is a single-dot base or this
				// event, or, with the designer-file option off, a flagged qualifier; outside
				// strict mode nothing is protected.
				if (Settings.ConvertHandlesStrictly)
				{
					if (Extensions.StartsWithOrdinal(handlerName, Keywords.Base + ".") && StringFunctions.CountOccurrences(handlerName, '.', false) == 1)
					{
						isProtected = false;
					}
					else if (Extensions.StartsWithOrdinal(handlerName, Keywords.This + ".") && StringFunctions.CountOccurrences(handlerName, '.', false) == 1)
					{
						isProtected = false;
					}
					else if (! Settings.ApplyConvertHandlesStrictlyOptionToDesignerFiles && GlobalVars.QualifierIsFlagged(handlerName))
					{
						isProtected = false;
					}
					else
					{
						isProtected = true;
					}
				}
				else
				{
					isProtected = false;
				}

				bool sharedHandler;
				// A handler is shared only in a type with InitializeComponent and with the strict
				// designer option off; then a single-dot this or base handler, or a designer
				// component, qualifies.
				if (CodeDetailsPass.CurrentTypeHasInitializeComponent)
				{
					if (Settings.ApplyStrictHandlesConversionToDesignerFiles)
					{
						sharedHandler = false;
					}
					else
					{
						bool qualified = StringFunctions.CountOccurrences(handlerName, '.', false) == 1 && (Extensions.StartsWithOrdinal(handlerName, Keywords.This + ".") || Extensions.StartsWithOrdinal(handlerName, Keywords.Base + "."));
						sharedHandler = qualified || CodeDetailsPass.IsDesignerComponent(handlerName);
					}
				}
				else
				{
					sharedHandler = false;
				}

				string assignment = handlerName + " += " + methodName + ";";
				if (cGeneral2.LineIsPageInitHandler(assignment))
				{
					GlobalVars.AddLateInitializer(assignment, scope);
				}
				else if (! sharedHandler)
				{
					// A protected handler whose qualifier is a plain property gets no initializer
					// here; any other protected handler is queued with a status note.
					if (isProtected)
					{
						if (! GlobalVars.QualifierIsPlainProperty(handlerName))
						{
							StatusList.AddAStatusMessage(ConversionNote.StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass);
							GlobalVars.AddFieldInitializer(assignment, isStatic, scope);
						}
					}
					else
					{
						GlobalVars.AddFieldInitializer(assignment, isStatic, scope);
					}
				}
				// Since the event is shared the handlers associated with this event could be declared in multiple files,
				// so when a handler is associated add it to this static event rather than to just a single handler method:
				else
				{
					// With no event type found the shared wiring is dropped; otherwise the
					// handler, "+=", Keywords.New, the event type and the method in parentheses
					// are queued.
					string eventType = cGeneral2.GetEventHandlerType(true, className, methodName, handlerName);
					if (eventType.Length > 0)
					{
						string assignment2 = handlerName + " += " + Keywords.New + " " + eventType + "(" + methodName + ");";
						GlobalVars.AddOtherInitializer(assignment2, scope);
					}
				}
			}
		}
	}


	/// <summary>
	/// Marker kinds that sit between "DorbevoTempFlag_" and the type nesting in generated comments;
	/// the closing colon separates the kind from the type key that ProcessFlags reads after it.
	/// </summary>
	internal static string InstanceConstructorFlag
	{
		get
		{
			return ":InstanceConstructor:";
		}
	}
	internal static string StaticConstructorFlag
	{
		get
		{
			return ":StaticConstructor:";
		}
	}
	internal static string InitializeComponentFlag
	{
		get
		{
			return ":InitializeComponent:";
		}
	}
	internal static string PageInitFlag
	{
		get
		{
			return ":Page_Init:";
		}
	}
	internal static string EndClassFlag
	{
		get
		{
			return ":EndClass:";
		}
	}

	/// <summary>
	/// The generated subscription methods' names; ProcessFlags emits calls to them and
	/// AppendEndClassMembers declares them, so both rely on these values.
	/// </summary>
	internal static string SubscribeToEventsName
	{
		get
		{
			return "SubscribeToEvents";
		}
	}
	private static string SubscribeToPageInitEventName
	{
		get
		{
			return "SubscribeToPageInitEvent";
		}
	}

	/// <summary>
	/// A static method named like the type gets the static-constructor marker. An instance method
	/// gets the InitializeComponent marker in a designer type, or the Page_Init marker for
	/// Page_Init or OnInit in a page-init type. It also gets the instance-constructor marker when
	/// named like the type.
	/// </summary>
	internal static void AppendFlags(StringBuilder output, ConversionState method)
	{
		if (method.Copyright_LorriVik_g2060.isShared)
		{
			if (method.Copyright_LorriVik_g2060.name == PreprocessDirectiveStack.GetTypeName())
			{
				// The name test uses GetTypeName, while the marker carries
				// TypeAndNamespaceNesting, which is the key the initializer lists are read by.
				string flag = "DorbevoTempFlag_" + StaticConstructorFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;
				output.Append(" //" + flag);
				return;
			}
		}
		else
		{
			if (CodeDetailsPass.CurrentTypeHasInitializeComponent)
			{
				if (StringFunctions.EqualsIgnoreCase(method.Copyright_LorriVik_g2060.name, "InitializeComponent"))
				{
					string flag = "DorbevoTempFlag_" + InitializeComponentFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;
					output.Append(" //" + flag);
				}
			}
			else if (CodeDetailsPass.CurrentTypeHasPageInit)
			{
				if (StringFunctions.EqualsIgnoreCase(method.Copyright_LorriVik_g2060.name, "Page_Init") || StringFunctions.EqualsIgnoreCase(method.Copyright_LorriVik_g2060.name, "OnInit"))
				{
					string flag = "DorbevoTempFlag_" + PageInitFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;
					output.Append(" //" + flag);
				}
			}
			if (method.Copyright_LorriVik_g2060.name == PreprocessDirectiveStack.GetTypeName())
			{
				string flag = "DorbevoTempFlag_" + InstanceConstructorFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;
				output.Append(" //" + flag);
			}
		}
	}

	/// <summary>
	/// Checks comment for markers in a fixed order: end of class, InitializeComponent, Page_Init,
	/// instance constructor, static constructor. It writes the matching code to output and removes
	/// the marker. Only the InitializeComponent branch does not return, so later markers in the
	/// same comment are still checked.
	/// </summary>
	internal static void ProcessFlags(string line, StringBuilder output, ref string comment)
	{
		// End of class handlers added here
		int i = Extensions.IndexOfOrdinal(comment, "DorbevoTempFlag_" + EndClassFlag);
		if (i > - 1)
		{
			// The type key is everything from the end of the marker to the end of comment, so the
			// marker must be the last text in it.
			string endClassStart = comment.Substring(i + "DorbevoTempFlag_".Length + EndClassFlag.Length);
			AppendEndClassMembers(endClassStart, output, StringFunctions.GetLeadingWhitespace(line));
			// Example: "// note //DorbevoTempFlag_:EndClass:X" keeps "// note", while
			// "//DorbevoTempFlag_:EndClass:X" leaves only "//", which is cut, so comment becomes
			// empty.
			if (i > 0)
			{
				comment = comment.Substring(0, i).TrimEnd(null);
				if (Extensions.EndsWithOrdinal(comment, "//"))
				{
					comment = comment.Substring(0, comment.Length - "//".Length).TrimEnd(null);
				}
				if (comment.Trim().Length == 0 || comment.Trim() == "//") // if nothing but this flag remains, get rid of everything
				{
					comment = "";
				}
			}
			else
			{
				comment = "";
			}
			return;
		}

		// InitializeComponent handlers added here:
		int initializeComponentFlagPosition = Extensions.IndexOfOrdinal(comment, "DorbevoTempFlag_" + InitializeComponentFlag);
		if (initializeComponentFlagPosition > - 1)
		{
			string initializeComponentStart = comment.Substring(initializeComponentFlagPosition + "DorbevoTempFlag_".Length + InitializeComponentFlag.Length);
			// Other initializers are the shared designer wirings queued by ConvertHandles; they go
			// into InitializeComponent one tab deeper than the marked line.
			List<GlobalVars.CodeLine> handlerOutputs = GlobalVars.GetOtherInitializers(initializeComponentStart);
			if (handlerOutputs.Count > 0)
			{
				StatusList.AddAStatusMessage(output, ConversionNote.ConvertedDesignTimeEventHandlerWireups);
				string indent = StringFunctions.ConvertIndentationToTabs(StringFunctions.GetLeadingWhitespace(line) + "\t");
				string text = "";
				string prevScope = "";
				int index;
				// Index stays 0: the decrement and increment cancel, and RemoveAt shifts the next
				// item down, so each pass takes the first item until the list is empty.
				for (index = 0; index < handlerOutputs.Count; index--, index++)
				{
					// Consecutive items with the same IfDirective share one #if block; directives
					// "", "DEBUG", "DEBUG", "" yield a line, #if DEBUG, two lines, #endif, then a
					// line.
					if ((handlerOutputs[index].IfDirective != prevScope))
					{
						if (prevScope.Length > 0)
						{
							text = text + StringFunctions.NewLine + "#endif";
						}

						if (handlerOutputs[index].IfDirective.Length > 0)
						{
							text = text + StringFunctions.NewLine + "#if " + handlerOutputs[index].IfDirective;
						}
					}
					prevScope = handlerOutputs[index].IfDirective;
					text = text + StringFunctions.NewLine + indent + handlerOutputs[index].Text;
					handlerOutputs.RemoveAt(index);
				}
				if (prevScope.Length > 0)
				{
					text = text + StringFunctions.NewLine + "#endif";
				}

				string initializeComponentLine = "";
				// Post-conversion string replacements run on the assembled block before it is
				// appended.
				StringReplacements.ApplyAfterConversionLine(ref text, ref initializeComponentLine);
				output.Append(text);
			}
			if (initializeComponentFlagPosition > 0)
			{
				comment = comment.Substring(0, initializeComponentFlagPosition).TrimEnd(null);
				if (Extensions.EndsWithOrdinal(comment, "//"))
				{
					comment = comment.Substring(0, comment.Length - "//".Length).TrimEnd(null);
				}
				if (comment.Trim().Length == 0 || comment.Trim() == "//") // if nothing but this flag remains, get rid of everything
				{
					comment = "";
				}
			}
			else
			{
				comment = "";
			}
		}

		// Page_Init handlers added here:
		int pageInitFlag = Extensions.IndexOfOrdinal(comment, "DorbevoTempFlag_" + PageInitFlag);
		if (pageInitFlag > - 1)
		{
			string pageInitStart = comment.Substring(pageInitFlag + "DorbevoTempFlag_".Length + PageInitFlag.Length);
			// Instance initializers are written inline under Page_Init or OnInit only when the
			// type has no InitializeComponent.
			if (! CodeDetailsPass.CurrentTypeHasInitializeComponent)
			{
				List<GlobalVars.CodeLine> handlerOutputs = GlobalVars.GetInstanceInitializers(pageInitStart);
				if (handlerOutputs.Count > 0)
				{
					StatusList.AddAStatusMessage(output, ConversionNote.ConvertedEventHandlerWireups);
					string indent = StringFunctions.ConvertIndentationToTabs(StringFunctions.GetLeadingWhitespace(line) + "\t");
					string text = "";
					string prevScope = "";
					int index;
					// Drains the list from the front in the same way as the InitializeComponent
					// loop.
					for (index = 0; index < handlerOutputs.Count; index--, index++)
					{
						if ((handlerOutputs[index].IfDirective != prevScope))
						{
							if (prevScope.Length > 0)
							{
								text = text + StringFunctions.NewLine + "#endif";
							}

							if (handlerOutputs[index].IfDirective.Length > 0)
							{
								text = text + StringFunctions.NewLine + "#if " + handlerOutputs[index].IfDirective;
							}
						}
						prevScope = handlerOutputs[index].IfDirective;
						text = text + StringFunctions.NewLine + indent + handlerOutputs[index].Text;
						handlerOutputs.RemoveAt(index);
					}
					if (prevScope.Length > 0)
					{
						text = text + StringFunctions.NewLine + "#endif";
					}

					string pageInitLine = "";
					StringReplacements.ApplyAfterConversionLine(ref text, ref pageInitLine);
					output.Append(text);
				}
			}
			if (pageInitFlag > 0)
			{
				comment = comment.Substring(0, pageInitFlag).TrimEnd(null);
				if (Extensions.EndsWithOrdinal(comment, "//"))
				{
					comment = comment.Substring(0, comment.Length - "//".Length).TrimEnd(null);
				}
				if (comment.Trim().Length == 0 || comment.Trim() == "//") // if nothing but this flag remains, get rid of everything
				{
					comment = "";
				}
			}
			else
			{
				comment = "";
			}
			return;
		}

		// SubscribeToPageInitEvent and SubscribeToEvents calls added to instance constructors:
		int instanceConstructorFlag = Extensions.IndexOfOrdinal(comment, "DorbevoTempFlag_" + InstanceConstructorFlag);
		if (instanceConstructorFlag > - 1)
		{
			string instanceConstructorStart = comment.Substring(instanceConstructorFlag + "DorbevoTempFlag_".Length + InstanceConstructorFlag.Length);
			// Constructors get only calls; the queued lines themselves go into the methods that
			// AppendEndClassMembers declares for the same type.
			List<GlobalVars.CodeLine> finalHandlerOutputs = GlobalVars.GetLateInitializers(instanceConstructorStart);
			if (finalHandlerOutputs.Count > 0)
			{
				string spaces = StringFunctions.ConvertIndentationToTabs(StringFunctions.GetLeadingWhitespace(line) + "\t");
				output.Append(StringFunctions.NewLine + spaces + SubscribeToPageInitEventName + "();");
			}
			// Uses the same TypeHasPageInit test and initializer count as AppendEndClassMembers,
			// which declares SubscribeToEvents under those conditions.
			if (! CodeDetailsPass.TypeHasPageInit(instanceConstructorStart))
			{
				List<GlobalVars.CodeLine> handlerOutputs = GlobalVars.GetInstanceInitializers(instanceConstructorStart);
				if (handlerOutputs.Count > 0)
				{
					string spaces = StringFunctions.ConvertIndentationToTabs(StringFunctions.GetLeadingWhitespace(line) + "\t");
					output.Append(StringFunctions.NewLine + spaces + SubscribeToEventsName + "();");
				}
			}
			if (instanceConstructorFlag > 0)
			{
				comment = comment.Substring(0, instanceConstructorFlag).TrimEnd(null);
				if (Extensions.EndsWithOrdinal(comment, "//"))
				{
					comment = comment.Substring(0, comment.Length - "//".Length).TrimEnd(null);
				}
				if (comment.Trim().Length == 0 || comment.Trim() == "//") // if nothing but this flag remains, get rid of everything
				{
					comment = "";
				}
			}
			else
			{
				comment = "";
			}
			return;
		}

		// New Shared handlers added here:
		int staticConstructorFlag = Extensions.IndexOfOrdinal(comment, "DorbevoTempFlag_" + StaticConstructorFlag);
		if (staticConstructorFlag > - 1)
		{
			string staticConstructorStart = comment.Substring(staticConstructorFlag + "DorbevoTempFlag_".Length + StaticConstructorFlag.Length);
			// Static wirings are indented one tab below the static-constructor line.
			AppendStaticHandlers(staticConstructorStart, output, StringFunctions.ConvertIndentationToTabs(StringFunctions.GetLeadingWhitespace(line) + "\t"));
			if (staticConstructorFlag > 0)
			{
				comment = comment.Substring(0, staticConstructorFlag).TrimEnd(null);
				if (Extensions.EndsWithOrdinal(comment, "//"))
				{
					comment = comment.Substring(0, comment.Length - "//".Length).TrimEnd(null);
				}
				if (comment.Trim().Length == 0 || comment.Trim() == "//") // if nothing but this flag remains, get rid of everything
				{
					comment = "";
				}
			}
			else
			{
				comment = "";
			}
		}
	}

	internal static void AppendEndClassMembers(string className, StringBuilder output, string indent)
	{
		// Runs once per type, because MarkType records the key, so a repeated end-of-class marker
		// for that type writes nothing more.
		if (! CodeDetailsPass.IsTypeMarked(className))
		{
			CodeDetailsPass.MarkType(className);
			string spaces = StringFunctions.ConvertIndentationToTabs(indent + "\t");
			string spaces2 = StringFunctions.ConvertIndentationToTabs(indent + "\t\t");
			List<GlobalVars.CodeLine> handlerOutputs = GlobalVars.GetLateInitializers(className);
			if (handlerOutputs.Count > 0)
			{
				string text = "";
				string prevScope = "";
				int index;
				// Unlike the draining loops elsewhere, this loop reads the items without removing
				// them.
				for (index = 0; index < handlerOutputs.Count; index++)
				{
					if ((handlerOutputs[index].IfDirective != prevScope))
					{
						if (prevScope.Length > 0)
						{
							text = text + StringFunctions.NewLine + "#endif";
						}

						if (handlerOutputs[index].IfDirective.Length > 0)
						{
							text = text + StringFunctions.NewLine + "#if " + handlerOutputs[index].IfDirective;
						}
					}
					prevScope = handlerOutputs[index].IfDirective;
					text = text + StringFunctions.NewLine + spaces2 + handlerOutputs[index].Text;
				}
				if (prevScope.Length > 0)
				{
					text = text + StringFunctions.NewLine + "#endif";
				}

				output.Append(StringFunctions.NewLine);
				// The PageInitEventSubscribed guard makes calls from several constructors wire the
				// late handlers only once.
				string pageInit = StringFunctions.NewLine + spaces + "private bool PageInitEventSubscribed = false;" + StringFunctions.NewLine + spaces + "private void " + SubscribeToPageInitEventName + "()" + StringFunctions.NewLine + spaces + "{" + StringFunctions.NewLine + spaces2 + "if (PageInitEventSubscribed)" + StringFunctions.NewLine + spaces2 + "\treturn;" + StringFunctions.NewLine + spaces2 + "else" + StringFunctions.NewLine + spaces2 + "\tPageInitEventSubscribed = true;" + StringFunctions.NewLine + text + StringFunctions.NewLine + spaces + "}";
				output.Append(pageInit + StringFunctions.NewLine);
			}
			if (! CodeDetailsPass.TypeHasPageInit(className))
			{
				List<GlobalVars.CodeLine> handlerOutputs2 = GlobalVars.GetInstanceInitializers(className);
				if (handlerOutputs2.Count > 0)
				{
					string text = "";
					string prevScope = "";
					int index;
					for (index = 0; index < handlerOutputs2.Count; index++)
					{
						if ((handlerOutputs2[index].IfDirective != prevScope))
						{
							if (prevScope.Length > 0)
							{
								text = text + StringFunctions.NewLine + "#endif";
							}

							if (handlerOutputs2[index].IfDirective.Length > 0)
							{
								text = text + StringFunctions.NewLine + "#if " + handlerOutputs2[index].IfDirective;
							}
						}
						prevScope = handlerOutputs2[index].IfDirective;
						// Newlines go only between items, because the template below already adds
						// a blank line before the body.
						if (text.Length > 0)
						{
							text += StringFunctions.NewLine;
						}
						text = text + spaces2 + handlerOutputs2[index].Text;
					}
					if (prevScope.Length > 0)
					{
						text = text + StringFunctions.NewLine + "#endif";
					}

					output.Append(StringFunctions.NewLine);
					StatusList.AddAStatusMessage(output, ConversionNote.ConvertedEventHandlerWireups);
					// The EventsSubscribed guard makes repeated SubscribeToEvents calls wire the
					// instance handlers only once.
					string subscribeToEvents = StringFunctions.NewLine + spaces + "private bool EventsSubscribed = false;" + StringFunctions.NewLine + spaces + "private void " + SubscribeToEventsName + "()" + StringFunctions.NewLine + spaces + "{" + StringFunctions.NewLine + spaces2 + "if (EventsSubscribed)" + StringFunctions.NewLine + spaces2 + "\treturn;" + StringFunctions.NewLine + spaces2 + "else" + StringFunctions.NewLine + spaces2 + "\tEventsSubscribed = true;" + StringFunctions.NewLine + StringFunctions.NewLine + text + StringFunctions.NewLine + spaces + "}";
					output.Append(subscribeToEvents + StringFunctions.NewLine);
				}
			}
		}
	}

	/// <summary>
	/// Writes the static initializers queued for className at the given indent, grouped into #if
	/// blocks by IfDirective and drained from the front like the loops in ProcessFlags.
	/// </summary>
	internal static void AppendStaticHandlers(string className, StringBuilder output, string indent)
	{
		List<GlobalVars.CodeLine> staticHandlerOutputs = GlobalVars.GetStaticInitializers(className);
		if (staticHandlerOutputs.Count > 0)
		{
			StatusList.AddAStatusMessage(output, ConversionNote.ConvertedStaticEventHandlerWireups);
			string text = "";
			string prevScope = "";
			int index;
			for (index = 0; index < staticHandlerOutputs.Count; index--, index++)
			{
				if ((staticHandlerOutputs[index].IfDirective != prevScope))
				{
					if (prevScope.Length > 0)
					{
						text = text + StringFunctions.NewLine + "#endif";
					}

					if (staticHandlerOutputs[index].IfDirective.Length > 0)
					{
						text = text + StringFunctions.NewLine + "#if " + staticHandlerOutputs[index].IfDirective;
					}
				}
				prevScope = staticHandlerOutputs[index].IfDirective;
				text = text + StringFunctions.NewLine + indent + staticHandlerOutputs[index].Text;
				staticHandlerOutputs.RemoveAt(index);
			}
			if (prevScope.Length > 0)
			{
				text = text + StringFunctions.NewLine + "#endif";
			}

			string staticHandlersLine = "";
			StringReplacements.ApplyAfterConversionLine(ref text, ref staticHandlersLine);
			output.Append(text);
		}
	}
}
