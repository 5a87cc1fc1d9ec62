/*
 * Turns a settings text in XML form into values on the shared WSREC record. The text is parsed,
 * the children of its root element are walked in document order, and each child whose lower-cased
 * name matches a case label writes its Value attribute into one WSREC field. Text settings are
 * copied as read, and flag settings become true only for the word TRUE in any letter case.
 * Setup135 is the one setting that gets a fallback when blank. WSREC is the only state touched, so
 * later readers see the merged result of every call so far, and errors are caught here and never
 * reach the caller.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
	public static partial class modCommon
	{
		/// <summary>
		/// Copies every recognised child of the Setup root element into the matching WSREC field.
		/// The text is expected to look like &lt;Setup&gt;&lt;ServerPath
		/// Value="..."/&gt;...&lt;/Setup&gt;. Fields whose element is absent keep whatever value
		/// they held before this call, so calling it twice merges rather than resets. Fields set
		/// before a failure also stay set, because nothing is rolled back.
		/// </summary>
		public static void XmlReadToSurec(string xmlStr)
		{
			// The document is local to this call. Only the string values copied into WSREC outlive
			// it.
			XmlDocument doc = new XmlDocument();
			// This stays null until LoadXml and SelectNodes have both succeeded. The catch block
			// uses that null to tell a text that could not be parsed from a failure later on.
			XmlNodeList nodes = null;
			// One try block covers parsing, the root lookup and the whole loop, so an exception
			// raised in any single branch also ends processing of every later child. There is no
			// per-element recovery: a setting that follows a broken element in the file is not
			// read on that call, even if its own element is well formed.
			try
			{
				// An empty, null or malformed string throws here, before nodes is assigned. That
				// is the only path that shows the warning to the user.
				doc.LoadXml(xmlStr);
				// This path is relative to the document node, so it matches only a root element
				// named exactly "Setup", with case mattering. Any other root name gives an empty
				// list. Indexing the empty list below returns null, and the ChildNodes access then
				// throws with nodes already set, so no message is shown.
				nodes = doc.SelectNodes("Setup");
				// Children that are not elements, such as comments or stray text, are skipped.
				// Children are handled in document order, so when an element name appears twice
				// the later one wins.
				foreach (XmlNode node in nodes[0].ChildNodes)
				{
					// A new XmlDocument keeps PreserveWhitespace at its default of false, so
					// indentation between elements does not appear in ChildNodes. Comments, CDATA
					// sections, processing instructions and non-blank text between elements can
					// still appear there, and the as cast turns each of them into null instead of
					// throwing.
					XmlElement item = node as XmlElement;
					// This null test is what lets a file carry a comment such as <!-- note -->
					// between settings without ending the load. Without it, reading item.LocalName
					// below would throw and stop the loop at that comment.
					if (item == null)
					{
						// Skipping moves straight to the next sibling, and nothing is counted or
						// recorded for skipped nodes. A Setup root that holds only comments
						// therefore changes no field and shows no message.
						continue;
					}
					// The element name is lower-cased, so "ServerPath", "serverpath" and
					// "SERVERPATH" all reach the same case. This is why every case label below
					// must be written in lower case. A label with a capital letter would never
					// match.
					string LCase = Strings.LCase(item.LocalName);
					// Element names with no case label fall through without a default branch and
					// are ignored, so new or unknown settings in the file do no harm. To add a
					// setting, add a lower-case label and a WSREC field.
					switch (LCase)
					{
						// Matching compares the whole name with ordinal string equality, so the
						// order of the labels in this switch has no effect on the result. Only the
						// order of elements in the file decides which write comes last. LocalName
						// also drops a namespace prefix, so a prefixed element such as
						// p:ServerPath, with its prefix declared, reaches this label too.
						case "serverpath":
							// Every branch reads the attribute named exactly "Value"; unlike the
							// element name, the attribute name is case-sensitive. An element that
							// lacks it makes GetNamedItem return null, and reading .Value then
							// throws. That ends the whole load at that element, silently, and
							// leaves every later element unread.
							WSREC.ServerPath = item.Attributes.GetNamedItem("Value").Value;
							// C# does not let one non-empty case section run into the next, so
							// every branch needs its own break. Leaving one out is a compile
							// error, not a silent double assignment.
							break;
						case "userdir":
							// Directory settings such as this one are stored with no check that
							// the folder exists, and no trailing separator is added or removed.
							// Value="C:\Data" and Value="C:\Data\" therefore produce two different
							// strings.
							WSREC.UserDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "backupdir":
							WSREC.BackUpDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "dbdir":
							WSREC.DBDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "dbetc":
							WSREC.DBEtc = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup33":
							// In every branch here, a label of the form setupN writes the WSREC
							// field with the same number, so setup33 fills Setup33. The labels are
							// not in numeric order, so to find one, search for its exact
							// lower-case text rather than scanning by number.
							WSREC.Setup33 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "chartprt":
							WSREC.ChartPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "churbangprt":
							WSREC.ChurbangPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "photoyn":
							// Feature switches are true only when the text upper-cases to "TRUE",
							// so "true", "True" and "TRUE" all give true. Values such as "1", "Y",
							// "yes" or an empty string all give false, never an error.
							WSREC.PhotoYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "photodir":
							WSREC.PhotoDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup2":
							WSREC.Setup2 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jinchalimage":
							WSREC.JinChalImage = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "chartimgdir":
							WSREC.ChartImgDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "rollprtyn":
							// RollprtYn does not decide whether the two text settings that follow
							// are read. RollprtSet and RollPrt are taken from their own elements
							// whatever this flag holds, and the flag is read whether or not they
							// are present.
							WSREC.RollprtYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "rollprtset":
							WSREC.RollprtSet = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "rollprt":
							WSREC.RollPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jinys":
							// Jinys, Jinsk and Jinmc each come from their own element, so any
							// combination of the three may be true at once. Nothing in this method
							// makes them exclusive.
							WSREC.Jinys = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "jinsk":
							WSREC.Jinsk = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "jinmc":
							WSREC.Jinmc = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "captureyn":
							// CapComPort, CapDir and CapEtc are stored even when CaptureYn is
							// false, and CaptureYn is stored even when they are absent. This
							// method does not link them.
							WSREC.CaptureYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "setup89":
							WSREC.Setup89 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "capcomport":
							// The port is kept as plain text. Nothing here checks that it names an
							// existing port or has any particular form.
							WSREC.CapComPort = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "capdir":
							WSREC.CapDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "capetc":
							WSREC.CapEtc = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup56":
							WSREC.Setup56 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup25":
							WSREC.Setup25 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup145":
							WSREC.Setup145 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup148":
							WSREC.Setup148 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup157":
							WSREC.Setup157 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup169":
							WSREC.Setup169 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup170":
							WSREC.Setup170 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup88":
							WSREC.Setup88 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup165":
							WSREC.Setup165 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup109":
							WSREC.Setup109 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "yakukprt":
							WSREC.YakukPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jusasilprt":
							WSREC.JusasilPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "gumsasilprt":
							WSREC.GumsasilPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "ihakprt":
							WSREC.IhakPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "xrayprt":
							WSREC.XrayPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "pandokprt":
							WSREC.PandokPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup90":
							WSREC.Setup90 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup57":
							WSREC.Setup57 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup26":
							WSREC.Setup26 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup27":
							WSREC.Setup27 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "myungprt":
							WSREC.MyungPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "tonggyeprt":
							WSREC.TonggyePrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup73":
							WSREC.Setup73 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup180":
							WSREC.Setup180 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup181":
							WSREC.Setup181 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup182":
							WSREC.Setup182 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup178":
							WSREC.Setup178 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup44":
							WSREC.Setup44 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup45":
							WSREC.Setup45 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup46":
							WSREC.Setup46 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup47":
							WSREC.Setup47 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup48":
							WSREC.Setup48 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup49":
							WSREC.Setup49 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup61":
							WSREC.Setup61 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup70":
							WSREC.Setup70 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup78":
							WSREC.Setup78 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup82":
							WSREC.Setup82 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup99":
							WSREC.Setup99 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup114":
							WSREC.Setup114 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup118":
							WSREC.Setup118 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup149":
							WSREC.Setup149 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup151":
							WSREC.Setup151 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup184":
							WSREC.Setup184 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup225":
							WSREC.Setup225 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup135":
							{
								// The raw attribute text is stored first and tested second, so the
								// default can only replace a value that this same element
								// supplied. When the Value attribute is missing, the read throws
								// before either step, and Setup135 keeps the value it had before
								// the call.
								WSREC.Setup135 = item.Attributes.GetNamedItem("Value").Value;
								// A blank or whitespace-only value is replaced by "G", so Setup135
								// is never left empty when its element is present. For example,
								// Value="" and Value="  " both store "G", while Value=" X " is
								// stored unchanged with its spaces. If the element is missing,
								// this default is not applied and the previous value stays.
								if (Strings.Trim(WSREC.Setup135) == "")
								{
									// "G" is the only default this method applies to any text
									// setting. All other text fields are stored exactly as read,
									// including empty strings.
									WSREC.Setup135 = "G";
								}
								// The braces around this section only scope its statements. The
								// break still ends the switch, and the loop then goes on to the
								// next child element.
								break;
							}
						case "setup159":
							WSREC.Setup159 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup160":
							WSREC.Setup160 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup248":
							WSREC.Setup248 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup233":
							WSREC.Setup233 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup236":
							WSREC.Setup236 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "hosname":
							// HosName is copied with its spaces and letter case intact, so Value="
							// A " is stored as " A ".
							WSREC.HosName = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "local":
							WSREC.Local = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "cityyn":
							WSREC.CityYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "setup171":
							WSREC.Setup171 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "hanbangyn":
							{
								// The flag is cleared first and then set only on a match. The
								// outcome is the same as the single-expression form used for
								// PhotoYn: any value other than "TRUE", in any letter case, leaves
								// it false.
								WSREC.HanbangYn = false;
								// This form differs from the single-expression form in one case.
								// When the element has no Value attribute, HanbangYn has already
								// been set to false when the read in this condition throws.
								// PhotoYn, for instance, would keep its earlier value in that
								// case, because its throw comes before its assignment.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.HanbangYn = true;
								}
								break;
							}
						case "hanlocalyn":
							{
								WSREC.HanLocalYn = false;
								// HanLocalYn is read from its own element and does not depend on
								// HanbangYn. It follows the same clear-then-set steps, so a
								// missing Value attribute leaves it false and ends the load at
								// this element.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.HanLocalYn = true;
								}
								break;
							}
						case "nonyn":
							{
								WSREC.NonYn = false;
								// As with the other clear-then-set flags, an upper-cased value
								// equal to TRUE is the only way into the true branch. Value="yes"
								// and Value="1" both leave NonYn false.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.NonYn = true;
								}
								break;
							}
						case "setup94":
							WSREC.Setup94 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup153":
							WSREC.Setup153 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup204":
							WSREC.Setup204 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup240":
							WSREC.Setup240 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup136":
							WSREC.Setup136 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup218":
							WSREC.Setup218 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup246":
							WSREC.Setup246 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "passyn":
							{
								WSREC.PassYn = false;
								// PassYn and PassWord are read from separate elements, in whatever
								// order the file lists them. Each element writes only its own
								// field, so a file may set PassWord while PassYn is false, or the
								// reverse, and this method stores both as given.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.PassYn = true;
								}
								break;
							}
						case "password":
							// The text is copied into WSREC exactly as read, with no trimming or
							// conversion.
							WSREC.PassWord = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jdaegi":
							WSREC.JDaegi = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup168":
							WSREC.Setup168 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup210":
							WSREC.Setup210 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "ibwonyn":
							{
								WSREC.IbwonYn = false;
								// If an element named IbwonYn appears twice, each occurrence
								// clears the flag and then sets it again. Only the later element's
								// value remains.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.IbwonYn = true;
								}
								break;
							}
						case "setup129":
							WSREC.Setup129 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jaboper":
							// Values that look numeric are still kept as strings. Any parsing or
							// range check happens wherever WSREC is read, not here, so a
							// non-numeric value loads without error.
							WSREC.JaboPer = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "ilbanper":
							// IlbanPer is handled like JaboPer, so a value such as "10" or "10.5"
							// is kept as that exact text, with no conversion to a number.
							WSREC.IlbanPer = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kumakround":
							// KumakRound is also stored as text. An empty Value gives an empty
							// string, not zero and not an error.
							WSREC.KumakRound = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "yewe":
							WSREC.Yewe = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "pmagam":
							// PMagam and SMagam have separate labels and fields. Setting one in
							// the file leaves the other unchanged.
							WSREC.PMagam = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "smagam":
							WSREC.SMagam = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jaboyn":
							{
								WSREC.Jaboyn = false;
								// Jaboyn is read on its own, separately from the nearby JaboPer
								// text setting. Neither branch looks at the other's field.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.Jaboyn = true;
								}
								break;
							}
						case "setup19":
							WSREC.Setup19 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "infoyn":
							{
								WSREC.InfoYn = false;
								// InfoYn, and SnEntryYn and ttsYn below it, use the same
								// clear-then-set steps. Each one becomes false as soon as its
								// element is reached, before its value is tested.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.InfoYn = true;
								}
								break;
							}
						case "snentryyn":
							{
								WSREC.SnEntryYn = false;
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.SnEntryYn = true;
								}
								break;
							}
						case "ttsyn":
							{
								// The label is all lower case even though the field is named
								// ttsYn. The label must match the lower-cased element name, not
								// the field name.
								WSREC.ttsYn = false;
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.ttsYn = true;
								}
								break;
							}
						case "setup71":
							WSREC.Setup71 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup146":
							WSREC.Setup146 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup147":
							WSREC.Setup147 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup4":
							WSREC.Setup4 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "dddir":
							// DDDir is a text setting read independently of the DDDispYN flag
							// further down. Each needs its own element in the file.
							WSREC.DDDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichodir":
							WSREC.KichoDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup193":
							WSREC.Setup193 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "gdiskdir":
							WSREC.GdiskDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "diskdir":
							WSREC.DiskDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "misdir":
							WSREC.MisDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup156":
							WSREC.Setup156 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup38":
							WSREC.Setup38 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup39":
							WSREC.Setup39 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jinryodir":
							WSREC.JinryoDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "edidir":
							WSREC.EdiDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup77":
							WSREC.Setup77 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup127":
							WSREC.Setup127 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup113":
							WSREC.Setup113 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "edisenddir":
							WSREC.EdiSendDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "ediacceptdir":
							WSREC.EdiAcceptDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup50":
							WSREC.Setup50 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup42":
							WSREC.Setup42 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup176":
							WSREC.Setup176 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup250":
							WSREC.Setup250 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup41":
							WSREC.Setup41 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup40":
							WSREC.Setup40 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup35":
							WSREC.Setup35 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup34":
							WSREC.Setup34 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup43":
							WSREC.Setup43 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup244":
							WSREC.Setup244 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup243":
							WSREC.Setup243 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup241":
							WSREC.Setup241 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup1":
							WSREC.Setup1 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "churbangprtprog":
							// Labels match whole names only. ChurbangPrtProg reaches this branch
							// and never the shorter churbangprt label above, even though one name
							// begins with the other.
							WSREC.ChurbangPrtProg = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "gigan":
							WSREC.Gigan = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum0":
							// KichoGum0 through KichoGum9 are ten separate labels writing ten
							// separate fields, not an indexed list. An element named KichoGum10
							// matches none of them and is ignored, so supporting it needs a new
							// label and a new WSREC field.
							WSREC.KichoGum0 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum1":
							WSREC.KichoGum1 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum2":
							WSREC.KichoGum2 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum3":
							WSREC.KichoGum3 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum4":
							WSREC.KichoGum4 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum5":
							WSREC.KichoGum5 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum6":
							WSREC.KichoGum6 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum7":
							WSREC.KichoGum7 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum8":
							WSREC.KichoGum8 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "kichogum9":
							WSREC.KichoGum9 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup7":
							WSREC.Setup7 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup24":
							WSREC.Setup24 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup23":
							WSREC.Setup23 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup6":
							WSREC.Setup6 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "dddispyn":
							{
								WSREC.DDDispYN = false;
								// The field name ends in capital YN, but the label above is still
								// all lower case, because the switch compares against the
								// lower-cased element name.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.DDDispYN = true;
								}
								break;
							}
						case "setup85":
							WSREC.Setup85 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup166":
							WSREC.Setup166 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "weekchurbang":
							WSREC.WeekChurbang = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup103":
							WSREC.Setup103 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup5":
							WSREC.Setup5 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup8":
							WSREC.Setup8 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup161":
							WSREC.Setup161 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup9":
							WSREC.Setup9 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "yakukyn":
							// YakukYn, JusasilYn, GumsasilYn, IhakYn, XrayYn and PandokYn are
							// flags separate from the printer text settings YakukPrt, JusasilPrt,
							// GumsasilPrt, IhakPrt, XrayPrt and PandokPrt read earlier in the
							// switch. This method stores both kinds without relating them.
							WSREC.YakukYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "jusasilyn":
							WSREC.JusasilYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "gumsasilyn":
							WSREC.GumsasilYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "ihakyn":
							WSREC.IhakYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "xrayyn":
							{
								// One element sets two fields. XrayYn and SanjaeYn always end up
								// equal after this branch. There is no separate element that sets
								// SanjaeYn in this method.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.XrayYn = true;
								}
								else
								{
									WSREC.XrayYn = false;
								}
								// This is the same test as above, evaluated again on the same
								// attribute, so it cannot disagree with XrayYn.
								WSREC.SanjaeYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
								// A later element named XrayYn runs this branch again and
								// overwrites both fields together, so they stay equal whatever
								// order the file uses.
								break;
							}
						case "pandokyn":
							WSREC.PandokYn = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "setup21":
							WSREC.Setup21 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup22":
							WSREC.Setup22 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup20":
							WSREC.Setup20 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup29":
							WSREC.Setup29 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup51":
							WSREC.Setup51 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup228":
							WSREC.Setup228 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup52":
							WSREC.Setup52 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup53":
							WSREC.Setup53 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup54":
							WSREC.Setup54 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup55":
							WSREC.Setup55 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "jaegoyn":
							{
								WSREC.JaegoYn = false;
								// JaegoYn uses the clear-then-set steps, so when its element lacks
								// a Value attribute the flag is left false and the load stops at
								// this element.
								if (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE")
								{
									WSREC.JaegoYn = true;
								}
								break;
							}
						case "setup227":
							WSREC.Setup227 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup60":
							WSREC.Setup60 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup62":
							WSREC.Setup62 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup63":
							WSREC.Setup63 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup64":
							WSREC.Setup64 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup65":
							WSREC.Setup65 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup66":
							WSREC.Setup66 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup67":
							WSREC.Setup67 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup68":
							WSREC.Setup68 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup69":
							WSREC.Setup69 = item.Attributes.GetNamedItem("Value").Value;
							// Neighbouring numbers such as Setup68 and Setup69 are unrelated
							// branches. An absent element for one leaves the other's stored value
							// unchanged.
							break;
						case "setup72":
							WSREC.Setup72 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup75":
							WSREC.Setup75 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup102":
							WSREC.Setup102 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup175":
							WSREC.Setup175 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup79":
							WSREC.Setup79 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup205":
							WSREC.Setup205 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup83":
							WSREC.Setup83 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup84":
							WSREC.Setup84 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup86":
							WSREC.Setup86 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup91":
							WSREC.Setup91 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup93":
							WSREC.Setup93 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup100":
							WSREC.Setup100 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "chungdir":
							WSREC.ChungDir = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup59":
							WSREC.Setup59 = item.Attributes.GetNamedItem("Value").Value;
							break;
						// Date values are stored as raw text. No date format is checked here.
						case "installdate":
							// Value="" stores an empty string, and text in any layout is kept
							// exactly as given.
							WSREC.InstallDate = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "checkdate":
							// CheckDate is independent of InstallDate. Either can be present
							// without the other, and the one that is missing keeps its earlier
							// value.
							WSREC.CheckDate = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup95":
							WSREC.Setup95 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup3":
							WSREC.Setup3 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup230":
							WSREC.Setup230 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup112":
							WSREC.Setup112 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup96":
							WSREC.Setup96 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup97":
							WSREC.Setup97 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup98":
							WSREC.Setup98 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "tongjiprt":
							// TongjiPrt and the TonggyePrt setting handled earlier have different
							// labels and write different fields, so a file must use the exact name
							// of the field it means.
							WSREC.TongjiPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "vitalprt":
							WSREC.VitalPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "nurseprt":
							WSREC.NursePrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "toyakjusaprt":
							WSREC.ToyakjusaPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "tewonyoyakprt":
							WSREC.TewonYoyakPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup101":
							WSREC.Setup101 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup104":
							WSREC.Setup104 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup106":
							WSREC.Setup106 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup105":
							WSREC.Setup105 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup107":
							WSREC.Setup107 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup108":
							WSREC.Setup108 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup110":
							WSREC.Setup110 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup115":
							WSREC.Setup115 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup116":
							WSREC.Setup116 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup117":
							WSREC.Setup117 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup119":
							WSREC.Setup119 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup120":
							WSREC.Setup120 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup121":
							WSREC.Setup121 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup122":
							WSREC.Setup122 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup123":
							WSREC.Setup123 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup124":
							WSREC.Setup124 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup125":
							WSREC.Setup125 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup126":
							WSREC.Setup126 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup130":
							WSREC.Setup130 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup134":
							WSREC.Setup134 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup141":
							WSREC.Setup141 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup142":
							WSREC.Setup142 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup143":
							WSREC.Setup143 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup144":
							WSREC.Setup144 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup188":
							WSREC.Setup188 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup140":
							WSREC.Setup140 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup150":
							WSREC.Setup150 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup152":
							WSREC.Setup152 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup154":
							WSREC.Setup154 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup155":
							WSREC.Setup155 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup158":
							WSREC.Setup158 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup238":
							WSREC.Setup238 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup239":
							WSREC.Setup239 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup163":
							WSREC.Setup163 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup164":
							WSREC.Setup164 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup167":
							WSREC.Setup167 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup172":
							WSREC.Setup172 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup173":
							WSREC.Setup173 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup183":
							WSREC.Setup183 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup179":
							WSREC.Setup179 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup185":
							WSREC.Setup185 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup186":
							WSREC.Setup186 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup190":
							WSREC.Setup190 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup194":
							WSREC.Setup194 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup195":
							WSREC.Setup195 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup196":
							WSREC.Setup196 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup197":
							WSREC.Setup197 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup198":
							WSREC.Setup198 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup202":
							WSREC.Setup202 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup203":
							WSREC.Setup203 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup231":
							WSREC.Setup231 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup206":
							WSREC.Setup206 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup207":
							WSREC.Setup207 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup58":
							WSREC.Setup58 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup128":
							WSREC.Setup128 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup177":
							WSREC.Setup177 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup208":
							WSREC.Setup208 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup209":
							WSREC.Setup209 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup211":
							WSREC.Setup211 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup212":
							WSREC.Setup212 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup213":
							WSREC.Setup213 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup214":
							WSREC.Setup214 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup215":
							WSREC.Setup215 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup219":
							WSREC.Setup219 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup220":
							WSREC.Setup220 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup221":
							WSREC.Setup221 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup222":
							WSREC.Setup222 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup223":
							WSREC.Setup223 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup245":
							WSREC.Setup245 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup14":
							WSREC.Setup14 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup242":
							WSREC.Setup242 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup162":
							WSREC.Setup162 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup229":
							WSREC.Setup229 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup232":
							WSREC.Setup232 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup234":
							WSREC.Setup234 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup235":
							WSREC.Setup235 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup237":
							WSREC.Setup237 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup187":
							WSREC.Setup187 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup249":
							WSREC.Setup249 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup137":
							WSREC.Setup137 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup138":
							WSREC.Setup138 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup139":
							WSREC.Setup139 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup174":
							WSREC.Setup174 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "byungallprt":
							// ByungAllPrt is copied as read, like the other printer settings, with
							// no check on the name it holds.
							WSREC.ByungAllPrt = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup191":
							WSREC.Setup191 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup192":
							WSREC.Setup192 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup247":
							WSREC.Setup247 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup30":
							WSREC.Setup30 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup31":
							WSREC.Setup31 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup32":
							WSREC.Setup32 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup10":
							WSREC.Setup10 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup131":
							WSREC.Setup131 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup132":
							WSREC.Setup132 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup133":
							WSREC.Setup133 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup111":
							WSREC.Setup111 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "notdruginfo":
							// notDrugInfo uses the single-expression form, so a missing Value
							// attribute leaves its earlier value in place.
							WSREC.notDrugInfo = (Strings.UCase(item.Attributes.GetNamedItem("Value").Value) == "TRUE");
							break;
						case "setup87":
							WSREC.Setup87 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup92":
							WSREC.Setup92 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup199":
							WSREC.Setup199 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup11":
							WSREC.Setup11 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup12":
							WSREC.Setup12 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup13":
							WSREC.Setup13 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup15":
							WSREC.Setup15 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup16":
							WSREC.Setup16 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup17":
							WSREC.Setup17 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup74":
							WSREC.Setup74 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup76":
							WSREC.Setup76 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup80":
							WSREC.Setup80 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup200":
							WSREC.Setup200 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup201":
							WSREC.Setup201 = item.Attributes.GetNamedItem("Value").Value;
							break;
						case "setup224":
							// This is the last label, but elements that match no label are still
							// walked and ignored. The loop ends only when the children run out or
							// a branch throws.
							WSREC.Setup224 = item.Attributes.GetNamedItem("Value").Value;
							// When the loop finishes without an exception, the method returns with
							// no message and no return value. A caller sees the same outcome
							// whether the file set many fields or none.
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// This records the exception in the Visual Basic Err object for code that relies
				// on it, and ClearProjectError resets it below. The exception is never rethrown,
				// so the caller cannot tell that the load failed or stopped partway.
				ProjectData.SetProjectError(ex);
				// A null nodes means LoadXml threw, so none of the settings could be read.
				// Failures after that point, such as a missing Value attribute
				// or a missing Setup root, leave nodes non-null. Those failures are
				// swallowed with no message, and WSREC keeps whatever was assigned up to the
				// failing element.
				if (nodes == null)
				{
					// This is the only feedback given to the user. It reports that the setup
					// values are not set, and it appears only when the text could not be parsed at
					// all.
					Msg("환경설정변수가 설정 되지 않았습니다.", MessageBoxButtons.OK, 1, "");
				}
				// This must run on every path through the catch, so that the stored error does not
				// stay visible to later Err checks.
				ProjectData.ClearProjectError();
			}
		}
	}
}
