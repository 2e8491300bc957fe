/*
 * Holds the result of checking one expression: its text, its left and right sides, flags for
 * assignment, shared, constant, read-only and generic, the array rank and length, and its parts.
 * The constructor stores these values and builds a type-info record from them.
 */
using System;
using System.Collections.Generic;

internal class InstantCSharpCheckedExpression
{
	internal String Expression;
	internal String LeftSide;
	internal String RightSide;
	internal bool IsAssignment;
	internal bool IsShared;
	internal bool IsConstant;
	internal bool IsReadOnly;
	internal int ArrayRank;
	internal int ArrayLength;
	internal List<ExpressionPart> Parts;
	internal bool IsGeneric;
	internal ExpressionTypeInfo TypeInfo;

	internal InstantCSharpCheckedExpression(String sExpression, String sLeftSide, String sRightSide, bool bIsAssignment, bool bIsShared, bool bIsConstant, bool bIsReadOnly, int iArrayRank, int iArrayLength, List<ExpressionPart> oParts, bool bIsGeneric)
	{
		Expression = sExpression;
		LeftSide = sLeftSide;
		RightSide = sRightSide;
		IsAssignment = bIsAssignment;
		IsShared = bIsShared;
		IsConstant = bIsConstant;
		IsReadOnly = bIsReadOnly;
		ArrayRank = iArrayRank;
		ArrayLength = iArrayLength;
		Parts = oParts;
		IsGeneric = bIsGeneric;
		// Only IsShared and the array rank and length feed the type info. The array flag is true
		// when the rank is above zero, so rank 2 gives true and rank 0 gives false; the other
		// flags are false for every instance built here.
		TypeInfo = new ExpressionTypeInfo(IsShared, false, false, ArrayRank > 0, ArrayRank, ArrayLength, false);
	}
}
