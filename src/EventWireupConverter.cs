/*
 * Turns the event names of a method's Handles clause into C# `+=` subscriptions and places them in
 * the output in two passes. ConvertHandlesClause sorts each subscription into HandlerWireups as a
 * page-init, design-time or ordinary wireup, keyed by context. AppendMarkerFlags tags the header
 * of a constructor, InitializeComponent, Page_Init or OnInit with a trailing comment built from a
 * shared prefix, a flag and the class id. ExpandMarkerFlags later finds those comments, emits
 * stored wireups or calls to generated subscribe methods, and strips the marker.
 * AppendSubscribeMethods writes those methods once per class when the end-class marker is reached.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

static class EventWireupConverter
{

	/// <summary>
	/// Each comma-separated entry of handlesList becomes one statement of the form event += method;
	/// blank entries are skipped, and declaration is used only to look up the delegate type for
	/// designer wireups.
	/// </summary>
	internal static void ConvertHandlesClause(string declaration, string methodName, bool isShared, string handlesList, List<string> lines, ref int lineIndex, string accessModifier, string parameterList, string returnType, ClassContext context)
	{
		foreach (string item in StringHelper.Split(handlesList, ',', false))
		{
			string eventName = item.Trim();
			if (eventName.Length > 0)
			{
				// A Page_Load method handling base.Load, in any casing, is wired to this.Load
				// instead.
				if (StringHelper.EqualsIgnoreCase(methodName, "PAGE_LOAD") && StringHelper.EqualsIgnoreCase(eventName, "BASE.LOAD"))
				{
					eventName = "this.Load";
				}

				// In strict mode only this.X or base.X names with exactly one dot, or fields
				// IsFieldInSameClass accepts while StrictHandlesAllowsInheritedFields is off, are
				// converted. Any other name adds a warning, unless that name was already reported,
				// and is dropped by the continue.
				if (ConversionOptions.StrictHandlesConversion)
				{
					if ((OrdinalString.StartsWith(eventName, Keywords.This + ".") && StringHelper.CountChar(eventName, '.', false) == 1) || (OrdinalString.StartsWith(eventName, Keywords.Base + ".") && StringHelper.CountChar(eventName, '.', false) == 1) || (!ConversionOptions.StrictHandlesAllowsInheritedFields && HandlerWireups.IsFieldInSameClass(eventName)))
					{
						// do nothing
					}
					else
					{
						if (HandlerWireups.IsAlreadyReported(eventName) == false)
						{
							ConversionNotes.AddWarning(ConversionNote.StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass);
						}
						continue;
					}
				}

				// Strict mode never yields designer wireups. Otherwise, in a designer class,
				// base.Click (one dot) counts as an own member, while this.a.b (two dots) counts
				// only if IsDesignerField accepts it.
				bool isDesignerWireup;
				if (ConversionOptions.StrictHandlesConversion)
				{
					isDesignerWireup = false;
				}
				else
				{
					if (CurrentClass.IsDesignerClass)
					{
						bool isOwnMember = StringHelper.CountChar(eventName, '.', false) == 1 && (OrdinalString.StartsWith(eventName, Keywords.Base + ".") || OrdinalString.StartsWith(eventName, Keywords.This + "."));
						isDesignerWireup = isOwnMember || CurrentClass.IsDesignerField(eventName);
					}
					else
					{
						isDesignerWireup = false;
					}
				}

				string statement = eventName + " += " + methodName + ";";
				// Page-init events are routed first, even in designer classes. Other non-designer
				// events go to AddWireup with the isShared flag, and designer events go to the
				// design-time list.
				if (EventHandlers.IsPageInitEvent(statement))
				{
					HandlerWireups.AddPageInitWireup(statement, context);
				}
				else if (isDesignerWireup == false)
				{
					HandlerWireups.AddWireup(statement, isShared, context);
				}
				else
				{
					// Designer wireups spell out the delegate construction, e.g. button1.Click +=
					// new EventHandler(Button1_Click);, and are dropped when GetDelegateType
					// returns an empty string.
					string delegateType = EventHandlers.GetDelegateType(true, declaration, methodName, eventName);
					if (delegateType.Length > 0)
					{
						string wireup = eventName + " += " + Keywords.New + " " + delegateType + "(" + methodName + ");";
						if (isDesignerWireup)
						{
							HandlerWireups.AddDesignTimeWireup(wireup, context);
						}
						else
						{
							HandlerWireups.AddWireup(wireup, isShared, context);
						}
					}
				}
			}
		}
	}
	#region "Diff_69_DesignerAndEventHandlersClass_SubscribeEventsEtcGlobals"

	/// <summary>
	/// Each flag text is embedded in a marker comment and searched for again by ExpandMarkerFlags,
	/// so every flag must stay distinct and must not be a substring of another.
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
	/// This name is used both for the method generated in AppendSubscribeMethods and for the call
	/// emitted into the constructor, so the two must match.
	/// </summary>
	internal static string SubscribeMethodName
	{
		get
		{
			return "SubscribeToEvents";
		}
	}

	/// <summary>
	/// Like SubscribeMethodName, this name is shared by the generated method and the call written
	/// into the instance constructor.
	/// </summary>
	private static string PageInitSubscribeMethodName
	{
		get
		{
			return "SubscribeToPageInitEvent";
		}
	}
	#endregion
	#region InstantCSharpGlobals

	/// <summary>
	/// Called while writing a method header; it appends a trailing marker comment that
	/// ExpandMarkerFlags later replaces. For example, an instance constructor of class id 7 gets "
	/// //" plus the prefix plus ":InstanceConstructor:7".
	/// </summary>
	internal static void AppendMarkerFlags(StringBuilder output, MethodContext context)
	{
		if (context.Method.IsShared)
		{
			// The constructor-name test is case-sensitive, unlike the method-name tests below. A
			// shared constructor gets only the static marker.
			if (context.Method.Name == ClassInfo.GetConstructorName())
			{
				string flag = "ZalviVio_" + StaticConstructorFlag + ClassInfo.Id;
				output.Append(" //" + flag);
			}
		}
		else
		{
			// In a designer class only InitializeComponent is marked, and in a web page Page_Init
			// or OnInit is marked, so designer classes never get the page-init marker.
			if (CurrentClass.IsDesignerClass)
			{
				if (StringHelper.EqualsIgnoreCase(context.Method.Name, Keywords.InitializeComponent))
				{
					string flag = "ZalviVio_" + InitializeComponentFlag + ClassInfo.Id;
					output.Append(" //" + flag);
				}
			}
			else if (CurrentClass.IsWebPage)
			{
				if (StringHelper.EqualsIgnoreCase(context.Method.Name, "Page_Init") || StringHelper.EqualsIgnoreCase(context.Method.Name, "OnInit"))
				{
					string flag = "ZalviVio_" + PageInitFlag + ClassInfo.Id;
					output.Append(" //" + flag);
				}
			}

			// Checked apart from the branches above, so an instance constructor gets its own
			// marker in any kind of class.
			if (context.Method.Name == ClassInfo.GetConstructorName())
			{
				string flag = "ZalviVio_" + InstanceConstructorFlag + ClassInfo.Id;
				output.Append(" //" + flag);
			}
		}
	}

	/// <summary>
	/// Looks for markers in a fixed order: end-class, InitializeComponent, page-init, instance
	/// constructor, static constructor. Every branch but InitializeComponent returns once its
	/// marker is handled. The id is everything after the flag up to the end of text, so the marker
	/// must end the line. Generated code goes to output, and text keeps the line without its
	/// marker.
	/// </summary>
	internal static void ExpandMarkerFlags(string line, StringBuilder output, ref string text)
	{
		int endClassIndex = OrdinalString.IndexOf(text, "ZalviVio_" + EndClassFlag);
		if (endClassIndex > -1)
		{
			string endClassId = text.Substring(endClassIndex + "ZalviVio_".Length + EndClassFlag.Length);
			AppendSubscribeMethods(endClassId, output, StringHelper.GetIndent(line));

			// When the marker follows code, the code is kept and the "//" that introduced the
			// marker is dropped. The line is blanked if only whitespace or a comment sign remains,
			// and a marker at position 0 blanks it outright.
			if (endClassIndex > 0)
			{
				text = text.Substring(0, endClassIndex).TrimEnd(new char[0]);
				if (OrdinalString.EndsWith(text, "//"))
				{
					text = text.Substring(0, text.Length - "//".Length).TrimEnd(new char[0]);
				}
				if (text.Trim().Length == 0 || text.Trim() == "//")
				{
					text = "";
				}
			}
			else
			{
				text = "";
			}

			return;
		}

		int initializeComponentIndex = OrdinalString.IndexOf(text, "ZalviVio_" + InitializeComponentFlag);
		if (initializeComponentIndex > -1)
		{
			string initializeComponentId = text.Substring(initializeComponentIndex + "ZalviVio_".Length + InitializeComponentFlag.Length);
			// Design-time wireups are written one tab deeper than the InitializeComponent line,
			// each on a new line.
			List<ConditionalHandler> designTimeWireups = HandlerWireups.TakeDesignTimeWireups(initializeComponentId); // <ConditionalDirective, IndentedHandler>
			if (designTimeWireups.Count > 0)
			{
				ConversionNotes.AppendComment(output, ConversionNote.ConvertedDesignTimeEventHandlerWireups);
				string indent = StringHelper.NormalizeIndent(StringHelper.GetIndent(line) + "\t");
				string code = "";
				string previousDirective = "";
				// The paired decrement and increment leave index at 0, and RemoveAt drains the
				// list from the front, so each wireup is written once, in order, and the list ends
				// empty. A change of ConditionalDirective closes the open #if and opens a new one.
				// For example, directives "", DEBUG, DEBUG, "" yield a plain line, #if DEBUG, two
				// lines, #endif, then a plain line.
				for (int index = 0; index < designTimeWireups.Count; index--, index++)
				{
					if (designTimeWireups[index].ConditionalDirective != previousDirective)
					{
						if (previousDirective.Length > 0)
						{
							code = code + StringHelper.NewLine + "#endif";
						}
						if (designTimeWireups[index].ConditionalDirective.Length > 0)
						{
							code = code + StringHelper.NewLine + "#if " + designTimeWireups[index].ConditionalDirective;
						}
					}
					previousDirective = designTimeWireups[index].ConditionalDirective;
					code = code + StringHelper.NewLine + indent + designTimeWireups[index].IndentedHandler;
					designTimeWireups.RemoveAt(index);
				}
				if (previousDirective.Length > 0)
				{
					code = code + StringHelper.NewLine + "#endif";
				}

				output.Append(code);
			}

			// There is no return here, so after the marker is stripped the remaining text is still
			// checked for the other markers.
			if (initializeComponentIndex > 0)
			{
				text = text.Substring(0, initializeComponentIndex).TrimEnd(new char[0]);
				if (OrdinalString.EndsWith(text, "//"))
				{
					text = text.Substring(0, text.Length - "//".Length).TrimEnd(new char[0]);
				}
				if (text.Trim().Length == 0 || text.Trim() == "//")
				{
					text = "";
				}
			}
			else
			{
				text = "";
			}
		}

		int pageInitIndex = OrdinalString.IndexOf(text, "ZalviVio_" + PageInitFlag);
		if (pageInitIndex > -1)
		{
			string pageInitId = text.Substring(pageInitIndex + "ZalviVio_".Length + PageInitFlag.Length);
			// Only non-designer classes get instance wireups written inline into Page_Init or
			// OnInit, but the marker is stripped either way.
			if (!CurrentClass.IsDesignerClass)
			{
				List<ConditionalHandler> wireups = HandlerWireups.TakeInstanceWireups(pageInitId); // <ConditionalDirective, IndentedHandler>
				if (wireups.Count > 0)
				{
					ConversionNotes.AppendComment(output, ConversionNote.ConvertedEventHandlerWireups);
					string indent = StringHelper.NormalizeIndent(StringHelper.GetIndent(line) + "\t");
					string code = "";
					string previousDirective = "";
					for (int index = 0; index < wireups.Count; index--, index++)
					{
						if (wireups[index].ConditionalDirective != previousDirective)
						{
							if (previousDirective.Length > 0)
							{
								code = code + StringHelper.NewLine + "#endif";
							}
							if (wireups[index].ConditionalDirective.Length > 0)
							{
								code = code + StringHelper.NewLine + "#if " + wireups[index].ConditionalDirective;
							}
						}
						previousDirective = wireups[index].ConditionalDirective;
						code = code + StringHelper.NewLine + indent + wireups[index].IndentedHandler;
						wireups.RemoveAt(index);
					}
					if (previousDirective.Length > 0)
					{
						code = code + StringHelper.NewLine + "#endif";
					}

					output.Append(code);
				}
			}

			if (pageInitIndex > 0)
			{
				text = text.Substring(0, pageInitIndex).TrimEnd(new char[0]);
				if (OrdinalString.EndsWith(text, "//"))
				{
					text = text.Substring(0, text.Length - "//".Length).TrimEnd(new char[0]);
				}
				if (text.Trim().Length == 0 || text.Trim() == "//")
				{
					text = "";
					return;
				}
			}
			else
			{
				text = "";
			}

			return;
		}

		int instanceConstructorIndex = OrdinalString.IndexOf(text, "ZalviVio_" + InstanceConstructorFlag);
		if (instanceConstructorIndex > -1)
		{
			string instanceConstructorId = text.Substring(instanceConstructorIndex + "ZalviVio_".Length + InstanceConstructorFlag.Length);

			// The constructor only emits calls; the method bodies are written by
			// AppendSubscribeMethods at the end-class marker.
			List<ConditionalHandler> pageInitWireups = HandlerWireups.TakePageInitWireups(instanceConstructorId);
			if (pageInitWireups.Count > 0)
			{
				string indent = StringHelper.NormalizeIndent(StringHelper.GetIndent(line) + "\t");
				output.Append(StringHelper.NewLine + indent + PageInitSubscribeMethodName + "();");
			}

			if (!CurrentClass.IsSubscriptionHandledElsewhere(instanceConstructorId))
			{
				List<ConditionalHandler> wireups = HandlerWireups.TakeInstanceWireups(instanceConstructorId); // <ConditionalDirective, IndentedHandler>
				if (wireups.Count > 0)
				{

					string indent = StringHelper.NormalizeIndent(StringHelper.GetIndent(line) + "\t");

					// InitializeComponent(); is added only when the setting is on and the text
					// InitializeComponent appears nowhere in the output so far, not merely in this
					// constructor.
					if (Settings.AddInitializeComponentCall && OrdinalString.IndexOf(output.ToString(), "InitializeComponent") == -1)
					{
						output.Append(StringHelper.NewLine + indent + "InitializeComponent();");
					}
					output.Append(StringHelper.NewLine + indent + SubscribeMethodName + "();");
				}
			}

			if (instanceConstructorIndex > 0)
			{
				text = text.Substring(0, instanceConstructorIndex).TrimEnd(new char[0]);
				if (OrdinalString.EndsWith(text, "//"))
				{
					text = text.Substring(0, text.Length - "//".Length).TrimEnd(new char[0]);
				}
				if (text.Trim().Length == 0 || text.Trim() == "//")
				{
					text = "";
					return;
				}
			}
			else
			{
				text = "";
			}

			return;
		}

		int staticConstructorIndex = OrdinalString.IndexOf(text, "ZalviVio_" + StaticConstructorFlag);
		if (staticConstructorIndex > -1)
		{
			string staticConstructorId = text.Substring(staticConstructorIndex + "ZalviVio_".Length + StaticConstructorFlag.Length);
			// The indent passed here is one tab deeper than the static constructor line, because
			// AppendStaticWireups writes its lines directly at that indent.
			AppendStaticWireups(staticConstructorId, output, StringHelper.NormalizeIndent(StringHelper.GetIndent(line) + "\t"));

			if (staticConstructorIndex > 0)
			{
				text = text.Substring(0, staticConstructorIndex).TrimEnd(new char[0]);
				if (OrdinalString.EndsWith(text, "//"))
				{
					text = text.Substring(0, text.Length - "//".Length).TrimEnd(new char[0]);
				}
				if (text.Trim().Length == 0 || text.Trim() == "//")
				{
					text = "";
					return;
				}
			}
			else
			{
				text = "";
			}
		}
	}

	/// <summary>
	/// Runs once per class id: the processed mark is set before any output, so a second end-class
	/// marker for the same id writes nothing.
	/// </summary>
	internal static void AppendSubscribeMethods(string classId, StringBuilder output, string indent)
	{
		if (!CurrentClass.HasEndClassBeenProcessed(classId))
		{
			CurrentClass.MarkEndClassProcessed(classId);

			// Members sit one tab inside the given indent and their statements two tabs in; an
			// indent of one tab gives two and three tabs.
			string memberIndent = StringHelper.NormalizeIndent(indent + "\t");
			string bodyIndent = StringHelper.NormalizeIndent(indent + "\t\t");

			List<ConditionalHandler> pageInitWireups = HandlerWireups.TakePageInitWireups(classId); // <ConditionalDirective, IndentedHandler>
			if (pageInitWireups.Count > 0)
			{
				string code = "";
				string previousDirective = "";
				for (int index = 0; index < pageInitWireups.Count; index++)
				{
					if (pageInitWireups[index].ConditionalDirective != previousDirective)
					{
						if (previousDirective.Length > 0)
						{
							code = code + StringHelper.NewLine + "#endif";
						}
						if (pageInitWireups[index].ConditionalDirective.Length > 0)
						{
							code = code + StringHelper.NewLine + "#if " + pageInitWireups[index].ConditionalDirective;
						}
					}
					previousDirective = pageInitWireups[index].ConditionalDirective;
					code = code + StringHelper.NewLine + bodyIndent + pageInitWireups[index].IndentedHandler;
				}
				if (previousDirective.Length > 0)
				{
					code = code + StringHelper.NewLine + "#endif";
				}

				output.Append(StringHelper.NewLine);
				// The generated method sets PageInitEventSubscribed on its first call and returns
				// early on later calls, so repeated calls subscribe each handler only once.
				string method = StringHelper.NewLine + memberIndent + "private bool PageInitEventSubscribed = false;" + StringHelper.NewLine + memberIndent + "private void " + PageInitSubscribeMethodName + "()" + StringHelper.NewLine + memberIndent + "{" + StringHelper.NewLine + bodyIndent + "if (PageInitEventSubscribed)" + StringHelper.NewLine + bodyIndent + "\treturn;" + StringHelper.NewLine + bodyIndent + "else" + StringHelper.NewLine + bodyIndent + "\tPageInitEventSubscribed = true;" + StringHelper.NewLine + code + StringHelper.NewLine + memberIndent + "}";

				output.Append(method + StringHelper.NewLine);
			}

			// The same IsSubscriptionHandledElsewhere test guards the SubscribeToEvents() call in
			// the instance-constructor branch.
			if (!CurrentClass.IsSubscriptionHandledElsewhere(classId))
			{
				List<ConditionalHandler> wireups = HandlerWireups.TakeInstanceWireups(classId); // <ConditionalDirective, IndentedHandler>
				if (wireups.Count > 0)
				{
					string code = "";
					string previousDirective = "";
					// Unlike the other loops, this one puts a newline only between entries,
					// because the method template below already supplies a blank line before the
					// code.
					for (int index = 0; index < wireups.Count; index++)
					{
						if (wireups[index].ConditionalDirective != previousDirective)
						{
							if (previousDirective.Length > 0)
							{
								code = code + StringHelper.NewLine + "#endif";
							}
							if (wireups[index].ConditionalDirective.Length > 0)
							{
								code = code + StringHelper.NewLine + "#if " + wireups[index].ConditionalDirective;
							}
						}
						previousDirective = wireups[index].ConditionalDirective;
						if (code.Length > 0)
						{
							code += StringHelper.NewLine;
						}
						code = code + bodyIndent + wireups[index].IndentedHandler;
					}
					if (previousDirective.Length > 0)
					{
						code = code + StringHelper.NewLine + "#endif";
					}

					output.Append(StringHelper.NewLine);

					ConversionNotes.AppendComment(output, ConversionNote.ConvertedEventHandlerWireups);

					// As with the page-init method, the EventsSubscribed field makes later calls
					// return before any handler is attached again.
					string method = StringHelper.NewLine + memberIndent + "private bool EventsSubscribed = false;" + StringHelper.NewLine + memberIndent + "private void " + SubscribeMethodName + "()" + StringHelper.NewLine + memberIndent + "{" + StringHelper.NewLine + bodyIndent + "if (EventsSubscribed)" + StringHelper.NewLine + bodyIndent + "\treturn;" + StringHelper.NewLine + bodyIndent + "else" + StringHelper.NewLine + bodyIndent + "\tEventsSubscribed = true;" + StringHelper.NewLine + StringHelper.NewLine + code + StringHelper.NewLine + memberIndent + "}";

					output.Append(method + StringHelper.NewLine);
				}
			}
		}
	}

	/// <summary>
	/// Writes static wireups straight into the static constructor body at the given indent. It uses
	/// the same #if grouping and front-draining loop as the instance cases and writes nothing when
	/// the list is empty.
	/// </summary>
	internal static void AppendStaticWireups(string classId, StringBuilder output, string indent)
	{
		List<ConditionalHandler> wireups = HandlerWireups.TakeStaticWireups(classId); // <ConditionalDirective, IndentedHandler>
		if (wireups.Count > 0)
		{
			ConversionNotes.AppendComment(output, ConversionNote.ConvertedStaticEventHandlerWireups);
			string code = "";
			string previousDirective = "";
			for (int index = 0; index < wireups.Count; index--, index++)
			{
				if (wireups[index].ConditionalDirective != previousDirective)
				{
					if (previousDirective.Length > 0)
					{
						code = code + StringHelper.NewLine + "#endif";
					}
					if (wireups[index].ConditionalDirective.Length > 0)
					{
						code = code + StringHelper.NewLine + "#if " + wireups[index].ConditionalDirective;
					}
				}
				previousDirective = wireups[index].ConditionalDirective;
				code = code + StringHelper.NewLine + indent + wireups[index].IndentedHandler;
				wireups.RemoveAt(index);
			}
			if (previousDirective.Length > 0)
			{
				code = code + StringHelper.NewLine + "#endif";
			}

			output.Append(code);
		}
	}

	#endregion
}
