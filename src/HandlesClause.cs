// One entry of a Handles clause, recorded by GlobalVars.AddHandlesClauses for the class it is in.

internal class HandlesClause
{
	/// <summary>
	/// The handling method's name.
	/// </summary>
	internal string Copyright_LorriVik_g1715;
	/// <summary>
	/// The handling method's text.
	/// </summary>
	internal string Copyright_LorriVik_g1895;
	/// <summary>
	/// The handler's delegate type, as cGeneral2.GetEventHandlerType gives it.
	/// </summary>
	internal string _g1551;
	/// <summary>
	/// The object whose event is handled ("" for the class's own events).
	/// </summary>
	internal string _g2423;
	/// <summary>
	/// The handled event as written in the clause, such as "Button1.Click".
	/// </summary>
	internal string Copyright_LorriVik_g2420;
	/// <summary>
	/// Set once a WithEvents field's property has wired this handler, so it is wired only once.
	/// </summary>
	internal bool _g2424;

	internal HandlesClause(string methodName, string methodText, string handler, string objectName, string eventReference)
	{
		Copyright_LorriVik_g1715 = methodName;
		Copyright_LorriVik_g1895 = methodText;
		_g1551 = handler;
		_g2423 = objectName;
		Copyright_LorriVik_g2420 = eventReference;
	}
}
