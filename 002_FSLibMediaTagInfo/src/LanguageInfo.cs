/*
 * Pairs a language code with a display name. Comparison looks only at the name, so sorting these
 * orders them by name and ignores codes.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class LanguageInfo : IComparable
	{
		#region Constructors and Destructors

		internal LanguageInfo(
			string code, string name)
		{
			_code = code;
			_name = name;
		}

		#endregion Constructors and Destructors

		#region Public Stuff ///////////////////////////////////////

		#region Public Properties ///////////////////////////////////////

		public string Code
		{
			get { return _code; }
			set
			{
				_code = value;
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
			}
		}

		#endregion Public Properties ///////////////////////////////////////

		#region IComparable Members

		public int CompareTo(object obj)
		{
			// Passing any other type makes the cast throw InvalidCastException. String.Compare is
			// culture-sensitive and places a null name before any other.
			LanguageInfo li = (LanguageInfo)obj;
			return String.Compare(_name, li.Name);
		}

		#endregion

		#endregion Public Stuff ///////////////////////////////////////

		#region Private Members ///////////////////////////////////////

		private string _code;
		private string _name;

		#endregion Private Members ///////////////////////////////////////
	}
}
