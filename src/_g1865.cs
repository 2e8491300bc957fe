/*
 * Classifies one source line by its leading keyword and records the result through the ref
 * parameters and flags on the enclosing _m31. Some matched lines are rewritten, for example to a
 * closing brace, System.Environment.Exit(0) or System.Diagnostics.Debugger.Break(). When
 * convertStatements is false, only lines that pass the outer _g2124 test are examined. Exit-style
 * and _g2093-style statements for For, Do, While and Try blocks are resolved against the blocks
 * list through helpers that also receive exitBlockIndex or continueBlockIndex. _g1956 holds flags,
 * counters, strings, stacks and lists. Its _g144 property returns a copy whose collections are
 * rebuilt, and several of its properties read or write the top entry of the _g1958 stack.
 */
using System;

#pragma warning disable 109
static partial class _g1921 {
	private partial class _m31 {
		/// <summary>
		/// handled starts true and is cleared only at the very end, so it is true exactly when some
		/// branch returns early. On the fall-through path no branch has written line,
		/// signatureText, the other ref parameters or any flag. The caller therefore gets its
		/// inputs back unchanged when handled is false.
		/// </summary>
		public void Copyright_LorriVik_g1955(ref string line, bool convertStatements, out bool handled, ref bool needsTerminator, ref bool opensBlock, ref bool opensScope, ref string signatureText, System.Collections.Generic.List<_g1601> blocks, ref Int32 exitBlockIndex, ref Int32 continueBlockIndex, ref bool blockFlag) {
			// i is only used by the exact _g2212 branch; the modifier branch further down uses its
			// own local x.
			Int32 i = default(Int32);
			string trimmed = line.TrimStart();
			handled = true;
			if (convertStatements) {
				// The outer test guards the whole chain below. If it passes but none of the inner
				// _g1249 tests match, control falls out of the nested else blocks to handled =
				// false without touching anything.
				if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2124)) {
					// Each branch in this chain sets its own combination of flags, clears
					// needsTerminator and replaces the statement with "}" appended to the helper's
					// result on line. Only the final _g2124 case differs.
					if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2115)) {
						_g1948 = true;
						needsTerminator = false;
						line = _g1238.Copyright_LorriVik_g1245(line) + "}";
						return;
					} else {
						if (_g1238._g1249(trimmed, _g2057._g2122)) {
							_g1952 = true;
							needsTerminator = false;
							line = _g1238.Copyright_LorriVik_g1245(line) + "}";
							return;
						} else {
							if (_g1238._g1249(trimmed, _g2057._g2129)) {
								_g1951 = true;
								needsTerminator = false;
								line = _g1238.Copyright_LorriVik_g1245(line) + "}";
								return;
							} else {
								if (_g1238._g1249(trimmed, _g2057._g2127)) {
									Copyright_LorriVik_g1950 = true;
									needsTerminator = false;
									line = _g1238.Copyright_LorriVik_g1245(line) + "}";
									return;
								} else {
									if (_g1238._g1249(trimmed, _g2057._g2128)) {
										_g1954 = true;
										needsTerminator = false;
										line = _g1238.Copyright_LorriVik_g1245(line) + "}";
										return;
									} else {
										if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2125)) {
											_g1938 = true;
											needsTerminator = false;
											line = _g1238.Copyright_LorriVik_g1245(line) + "}";
											return;
										} else {
											// _g2113 and _g2119 set the same pair of flags as each
											// other. _g2114 sets the second flag together with
											// _g1943 instead of _g1938.
											if (_g1238._g1249(trimmed, _g2057._g2113)) {
												_g1938 = true;
												Copyright_LorriVik_g1940 = true;
												needsTerminator = false;
												line = _g1238.Copyright_LorriVik_g1245(line) + "}";
												return;
											} else {
												if (_g1238._g1249(trimmed, _g2057._g2114)) {
													_g1943 = true;
													Copyright_LorriVik_g1940 = true;
													needsTerminator = false;
													line = _g1238.Copyright_LorriVik_g1245(line) + "}";
													return;
												} else {
													if (_g1238._g1249(trimmed, _g2057._g2123)) {
														_g1944 = true;
														needsTerminator = false;
														line = _g1238.Copyright_LorriVik_g1245(line) + "}";
														return;
													} else {
														if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2120)) {
															_g1938 = true;
															needsTerminator = false;
															line = _g1238.Copyright_LorriVik_g1245(line) + "}";
															return;
														} else {
															if (_g1238._g1249(trimmed, _g2057._g2119)) {
																_g1938 = true;
																Copyright_LorriVik_g1940 = true;
																needsTerminator = false;
																line = _g1238.Copyright_LorriVik_g1245(line) + "}";
																return;
															} else {
																// _g2109 and _g2121 produce the closing brace
																// without setting any flag.
																if (_g1238._g1249(trimmed, _g2057._g2109)) {
																	needsTerminator = false;
																	line = _g1238.Copyright_LorriVik_g1245(line) + "}";
																	return;
																} else {
																	if (_g1238._g1249(trimmed, _g2057._g2121)) {
																		needsTerminator = false;
																		line = _g1238.Copyright_LorriVik_g1245(line) + "}";
																		return;
																	} else {
																		// This is the only branch that writes blockFlag; it
																		// clears it while setting _g1938.
																		if (_g1238._g1249(trimmed, _g2057._g2112)) {
																			_g1938 = true;
																			blockFlag = false;
																			needsTerminator = false;
																			line = _g1238.Copyright_LorriVik_g1245(line) + "}";
																			return;
																		} else {
																			// This is the last test in the chain, run after
																			// every more specific keyword has failed.
																			// needsTerminator is not cleared here, so the
																			// emitted call keeps whatever terminator setting the
																			// caller passed in.
																			if (_g1238._g1249(trimmed, _g2057._g2124)) {
																				line = _g1238.Copyright_LorriVik_g1245(line) + "System.Environment.Exit(0)";
																				return;
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				} else {
					// With convertStatements true, lines that fail the _g2124 test are checked
					// against _g2106 first. A match sets opensBlock, opensScope and _g1949
					// together.
					if (_g1238._g1249(trimmed, _g2057._g2106)) {
						line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2106;
						_g1949 = true;
						opensBlock = true;
						opensScope = true;
						needsTerminator = false;
						return;
					} else {
						// _g2209 keeps its own text and sets _g1939, but leaves needsTerminator as
						// the caller passed it.
						if (_g1238._g1249(trimmed, _g2057._g2209)) {
							line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2209;
							_g1939 = true;
							return;
						} else {
							if (_g1238.Copyright_LorriVik_g1250(trimmed, "Exit")) {
								if (_g1238._g1249(trimmed, _g2057._g2142)) {
									line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2209;
									_g1939 = true;
									return;
								} else {
									if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2140)) {
										line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2209;
										_g1939 = true;
										return;
									} else {
										if (_g1238._g1249(trimmed, _g2057._g2138)) {
											line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2209;
											_g1939 = true;
											return;
										} else {
											if (_g1238._g1249(trimmed, _g2057._g2139)) {
												line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2209;
												_g1939 = true;
												return;
											} else {
												if (_g1238._g1249(trimmed, _g2057._g2137)) {
													// The helper receives the block kind and the keyword
													// and may rewrite line and exitBlockIndex by ref.
													// Only when it returns false does line fall back to
													// _g2084 appended to the helper's result on line.
													// Either way the method returns handled.
													if (!Copyright_LorriVik_g1490.Copyright_LorriVik_g1545(ref line, ref exitBlockIndex, blocks, Copyright_LorriVik_g1600.ForBlock, _g2057._g2137)) {
														line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2084;
													}
													return;
												} else {
													if (_g1238._g1249(trimmed, _g2057._g2136)) {
														if (!Copyright_LorriVik_g1490.Copyright_LorriVik_g1545(ref line, ref exitBlockIndex, blocks, Copyright_LorriVik_g1600.DoBlock, _g2057._g2136)) {
															line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2084;
														}
														return;
													} else {
														if (_g1238._g1249(trimmed, _g2057._g2144)) {
															if (!Copyright_LorriVik_g1490.Copyright_LorriVik_g1545(ref line, ref exitBlockIndex, blocks, Copyright_LorriVik_g1600.WhileBlock, _g2057._g2144)) {
																line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2084;
															}
															return;
														} else {
															if (_g1238._g1249(trimmed, _g2057._g2143)) {
																if (!Copyright_LorriVik_g1490.Copyright_LorriVik_g1545(ref line, ref exitBlockIndex, blocks, Copyright_LorriVik_g1600.TryBlock, _g2057._g2143)) {
																	line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2084;
																}
																return;
															} else {
																if (_g1238._g1249(trimmed, _g2057._g2141)) {
																	// _g2141 only raises the flag; line is left exactly
																	// as it came in.
																	Copyright_LorriVik_g1945 = true;
																	return;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							} else {
								// This group mirrors the Exit block kinds for For, Do and While,
								// but has no Try case. It calls _g1546 with continueBlockIndex,
								// and on a false result falls back to _g2093 itself.
								if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2093)) {
									if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2095)) {
										if (!Copyright_LorriVik_g1490._g1546(ref line, ref continueBlockIndex, blocks, Copyright_LorriVik_g1600.ForBlock, _g2057.Copyright_LorriVik_g2095)) {
											line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2093;
										}
										return;
									} else {
										if (_g1238._g1249(trimmed, _g2057._g2094)) {
											if (!Copyright_LorriVik_g1490._g1546(ref line, ref continueBlockIndex, blocks, Copyright_LorriVik_g1600.DoBlock, _g2057._g2094)) {
												line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2093;
											}
											return;
										} else {
											if (_g1238._g1249(trimmed, _g2057._g2096)) {
												if (!Copyright_LorriVik_g1490._g1546(ref line, ref continueBlockIndex, blocks, Copyright_LorriVik_g1600.WhileBlock, _g2057._g2096)) {
													line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2093;
												}
												return;
											}
										}
									}
								} else {
									// _g2228 opens a block without opening a scope, unlike _g2147
									// just below, which sets both.
									if (_g1238._g1249(trimmed, _g2057._g2228)) {
										line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2228;
										_g1946 = true;
										opensBlock = true;
										needsTerminator = false;
										return;
									} else {
										if (_g1238._g1249(trimmed, _g2057._g2147)) {
											line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2147;
											_g1947 = true;
											opensScope = true;
											opensBlock = true;
											needsTerminator = false;
											return;
										} else {
											// A non-negative result from _g1275 gates the _g2152
											// forms. If the keyword is found but neither the bare
											// form nor a modifier form matches, matched stays
											// false and control goes to handled = false. The
											// _g2212 and later checks are not tried, because they
											// sit in the else branch.
											if (_g1238.Copyright_LorriVik_g1275(trimmed, _g2057._g2152, 0) > -1) {
												if (_g1238._g1249(trimmed, _g2057._g2152)) {
													line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2152;
													_g1941 = true;
													opensBlock = true;
													needsTerminator = false;
													return;
												} else {
													bool matched = false;
													if (_g1238._g1249(trimmed, _g2057._g2201 + " " + _g2057._g2152)) {
														line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2201 + " " + _g2057._g2152;
														matched = true;
													} else {
														if (_g1238._g1249(trimmed, _g2057._g2198 + " " + _g2057._g2152)) {
															line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2198 + " " + _g2057._g2152;
															matched = true;
														} else {
															if (_g1238._g1249(trimmed, _g2057._g2149 + " " + _g2057._g2152)) {
																line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2163 + " " + _g2057._g2152;
																matched = true;
															} else {
																if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057.Copyright_LorriVik_g2200)) {
																	if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2152)) {
																		line = _g1238.Copyright_LorriVik_g1245(line) + _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2152;
																		matched = true;
																	} else {
																		if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149 + " " + _g2057._g2152)) {
																			line = _g1238.Copyright_LorriVik_g1245(line) + _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2163 + " " + _g2057._g2152;
																			matched = true;
																		}
																	}
																}
															}
														}
													}
													// Every matched modifier form ends with the same
													// flags as the bare _g2152 form.
													if (matched) {
														_g1941 = true;
														opensBlock = true;
														needsTerminator = false;
														return;
													}
												}
											} else {
												if (_g1238.Copyright_LorriVik_g1275(trimmed, _g2057._g2212, 0) > -1) {
													if (_g1238._g1249(trimmed, _g2057._g2212) || _g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2212 + "(", true, false) || _g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2212 + " (", true, false)) {
														// signatureText must be taken before the next two
														// lines cut line short; otherwise the text after the
														// keyword would already be gone.
														signatureText = Copyright_LorriVik_g1640._g1674(line);
														// _g1274 searches line rather than trimmed, so i is
														// a position in the untrimmed text and matches the
														// Substring that follows. For example, i = 4 with a
														// keyword of length 3 keeps the first 7 characters,
														// ending right after the keyword.
														i = _g1238._g1274(line, _g2057._g2212, 0);
														line = line.Substring(0, i + _g2057._g2212.Length);
														// _g1267 is given _g2212 as both search and
														// replacement text on the shortened line.
														_g1238._g1267(ref line, _g2057._g2212, _g2057._g2212, false);
														_g1942 = true;
														opensBlock = true;
														needsTerminator = false;
														return;
													} else {
														bool matched = false;
														if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2201 + " " + _g2057._g2212, false, false)) {
															_g1238._g1267(ref line, _g2057._g2201, _g2057._g2201, false);
															matched = true;
														} else {
															if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2198 + " " + _g2057._g2212, false, false)) {
																_g1238._g1267(ref line, _g2057._g2198, _g2057._g2198, false);
																matched = true;
															} else {
																if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2149 + " " + _g2057._g2212, false, false)) {
																	_g1238._g1267(ref line, _g2057._g2149, _g2057._g2163, false);
																	matched = true;
																} else {
																	if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057.Copyright_LorriVik_g2200)) {
																		if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2212, false, false)) {
																			_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2200, _g2057.Copyright_LorriVik_g2200, false);
																			matched = true;
																		} else {
																			if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149 + " " + _g2057._g2212, false, false)) {
																				_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2163, false);
																				matched = true;
																			}
																		}
																	}
																}
															}
														}
														// For a matched modifier form this repeats the
														// exact-form steps in the same order: capture
														// signatureText, find the keyword in the already
														// edited line, cut after it, then call _g1267.
														if (matched) {
															signatureText = Copyright_LorriVik_g1640._g1674(line);
															Int32 x = _g1238._g1274(line, _g2057._g2212, 0);
															line = line.Substring(0, x + _g2057._g2212.Length);
															_g1238._g1267(ref line, _g2057._g2212, _g2057._g2212, false);
															_g1942 = true;
															opensBlock = true;
															needsTerminator = false;
															return;
														}
													}
												} else {
													if (_g1238._g1249(trimmed, _g2057._g2218)) {
														line = _g1238.Copyright_LorriVik_g1245(line) + "System.Diagnostics.Debugger.Break()";
														return;
													} else {
														// The "RESUME" and "ON" forms are not rewritten.
														// Each one is reported to _g521._g542 with its own
														// code, needsTerminator is cleared and line is left
														// as it was. Other "RESUME ..." or "ON ..." lines
														// fall through unhandled.
														if (_g1238.Copyright_LorriVik_g1250(trimmed, "RESUME")) {
															if (_g1238._g1249(trimmed, "RESUME")) {
																_g521._g542(Copyright_LorriVik_g520.ResumeStatementNotConverted);
																needsTerminator = false;
																return;
															} else {
																if (_g1238._g1249(trimmed, "RESUME NEXT")) {
																	_g521._g542(Copyright_LorriVik_g520.ResumeNextStatementNotConverted);
																	needsTerminator = false;
																	return;
																}
															}
														} else {
															if (_g1238.Copyright_LorriVik_g1250(trimmed, "ON")) {
																if (_g1238._g1249(trimmed, "ON ERROR RESUME NEXT")) {
																	_g521._g542(Copyright_LorriVik_g520.OnErrorResumeNextStatementNotConverted);
																	needsTerminator = false;
																	return;
																} else {
																	if (_g1238._g1249(trimmed, "ON ERROR GOTO -1")) {
																		_g521._g542(Copyright_LorriVik_g520.OnErrorGotoNegativeOneNotConverted);
																		needsTerminator = false;
																		return;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			} else {
				// With convertStatements false, only _g2124-prefixed lines are examined. _g2110
				// and _g2126 only set flags and keep the line, while the other four keywords also
				// replace it with "}".
				if (_g1238.Copyright_LorriVik_g1250(trimmed, _g2057._g2124)) {
					if (_g1238._g1249(trimmed, _g2057.Copyright_LorriVik_g2110)) {
						needsTerminator = false;
						_g1933 = true;
						return;
					} else {
						if (_g1238._g1249(trimmed, _g2057._g2126)) {
							needsTerminator = false;
							_g1934 = true;
							return;
						} else {
							if (_g1238._g1249(trimmed, _g2057._g2111)) {
								_g1936 = true;
								needsTerminator = false;
								line = _g1238.Copyright_LorriVik_g1245(line) + "}";
								return;
							} else {
								if (_g1238._g1249(trimmed, _g2057._g2116)) {
									needsTerminator = false;
									_g1937 = true;
									line = _g1238.Copyright_LorriVik_g1245(line) + "}";
									return;
								} else {
									if (_g1238._g1249(trimmed, _g2057._g2117)) {
										_g1933 = true;
										Copyright_LorriVik_g1935 = true;
										needsTerminator = false;
										line = _g1238.Copyright_LorriVik_g1245(line) + "}";
										return;
									} else {
										if (_g1238._g1249(trimmed, _g2057._g2118)) {
											_g1953 = true;
											needsTerminator = false;
											line = _g1238.Copyright_LorriVik_g1245(line) + "}";
											return;
										}
									}
								}
							}
						}
					}
				}
			}
			// This is reached only when no branch returned.
			handled = false;
		}
	}
}

/// <summary>
/// _g1976 onward are plain flags, counters and text slots with defaults. The Int32 fields start at
/// 0 except _g1991, which starts at -1.
/// </summary>
internal class _g1956 {
	internal bool _g1968 = false;
	internal bool Copyright_LorriVik_g1970 = false;
	internal bool _g1971 = false;
	internal Int32 _g1972;
	internal Int32 _g1973;
	internal bool _g1974 = false;
	internal bool _g1976 = false;
	internal bool _g1977 = false;
	/// <summary>
	/// _g1978 is a reference that MemberwiseClone copies as is, and _g144 does not replace it, so a
	/// copy refers to the same _g899 object as its source.
	/// </summary>
	internal _g899 _g1978;
	internal bool _g1979 = false;
	internal bool _g1982 = false;
	internal bool _g1983 = false;
	internal bool _g1984 = false;
	internal bool Copyright_LorriVik_g1985 = false;
	internal Int32 Copyright_LorriVik_g1990;
	internal bool _g1992 = false;
	internal bool _g1993 = false;
	/// <summary>
	/// Each read builds a new copy. MemberwiseClone first duplicates every field, including value
	/// fields, strings and _g1978. Then _g1957 and each collection are replaced by a copy made
	/// through _g143._g144. Item types that have their own _g144 pass a delegate that copies each
	/// element, while the string, bool and _g486 collections pass a null delegate.
	/// </summary>
	internal _g1956 _g144 {
		get {
			_g1956 copy = (_g1956) this.MemberwiseClone();
			// _g1957 is copied only when it is non-null; otherwise the copy's field keeps the null
			// taken from MemberwiseClone.
			if (_g1957 != null) {
				copy._g1957 = _g1957._g144;
			}
			copy._g1966 = _g143._g144(_g1966, (_g142<string>) null);
			copy._g1958 = _g143._g144(_g1958, delegate(_g1376 item) {
				return item._g144;

			}

			);
			copy._g1959 = _g143._g144(_g1959, delegate(_g1632 item) {
				return item._g144;

			}

			);
			copy.Copyright_LorriVik_g1960 = _g143._g144(Copyright_LorriVik_g1960, delegate(_g1601 item) {
				return item._g144;

			}

			);
			copy._g1961 = _g143._g144(_g1961, delegate(_g1623 item) {
				return item._g144;

			}

			);
			copy._g1962 = _g143._g144(_g1962, delegate(Copyright_LorriVik_g1620 item) {
				return item._g144;

			}

			);
			copy._g1963 = _g143._g144(_g1963, (_g142<string>) null);
			copy._g1964 = _g143._g144(_g1964, (_g142<string>) null);
			copy.Copyright_LorriVik_g1965 = _g143._g144(Copyright_LorriVik_g1965, (_g142<bool>) null);
			copy._g1967 = _g143._g144(_g1967, (_g142<_g486>) null);
			return copy;

		}

	}

	/// <summary>
	/// These three getters look only at the top frame of _g1958 and return false for an empty stack
	/// rather than letting Peek throw.
	/// </summary>
	internal bool _g1994 {
		get {
			return _g1958.Count > 0 && _g1958.Peek().Copyright_LorriVik_g1380;
		}
	}
	internal bool Copyright_LorriVik_g1995 {
		get {
			return _g1958.Count > 0 && _g1958.Peek()._g1378;
		}
	}
	internal bool _g1996 {
		get {
			return _g1958.Count > 0 && _g1958.Peek()._g1379;
		}
	}
	internal bool _g1997 {
		get {
			return _g1958.Count > 0 && _g1958.Peek()._g1381;
		}
		// Writes to an empty _g1958 are silently dropped, so a later read of _g1997 still returns
		// false.
		set {
			if (_g1958.Count > 0) {
				_g1958.Peek()._g1381 = value;
			}

		}

	}

	internal bool _g1998 {
		get {
			return _g1958.Count > 0 && _g1958.Peek()._g1382;
		}
		set {
			if (_g1958.Count > 0) {
				_g1958.Peek()._g1382 = value;
			}

		}

	}

	/// <summary>
	/// Stack.ToArray returns items in pop order, so the last element is the bottom frame, the first
	/// one pushed. For example, after pushing A then B the array is [B, A] and A's _g1377 is
	/// returned, but only if A's _g1379 is set. Otherwise the result is "".
	/// </summary>
	internal string _g1999 {
		get {
			if (_g1958.Count > 0) {
				_g1376[] frames = _g1958.ToArray();
				if (frames[frames.Length - 1]._g1379) {
					return frames[frames.Length - 1]._g1377;
				}

			}

			return "";
		}
	}
	/// <summary>
	/// This returns the top frame itself, not a copy, so changes made through it affect the stack
	/// entry; it returns null when the stack is empty.
	/// </summary>
	internal _g1376 Copyright_LorriVik_g2000 {
		get {
			if (_g1958.Count > 0) {
				return _g1958.Peek();
			}

			return null;
		}
	}
	/// <summary>
	/// Every collection is created here so that the count checks in the properties above never see
	/// null, unless a field is later assigned null.
	/// </summary>
	internal _g1763 _g1957 = new _g1763();
	internal System.Collections.Generic.Stack<_g1376> _g1958 = new System.Collections.Generic.Stack<_g1376>();
	internal System.Collections.Generic.Stack<_g1632> _g1959 = new System.Collections.Generic.Stack<_g1632>();
	internal System.Collections.Generic.List<_g1601> Copyright_LorriVik_g1960 = new System.Collections.Generic.List<_g1601>();
	internal System.Collections.Generic.List<_g1623> _g1961 = new System.Collections.Generic.List<_g1623>();
	internal System.Collections.Generic.List<Copyright_LorriVik_g1620> _g1962 = new System.Collections.Generic.List<Copyright_LorriVik_g1620>();
	internal System.Collections.Generic.Stack<string> _g1963 = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<string> _g1964 = new System.Collections.Generic.Stack<string>();
	internal System.Collections.Generic.Stack<bool> Copyright_LorriVik_g1965 = new System.Collections.Generic.Stack<bool>();
	internal System.Collections.Generic.List<string> _g1966 = new System.Collections.Generic.List<string>();
	internal System.Collections.Generic.Stack<_g486> _g1967 = new System.Collections.Generic.Stack<_g486>();
	/// <summary>
	/// The string fields start as "", so reads need no null check unless something assigns null
	/// later.
	/// </summary>
	internal string _g1969 = "";
	internal string Copyright_LorriVik_g1975 = "";
	internal string Copyright_LorriVik_g1980 = "";
	internal string _g1981 = "";
	internal string _g1986 = "";
	internal string _g1987 = "";
	internal string _g1988 = "";
	internal string _g1989 = "";
	internal Int32 _g1991 = -1;
}
