/*
 * Holds the application's text: a long list of encoded strings that become readable during type
 * initialization, properties that rebuild further encoded strings on every read, plain prompt and
 * help strings, and a helper that shows an error box. Each encoded field and property passes its
 * joined literal through Reveal. Reveal trims a pad from both ends and hands the middle to
 * z_a248.z_a260 and then to z_a248.z_a261. The pad width comes from the length of z_a455, so
 * padLength has to be set before any encoded field is built. A second class formats an unhandled
 * thread exception as a call sequence plus its message and shows it in a message box.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;

/// <summary>
/// All members are static, so the class is used only through its type name and holds no
/// per-instance state.
/// </summary>
internal class z_a292 {
	/// <summary>
	/// A plain constant that is not encoded, so it does not depend on padLength or Reveal.
	/// </summary>
	internal const string z_a293 = "Instant CSharp";
	/// <summary>
	/// This is the width of the pad that Reveal cuts from each end, taken from z_a455 ("...", 3
	/// characters). It must stay declared above the encoded fields because static field
	/// initializers run in textual order. If this line came later, padLength would still be 0 when
	/// those fields call Reveal, and nothing would be trimmed.
	/// </summary>
	private static int padLength = z_a455.Length;

	/// <summary>
	/// Each readonly field is built once, during type initialization, from a literal split into
	/// pieces. The pieces are joined before Reveal sees them, so only the joined text and its
	/// length matter. Here the pieces give 1 + 8 + 13 = 22 characters, and Reveal keeps the 16 in
	/// the middle.
	/// </summary>
	internal static readonly string z_a294 = Reveal("l" + "3Dtbc as" + "r#t sebLa2bad");

	internal static readonly string z_a295 = Reveal("Odhfro sE" + "s7ebrIdm" + "deafl5S");

	/// <summary>
	/// This is one of the shortest inputs: 6 + 4 + 2 = 12 characters, leaving 6 after 3 are trimmed
	/// from each side. A joined literal under 6 characters would give Substring a negative length
	/// and throw during type initialization, and every later use of the class would then fail with
	/// TypeInitializationException.
	/// </summary>
	internal static readonly string z_a296 = Reveal("ndLded" + "ranu" + "Tr");

	internal static readonly string z_a297 = Reveal("hAs" + "rg" + "eelTddnja hidad" + "eaghot");

	internal static readonly string z_a298 = Reveal("ofid" + "on aFals");

	internal static readonly string z_a299 = Reveal("9vs" + "oos lw" + "acdtn6a" + "ityr");

	internal static readonly string z_a300 = Reveal("fuj" + "s#aes" + "sa");

	internal static readonly string z_a301 = Reveal("yah" + "eNs aEboyah");

	internal static readonly string z_a302 = Reveal("ghuk" + "haaepr" + "lbpl" + "kn");

	internal static readonly string z_a303 = Reveal("y" + "egf e" + "nrtys" + "bogag");

	internal static readonly string z_a304 = Reveal("l2cer" + "tAy8b" + "gjiy");

	internal static readonly string z_a305 = Reveal("oipltab" + "viy br" + "sed");

	internal static readonly string z_a306 = Reveal("th" + "ee" + "cslap" + "cswal");

	internal static readonly string z_a307 = Reveal("efcersll" + "sep ue" + "bssaj" + "clkih");

	internal static readonly string z_a308 = Reveal("as#hGcr" + "tt" + "a cv" + "ori");

	internal static readonly string z_a309 = Reveal("usjsdsaa" + "rl5" + "cmaco");

	internal static readonly string z_a310 = Reveal("oiPtgs" + " nAoece" + "rig");

	internal static readonly string z_a311 = Reveal("IDnekpw" + "yctrc" + "aurj");

	internal static readonly string z_a312 = Reveal("ncktrl u" + "iahfreads" + "rci");

	internal static readonly string z_a313 = Reveal("y" + "u" + "jertbalgue" + "sloerdp" + "juf");

	/// <summary>
	/// The names z_a4 and z_a3 stand apart from the surrounding numbering, but these fields are
	/// built the same way and at the same time as the others.
	/// </summary>
	internal static readonly string z_a4 = Reveal("mPt" + "zjza." + "tiUf");

	internal static readonly string z_a3 = Reveal("goez" + "Wz" + "aotioD");

	internal static readonly string z_a316 = Reveal("phdm" + "g" + "i d" + "ebsc");

	internal static readonly string z_a317 = Reveal("roptfs" + "ra co" + "tcccerrai deeil");

	internal static readonly string z_a318 = Reveal("hE" + "y" + "o" + "o" + "dLmym");

	internal static readonly string z_a319 = Reveal("wol" + "l" + "ui#t" + "tnou" + "c moednbsx");

	internal static readonly string z_a320 = Reveal("bieef" + "l" + "iirhlwd" + " ao" + "edo" + "hey");

	internal static readonly string z_a321 = Reveal("hoo" + "h" + "kc" + "baaer" + "hah");

	internal static readonly string z_a322 = Reveal("rh" + "3ef" + "sal" + "ie" + "9cvf");

	internal static readonly string z_a323 = Reveal("r" + "ufff" + "id " + "seos" + "ilme" + "nfle");

	internal static readonly string z_a324 = Reveal("micf" + "g" + "iseos" + "olre" + "mros");

	internal static readonly string z_a325 = Reveal("et" + "hsys a" + "el" + "ico " + "sdbn" + "oee" + "a" + "no");

	internal static readonly string z_a326 = Reveal("ja" + "cme" + "usnf" + "ei ad" + "anc" + "elopa");

	internal static readonly string z_a327 = Reveal("nig" + "nh" + "or" + "i ti" + "cgn ue" + "fn ldi" + "nseng" + "le");

	internal static readonly string z_a328 = Reveal("ek" + "ltieF" + "gl jdrnk" + "ecjkl");

	internal static readonly string z_a329 = Reveal("ig" + "1fn" + "ib" + " ldfnle" + "spo5");

	internal static readonly string z_a330 = Reveal("stoe" + "hcia" + " f" + "fr6ef" + "trn" + "tih vd" + "bneeo" + "8iu");

	internal static readonly string z_a331 = Reveal("yroey" + "liuo" + "door" + "mg hd" + "v" + "nr" + "efc" + "ka");

	internal static readonly string z_a332 = Reveal("n" + "dre" + "gcja#p s" + "wedm" + "saknl udyn" + "tegrol");

	internal static readonly string z_a333 = Reveal("oftygt" + "jrre" + "ep o" + "irsp" + "a l" + "d" + "on" + "jec" + "hid");

	internal static readonly string z_a334 = Reveal("apr" + "tecae#" + "ln" + "eosr m" + "den" + "lej" + "ogr");

	internal static readonly string z_a335 = Reveal("Ert" + "tpew" + "sb " + "Ad" + "gnm" + "ed" + "mnb");

	internal static readonly string z_a336 = Reveal("idldG" + "n ep" + "gkc");

	internal static readonly string z_a337 = Reveal("pau" + "br" + "uhs" + "s wdjn" + "ueblh" + "a");

	internal static readonly string z_a338 = Reveal("O" + "Ile" + "G" + "re" + "u" + "rtr" + "cs" + "u " + "rn" + "tas" + "i " + "odkn" + "gers" + "li");

	internal static readonly string z_a339 = Reveal("o" + "pdygr" + "atm j" + "dr" + "noeeb" + "ct");

	internal static readonly string z_a340 = Reveal("o" + "oj" + "eh" + "leii" + "howf " + "lddn" + "aesytb");

	internal static readonly string z_a341 = Reveal("i" + "jmhit" + "v" + "irwt ld" + "sna" + "eeof" + "v");

	internal static readonly string z_a342 = Reveal("Rt" + "gm " + "uoneea" + "Jnb");

	internal static readonly string z_a343 = Reveal("m" + "e" + "se" + "kslarr" + "seifiu");

	internal static readonly string z_a344 = Reveal("os" + "ps" + "gg" + "rre" + "a" + "itonpe " + "vae" + "b" + "ta" + "s");

	internal static readonly string z_a345 = Reveal("y" + "iz" + "te" + "n" + "aenv" + "AeuMon");

	internal static readonly string z_a346 = Reveal("milrteb" + "lid" + " nd" + "ad" + "hhten" + "eivc" + "eS" + "esd");

	internal static readonly string z_a347 = Reveal("dd" + "ooddg" + " " + "httirxke" + "vvef");

	internal static readonly string z_a348 = Reveal("wol" + "reor" + "fb j" + "toid" + "xher" + "low");

	internal static readonly string z_a349 = Reveal("OzPn" + "oo" + " " + "iGts" + "can" + "oupfn" + " otci" + "gx" + "hewawe");

	internal static readonly string z_a350 = Reveal("iu" + "t" + "yG" + "t " + "r" + "resp" + "ionr" + "m" + "pc" + " yttijx" + "ter" + "ndj");

	internal static readonly string z_a351 = Reveal("odptr" + "caeh" + "ldeo" + "sl " + "etiit" + "x" + "benr" + "hi");

	internal static readonly string z_a352 = Reveal("eicb" + "fu" + "dsi " + "ut" + "fijx" + "seeuhd");

	internal static readonly string z_a353 = Reveal("o" + "o" + "ly" + " rr" + "t7 " + "etaiw" + "x9eoo" + "ih");

	internal static readonly string z_a354 = Reveal("fij" + "ee" + "l" + "hieh" + "rwt u" + "ttiix" + "cewjs" + "d");

	internal static readonly string z_a355 = Reveal("t" + "r" + "k" + "eisolsa f" + "cos" + "a");

	internal static readonly string z_a356 = Reveal("fw" + "gyrlOl" + " a" + "mnei" + "jffkin");

	internal static readonly string z_a357 = Reveal("r" + "Us" + "r oA" + "fn" + "Was");

	internal static readonly string z_a358 = Reveal("ur" + "s" + "drM" + "nrehi" + "orif" + "self");

	internal static readonly string z_a359 = Reveal("pol" + "n" + "mo " + "idt" + "ccu" + "n" + "iurfpaws");

	internal static readonly string z_a360 = Reveal("ibet" + "Aed" + "gs" + "tyo");

	internal static readonly string z_a361 = Reveal("el" + "o" + "sp" + "et" + "lrdt" + "nian" + "hmve" + "s");

	internal static readonly string z_a362 = Reveal("amm" + "fdise" + "Rs");

	internal static readonly string z_a363 = Reveal("el" + "mfe" + "isii" + "o" + "hd");

	internal static readonly string z_a364 = Reveal("Y" + "ous" + "rtI" + "n#" + "eammen" + "l p" + "pm" + "li" + "fyah");

	internal static readonly string z_a365 = Reveal("ri" + "Cnj" + "iegta");

	internal static readonly string z_a366 = Reveal("t" + "l" + "e" + "s" + "c" + "tsiircesh" + "onaihssh");

	internal static readonly string z_a367 = Reveal("ma" + "dtin et" + "n" + "rowph" + "mo" + "o" + "pcde " + "zr" + "ialtari" + "bt" + "eio" + "npic" + "tbe");

	internal static readonly string z_a368 = Reveal("ewR" + "ret s" + "dn" + "m" + "ioOj" + "p");

	internal static readonly string z_a369 = Reveal("o" + "no" + "t " + "nF" + "iIac" + "e");

	internal static readonly string z_a370 = Reveal("dvaet" + "cyavf" + " r" + "e" + "ewtmn" + "nikuOp");

	internal static readonly string z_a371 = Reveal("er" + "rl" + "ga " + "n" + "er" + "rept" + " n" + "s" + "i" + "a" + "rwv");

	internal static readonly string z_a372 = Reveal("t" + "ndgl" + "n" + "ai " + "hn" + "t" + "wo" + "o" + "ncsmidsla");

	internal static readonly string z_a373 = Reveal("El" + "us" + "bi" + "d" + "B" + "ac");

	internal static readonly string z_a374 = Reveal("tec" + "mh" + "e" + "a" + "t i" + "n" + "c" + "oj");

	internal static readonly string z_a375 = Reveal("TiYg" + "y" + "n" + "po" + "f" + "ll" + "aro");

	internal static readonly string z_a376 = Reveal("oe" + "t" + "p" + "i" + "o" + "#" + "o" + "e" + "l" + "p" + "#hi");

	internal static readonly string z_a377 = Reveal("lwilli" + "itfndua" + " " + "ep" + "rooo" + "plk" + "klln");

	internal static readonly string z_a378 = Reveal("soi" + "e" + "gl" + "ri" + "nh" + "cwo" + " g" + "p" + "hoe" + "oc" + "l" + "mr" + "hs");

	internal static readonly string z_a379 = Reveal("fo" + "wn" + "iie" + "a" + "n" + "matib");

	internal static readonly string z_a380 = Reveal("s" + "i" + "nd" + "e" + "iHm" + "aled");

	internal static readonly string z_a381 = Reveal("gho" + "ebl" + "e" + "ujdu" + "olmg" + "thi");

	internal static readonly string z_a382 = Reveal("k" + "d" + "ot" + "oiprrejh" + "wn il" + "tmscuimeyhu");

	internal static readonly string z_a383 = Reveal("hv" + "feh" + "d" + "ii rg" + "rfe" + "hv" + "Aos" + "t" + "ms" + "7" + "u" + "nms" + "L" + "rf");

	internal static readonly string z_a384 = Reveal("ij" + "Uwbe" + "q" + "nym" + "#f");

	internal static readonly string z_a385 = Reveal("AN" + "Dty" + "x " + "e" + "a" + "n" + "n" + "you");

	internal static readonly string z_a386 = Reveal("r" + "o" + "i" + "t4" + "oe" + "n" + "fFOR");

	internal static readonly string z_a387 = Reveal("j" + "a" + "ng" + "r" + "ne" + "i" + "i" + "h" + " tm" + "o" + "pn" + "Aole");

	internal static readonly string z_a388 = Reveal("r" + "ejez" + "ldb ahtl" + "ie" + "r" + "pedh" + "anair" + "t" + " " + "on" + "n" + "u" + "bo" + "k");

	internal static readonly string z_a389 = Reveal("huk" + "ei" + "lfbwaJdli r" + "tr" + "re" + "iv" + "con" + "t" + " od" + "nghcA");

	internal static readonly string z_a390 = Reveal("o" + "ci" + "l" + "E" + "l" + "r" + "umn" + "coVd");

	internal static readonly string z_a391 = Reveal("o" + "em" + "tj" + "cre " + "jsbio" + "lhjf");

	internal static readonly string z_a392 = Reveal("r" + "fjlea" + "mn" + "po" + "witt" + " p" + "v" + "odl" + "ot");

	internal static readonly string z_a393 = Reveal("d" + "ocrG" + "o" + "h" + "#" + "k" + "i");

	internal static readonly string z_a394 = Reveal("kga" + "e" + "ls" + " l" + "b" + "e" + "d" + "rdoett" + "u");

	internal static readonly string z_a395 = Reveal("e" + "bfsi" + "dea" + "codl" + "rrSe" + " vp" + "ottr" + "e");

	internal static readonly string z_a396 = Reveal("okv" + "e lr" + "boajdp" + "i" + "wr rne" + "e" + "v" + "so" + "sliy");

	internal static readonly string z_a397 = Reveal("pie" + "e" + "jdti" + "hrrrte" + "v" + "v" + "mon" + "yi" + "p");

	internal static readonly string z_a398 = Reveal("t" + "opste" + "o" + "drier" + "e" + "raeav" + "cojrew");

	internal static readonly string z_a399 = Reveal("r8o" + "y" + "4" + "ahr r" + "dav" + "mjairea p" + "g6b" + "c");

	internal static readonly string z_a400 = Reveal("m" + "c5" + "s" + "r" + "meaar" + "nar" + "p" + "i7" + "1" + "i");

	internal static readonly string z_a401 = Reveal("urj" + "e#" + "tp" + "aSvai" + "e" + "r" + "kpv" + "jrl");

	internal static readonly string z_a402 = Reveal("pkuyit rt" + "e" + "hp o" + "nre" + "p" + "a" + "da" + "b");

	internal static readonly string z_a403 = Reveal("ai" + "k" + "dae" + "rte" + "cp" + "eb" + "ty" + "o" + "tr pCOPY");

	internal static readonly string z_a404 = Reveal("AS" + "tc" + "oi" + "a" + "lmbnunp" + "r" + "g" + "o" + "d");

	internal static readonly string z_a405 = Reveal("Po" + "r" + "y" + "h" + "l" + "u" + "ne" + "o" + "c" + "dsarecr" + "te" + "d" + "c");

	internal static readonly string z_a406 = Reveal("p" + "dsm" + "hi" + "tdm" + "e" + "dr" + "nr" + "ps");

	internal static readonly string z_a407 = Reveal("ict" + "e" + "wvb" + "r" + "cee" + "sse" + " " + "ri" + "p" + "o i" + "m" + "p" + "i" + "j" + "dt" + "edr" + "OMED");

	internal static readonly string z_a408 = Reveal("Jry" + "fc" + "eirouo" + "o" + "k");

	internal static readonly string z_a409 = Reveal("p" + "o" + "p" + "r" + "je" + "al " + "d" + "d" + "noa" + "rh" + "m" + "eev" + " o" + "wm " + "e" + "c" + "r" + "k" + "pes");

	internal static readonly string z_a410 = Reveal("mr" + "inm" + "r" + "iu" + "atoe r" + "fib" + "m");

	internal static readonly string z_a411 = Reveal("r" + "i" + "fd" + "m" + "eml" + " " + "a" + "#" + "et" + "s" + "r" + "a" + "rg");

	internal static readonly string z_a412 = Reveal("ev" + "e" + "e" + "y" + "sta" + "oct" + " v" + "t" + "jcne" + "ml" + "defs" + "gr" + "di");

	internal static readonly string z_a413 = Reveal("c" + "al" + "t" + "h" + "efs" + "n" + "l" + "yo");

	internal static readonly string z_a414 = Reveal("ee" + "l" + "s" + "l" + "web" + "o" + "dmau" + "h" + "s" + "s" + "l" + "y" + "ha");

	internal static readonly string z_a415 = Reveal("w" + "e" + "n" + "d" + "u" + "er" + "rla " + "hosa" + "mut");

	internal static readonly string z_a416 = Reveal("g" + "hd" + "tbrmowhd" + "s" + "sd" + "oN");

	internal static readonly string z_a417 = Reveal("hl" + "ic" + "riOteait8" + "sd" + "l" + "7d");

	internal static readonly string z_a418 = Reveal("e" + "w" + "fp" + "ne" + "m" + "t" + "#" + "s" + "n" + "t" + "r" + "h");

	internal static readonly string z_a419 = Reveal("eg" + "a" + "p" + "ro" + "at" + "c" + "s" + "ic" + "o" + "p");

	internal static readonly string z_a420 = Reveal("rej" + "toc" + "a" + "u" + "erltns" + "h" + "lo" + "j");

	internal static readonly string z_a421 = Reveal("t" + "bve r" + "u" + "unt" + "f" + "cs" + "u" + "dro" + "t" + "psc" + "hek");

	internal static readonly string z_a422 = Reveal("y" + "URbh" + "uosR" + "trc");

	internal static readonly string z_a423 = Reveal("v" + "gmh" + "l" + "c" + "p" + "tii5" + "w" + "d" + "ss" + "ri3");

	internal static readonly string z_a424 = Reveal("hrds" + "pijh" + " t" + "wik" + "z");

	internal static readonly string z_a425 = Reveal("E" + "ND" + "n" + "be" + " " + "hb" + "to" + "o" + "ff");

	internal static readonly string z_a426 = Reveal("jo" + "hw" + "9o" + "o" + "rah" + "dt" + "dnab");

	internal static readonly string z_a427 = Reveal("tROo" + " tn" + "ca" + "m");

	internal static readonly string z_a428 = Reveal("pl" + "ee u" + "h" + "rot" + "p" + "jwe");

	internal static readonly string z_a429 = Reveal("rc" + "o" + "yjr" + "stno" + "r" + "j");

	internal static readonly string z_a430 = Reveal("b" + "c" + "v" + "f" + "h" + "o2eip " + "yn" + "tg" + "3sa");

	internal static readonly string z_a431 = Reveal("cg" + "ko" + "j" + "mne" + "sd" + "wot" + "y");

	internal static readonly string z_a432 = Reveal("l" + "s" + "ee" + "r" + "u" + "dl" + "aa " + "v" + "u" + "i" + "h" + "p");

	internal static readonly string z_a433 = Reveal("led" + "lv" + "a#" + "u" + "dtm" + "r" + "uin" + "v" + "iw" + "ir");

	internal static readonly string z_a434 = Reveal("wev" + "dfiroivs" + "h" + "gb");

	internal static readonly string z_a435 = Reveal("e" + "r" + "cell" + "m" + "i hy" + "wo" + "r" + "o" + "m");

	internal static readonly string z_a436 = Reveal("gd" + "hs" + "b" + "t" + " " + "n" + "d" + "el" + "v" + "i" + "eah" + "st" + " i" + "ewp" + "i" + "us");

	internal static readonly string z_a437 = Reveal("s" + "j" + "ah" + "G" + "tei" + "m" + "w" + "dC" + "o" + "p");

	internal static readonly string z_a438 = Reveal("a" + "dz" + "y l" + "wn oo" + "e" + "btv" + "im" + "r w" + "cf" + "j" + "i");

	/// <summary>
	/// This is the last field built at type initialization. Every field above it has already run
	/// through Reveal once, whether or not the program ever reads it.
	/// </summary>
	internal static readonly string z_a439 = Reveal("So4" + "reodx" + " c" + "iT");

	/// <summary>
	/// Unlike the readonly fields, these properties call Reveal on every read. Each access
	/// therefore repeats the trimming and both z_a248 calls, so a caller that needs the value
	/// repeatedly can read it once and keep it.
	/// </summary>
	internal static string z_a440 {
		get {
			// The many pieces are joined into one long literal first. Only then are 3 characters
			// cut from each end and the middle decoded, so inserting or removing a piece shifts
			// which characters fall inside the trimmed edges.
			return Reveal("ibs" + "#c" + "Ci ut" + "yn" + "jagtfso" + "n" + "eIe " + "Rftom c" + "yo" + "p" + "r" + "o" + "mca os" + "P" + "il" + "hatu l" + "eesauc no" + "o" + "t" + "p " + "nd" + "repzc" + "ihra" + "oa" + "hr" + "teum" + "a" + "c redn" + "iot" +" Met" + "h" + "rtl k" + "twoanp f" + "s" + "oi" + "o" + " R" + "ehnT" + "ig" + "hycsabm" + "n" + " rs" + "uiihftr Gnjo" + "s" + " w" + "eim" +"p" + "agnr t" + "ennsia" + "h" + "hclaomg t" + "r" + "eo" + "p" + " ae" + "a" + "mIa" + "fn" + "l sr" + "s"
				+ "e" + "s" + "s" + "euv uerhnTTsi" + "d");
		}
	}

	internal static string z_a441 {
		get {
			return Reveal("e" + "r" + "P" + "h" + "r" + "th" + "i#" + "w" + "f cd" +
				"c" + "edro" + "elpr" + "m" + "pa" + "ttg" + " hna" + "ea" + "eob" + "i r" + "sk" + "ag" +
				"hr v" + "#%" + "C" + "$ u" + "tvnEalte" + "swnUId yfoop ryg" +
				"pv" + "o" + "nco" + " R" + "sgio" + "h" +
				"o" + "td c" + "o" + "mtnnd" + "ik r" + "t" + "HldiluGb" + "s" +
				" r" + "seii wtSaF" + "hhtu tebmB" + "afnj" + " F" + "rkeJs" + "xu" + "i" + " ie" +
				"EhoTr" + "roR");
		}
	}

	internal static string z_a442 {
		get {
			// Same pattern as z_a440, with a short literal: the pieces join to 34 characters, of
			// which Reveal keeps 28.
			return Reveal("Socnr" + "w og" + "d" + "n mgdnaip" + "tstt" + "u" + "o" + "h" + "hS" + "e" +
				"h" + "oP");
		}
	}

	internal static string z_a443 {
		get {
			return Reveal("O" + "Cs" + "t" +
				"wnoe" + "a" + "mp" + "ece" + "rrT" + "g" + "s" + "ai" + " " + "yel" +
				"s" + "u" + "n" + "te" + "r" + "c" + "v" + "im" + "lc a" +
				"e" + "ahs" + "t" + "P e" + "ft" + "o" + "n c" + "s" + "dmbrm" + "ei" + "ts" + " he" + "thgtF jdne" +
				"ot" + "opret" + "cpcd" + "ac a" + "t" + "l" + "o" + "o" + "n" + "e " + "D" + "en" +
				"vuat" + "h" + "d ru" + "io" + "cYs" + "n" + "eh");
		}
	}

	internal static string z_a444 {
		get {
			// Same per-read decoding as the neighbouring properties. Moving this into a readonly
			// field would decode it once, at type initialization, instead.
			return Reveal("p" + "Or" + "sunFo" + "jir" + "tTuflD" + "oi" +
				"S" + "o " + "r" + "eWr2aow" + "ytufgo4Sa" + " Ae" +
				"n" + "lbb" + "Fi" + "dgSnlaD" + "T" + "e Ut" + "y" + "crar" +
				"t" + "Rno" + "opCgV" + "o" + "n");
		}
	}

	internal static string z_a445 {
		get {
			return Reveal("l" + "e#htt" + "rikws" + " " + "dd" + "ne" + "vrme" + "o" + "pp" + "mua" + "i" + "t#" +
				" w" + "n" + "bede" + "mbm d" + "sna" + "c" + "ha W#" + "u" + "Ci" + " " + "ht" + "pnr" + "artrsin" +
				"jI" + "g" + " hf" + "hof b" + "n" + "goti" + "rs" + "lr" + "o" +
				"eav" + "p s" + "ow" + "mh" + "eod" + "r e" + "s" + "eif" + "htt" + "n" + " df" + "aos r" + "tr" +
				"irmf" + "ik" + "lf" + " d" + "e" + "anoi" + "il" + "e bm" +
				"#udm" + "o" + "i" + "pxratmj ked" + "h" + "aTO" + "bst");
		}
	}

	/// <summary>
	/// From here on the properties return plain text that never passes through Reveal, so it can be
	/// edited directly. The texts read as prompts and help for the project and snippet conversion
	/// screens.
	/// </summary>
	internal static string z_a446 {
		get {
			return "Select a VB.NET project and a directory for the new C# project and then click " +
			"on the 'Convert' icon or 'Convert Project' (Ctrl+P) from the main menu and " +
			"your VB.NET project will be converted to a new C# project.";
		}
	}

	internal static string z_a447 {
		get {
			return "Enter VB.NET code snippets to convert to C# or choose a sample from the " +
			"right-click menu. After entering a code snippet, right-click 'Convert', or click " +
			"the 'Convert' icon, or select 'Convert Snippet' (Ctrl+S) from the main menu.";
		}
	}

	/// <summary>
	/// The returned text is fixed, and each read gives the same content.
	/// </summary>
	internal static string z_a448 {
		get {
			return "Enter a VB.NET code snippet to convert to C#, select a file to import, or " +
			"select a sample VB.NET code snippet from the right-click menu.";
		}
	}

	internal static string z_a449 {
		get {
			return "The converted C# code will appear here.";
		}
	}

	internal static string z_a450 {
		get {
			return "Choose the VB.NET project to convert. The original VB.NET project will be " +
			"preserved.";
		}
	}

	/// <summary>
	/// The rule stated here, that the target directory must differ from the source project
	/// directory, is only text; nothing in this class checks it.
	/// </summary>
	internal static string z_a451 {
		get {
			return "Choose the directory which will contain the new C# project. The directory " +
			"must be different from the VB.NET project directory.";
		}
	}

	/// <summary>
	/// The text tells the user about right-click actions on a history list. The list and those
	/// actions are handled elsewhere, not in this class.
	/// </summary>
	internal static string z_a452 {
		get {
			return "The project history list shows projects converted and the types of comments " +
			"inserted by Instant C# during the conversion. Right-click to launch the C# project, " +
			"view conversion messages, or delete the project from this list.";
		}
	}

	internal static string z_a453 {
		get {
			return "Launches the new C# project in Visual Studio.";
		}
	}

	/// <summary>
	/// Shows message in a modal box titled with Application.ProductName, with only an OK button and
	/// the Hand (error) icon. The call blocks the calling thread until the user closes the box.
	/// </summary>
	internal static void z_a454(string message) {
		MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	/// <summary>
	/// Turns an encoded literal into text in two steps. First it cuts padLength characters from the
	/// front and the back; then it passes the middle through z_a248.z_a260 and feeds that result to
	/// z_a248.z_a261. With padLength 3 and a 22-character input, Substring(3, 22 - 6) keeps indexes
	/// 3 through 18. A null text throws NullReferenceException before either z_a248 call.
	/// </summary>
	private static string Reveal(string text) {
		return z_a248.z_a261(z_a248.z_a260(text.Substring(padLength, text.Length - (padLength + padLength))));
	}

	/// <summary>
	/// This is the source of padLength, and only its Length, 3, is used. Changing this text changes
	/// how much Reveal trims from every encoded string, so all of them would decode differently.
	/// </summary>
	internal static string z_a455 {
		get {
			return "...";
		}
	}
}

/// <summary>
/// Holds the handler for unhandled exceptions; the class keeps no fields, so one instance serves
/// any number of calls.
/// </summary>
internal class z_a456 {
	internal z_a456() {
	}

	/// <summary>
	/// DebuggerHidden keeps the debugger from stepping into this method. The parameters match
	/// ThreadExceptionEventHandler, the delegate type of Application.ThreadException.
	/// </summary>
	[DebuggerHidden]
	internal void z_a458(object sender, ThreadExceptionEventArgs e) {
		string text = "";
		Exception exception;
		StackTrace stackTrace;
		StackFrame stackFrame;
		MethodBase methodBase;
		// This call runs before anything else, so its effects happen before the report is
		// formatted and before the box appears, even if a later step throws.
		z_a127.z_a128();

		exception = e.Exception;
		// A StackTrace built from the exception lists the frames the exception passed through,
		// with frame 0 being the method where it was thrown.
		stackTrace = new StackTrace(exception);
		text = "Sequence:";
		// The loop walks from the highest frame index down to 0, so the outermost caller is listed
		// first and the throwing method last. For example, frames 0 Parser.Parse, 1
		// MainForm.OnConvert and 2 a System.Windows.Forms control method produce the lines
		// MainForm.OnConvert and then Parser.Parse.
		for(int frameCount = stackTrace.FrameCount - 1; frameCount >= 0; frameCount --) {
			stackFrame = stackTrace.GetFrame(frameCount);
			methodBase = stackFrame.GetMethod();
			
			// Frames whose declaring type's full name contains System.Windows.Forms anywhere are
			// left out, which hides the framework's message-dispatch calls. IndexOf here is a
			// substring test, not a prefix check.
			if(methodBase.DeclaringType.FullName.IndexOf("System.Windows.Forms") == - 1) {
				// Only the short type name is used, so types with the same name in different
				// namespaces look alike in the report.
				text = text + "\n" + "\t" + methodBase.DeclaringType.Name + "." + methodBase.Name;
			}
		}
		// Only the outer exception's Message is shown; inner exceptions and the exception type do
		// not appear in the text.
		text = text + "\n" + "\n" + "Exception:" + "\n" + "\t" + exception.Message;
		
		// The caption adds " Application Error" to the product name. The box is modal, so the
		// thread raising the event waits here until the user dismisses it.
		MessageBox.Show(text , Application.ProductName + " Application Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}
}
