// Replacement for the Arabic shaping plug-in the game uses (ArabicSupport.ArabicFixer).
// It shapes for real: every Arabic letter becomes its isolated, initial, medial or final
// presentation form (Arabic Presentation Forms-B, U+FE70..U+FEFF) chosen from its neighbours,
// lam followed by an alef becomes the lam-alef ligature, and each line is then reversed so that
// a left-to-right text renderer shows it right to left. Text without Arabic letters is unchanged.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public class ArabicFixer
	{
		const char First = '\u0621', Lam = '\u0644', Tatweel = '\u0640';

		// Isolated form of each letter U+0621..U+064A, 0 where Forms-B has none. The other forms
		// follow it: +1 final, +2 initial, +3 medial (initial and medial only for dual-joining letters).
		static readonly ushort[] Isolated = {
			0xFE80, 0xFE81, 0xFE83, 0xFE85, 0xFE87, 0xFE89, 0xFE8D, 0xFE8F, 0xFE93, 0xFE95, // 0621..062A
			0xFE99, 0xFE9D, 0xFEA1, 0xFEA5, 0xFEA9, 0xFEAB, 0xFEAD, 0xFEAF, 0xFEB1, 0xFEB5, // 062B..0634
			0xFEB9, 0xFEBD, 0xFEC1, 0xFEC5, 0xFEC9, 0xFECD, 0, 0, 0, 0, 0,                  // 0635..063F
			0, 0xFED1, 0xFED5, 0xFED9, 0xFEDD, 0xFEE1, 0xFEE5, 0xFEE9, 0xFEED, 0xFEEF, 0xFEF1 // 0640..064A
		};
		// Joining type of the same letters: N none (hamza), R right-joining only, D dual-joining,
		// C join-causing (tatweel, kept as it is), '-' not shaped.
		const string Joining = "NRRRRDRDRDDDDDRRRRDDDDDDDD-----CDDDDDDDRRD";

		static char Type(char c)
		{
			if (c < First || c > '\u064A') return '-';
			return Joining[c - First];
		}

		static bool Transparent(char c)
		{
			return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
		}

		// Lam-alef ligature (isolated form; +1 is final) for an alef variant, 0 for other letters.
		static int LamAlef(char c)
		{
			switch (c)
			{
				case '\u0622': return 0xFEF5;
				case '\u0623': return 0xFEF7;
				case '\u0625': return 0xFEF9;
				case '\u0627': return 0xFEFB;
			}
			return 0;
		}

		public static string Fix(string str)
		{
			if (string.IsNullOrEmpty(str)) return str;
			bool arabic = false;
			foreach (char c in str)
			{
				char t = Type(c);
				if (t == 'N' || t == 'R' || t == 'D') { arabic = true; break; }
			}
			if (!arabic) return str;

			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++) lines[i] = FixLine(lines[i]);
			return string.Join("\n", lines);
		}

		// One cluster: a base character (two for a surrogate pair) and the marks that follow it.
		class Cluster
		{
			public string Base;
			public char Letter;   // the Arabic letter being shaped, '\0' for anything else
			public string Marks = "";
		}

		static string FixLine(string line)
		{
			var clusters = new List<Cluster>();
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (Transparent(c) && clusters.Count > 0) { clusters[clusters.Count - 1].Marks += c; continue; }
				var cl = new Cluster { Base = c.ToString() };
				if (char.IsHighSurrogate(c) && i + 1 < line.Length && char.IsLowSurrogate(line[i + 1]))
					cl.Base += line[++i];
				else if (Type(c) != '-') cl.Letter = c;
				clusters.Add(cl);
			}

			var shaped = new List<Cluster>();
			for (int i = 0; i < clusters.Count; i++)
			{
				Cluster cl = clusters[i];
				char t = cl.Letter == '\0' ? '-' : Type(cl.Letter);
				if (t == '-' || t == 'C') { shaped.Add(cl); continue; }

				// The previous letter joins this one if it can join on its left side.
				char prev = i > 0 && clusters[i - 1].Letter != '\0' ? Type(clusters[i - 1].Letter) : '-';
				bool joinsPrev = t != 'N' && (prev == 'D' || prev == 'C');

				char nextLetter = i + 1 < clusters.Count ? clusters[i + 1].Letter : '\0';
				if (cl.Letter == Lam && LamAlef(nextLetter) != 0)
				{
					int lig = LamAlef(nextLetter) + (joinsPrev ? 1 : 0);
					shaped.Add(new Cluster { Base = ((char)lig).ToString(), Marks = cl.Marks + clusters[i + 1].Marks });
					i++;
					continue;
				}
				char next = nextLetter != '\0' ? Type(nextLetter) : '-';
				bool joinsNext = t == 'D' && next != '-' && next != 'N';

				int form = Isolated[cl.Letter - First];
				if (joinsPrev && joinsNext) form += 3;
				else if (joinsNext) form += 2;
				else if (joinsPrev) form += 1;
				shaped.Add(new Cluster { Base = ((char)form).ToString(), Marks = cl.Marks });
			}

			// Reverse the clusters; each keeps its marks after it, as a left-to-right renderer wants.
			var sb = new StringBuilder(line.Length);
			for (int i = shaped.Count - 1; i >= 0; i--) sb.Append(shaped[i].Base).Append(shaped[i].Marks);
			return sb.ToString();
		}
	}
}
