/*
 * Pairs an expression string with an integer index, both set by the constructor.
 */
using System;

internal class InstantCSharpCheckedExternal
{
	internal String m_sExpr;
	internal int m_iIndex;

	internal InstantCSharpCheckedExternal(String sExpr, int iIndex)
	{
		m_sExpr = sExpr;
		m_iIndex = iIndex;
	}
}
