// Stand-in for the UnityScript runtime helpers (UnityScript.Lang) that the compiled game calls.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string s)
		{
			s = (s ?? "").Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
			while (end < s.Length && char.IsDigit(s[end])) end++;
			return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
		}
		public static int parseInt(float f) => (int)f;
		public static int parseInt(double f) => (int)f;
		public static int parseInt(int i) => i;
		public static float parseFloat(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
	}

	public static class Extensions
	{
		public static int get_length(Array a) => a.Length;
		public static int get_length(string s) => s.Length;
	}

	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();
	}
}
