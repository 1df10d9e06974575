namespace FSLib.Media.TagInfo
{
	/// <summary>Thrown when an invalid value is specified for an ID3 metadata field.</summary>
	public class ID3v2TrackCountFormatException : ID3FieldValueFormatException
	{

		/// <summary>
		/// This text describes the accepted range and is shown together with the rejected value.
		/// </summary>
		private const string standardValue = "A whole number between 1 and 32,767.";


		/// <summary>Creates a new instance of the ID3v2TrackCountFormatException class.</summary>
		/// <param name="parent">The ID3 frame that contains the the invalid value.</param>
		/// <param name="trackNumText">The text representing the track number.</param>
		protected internal ID3v2TrackCountFormatException(ID3TrackNumFrame parent, string trackNumText) : base(parent, "Track Count", trackNumText, standardValue)
		{
		}
	}


	/// <summary>Thrown when a count field in an ID3v22 or ID3v23 metadata PCNT or POPM frame contains data of an invalid length.</summary>
	public class ID3v2InvalidFieldDataLengthException : ID3FieldException
	{
		
		/// <summary>Creates a new instance of the ID3v2InvalidFieldDataLengthException class.</summary>
		/// <param name="parent">The ID3 frame that contains the the invalid value.</param>
		/// <param name="fieldName">The name of the field that was improperly formed.</param>
		/// <param name="actualFieldLength">The actual length of the field.</param>
		/// <param name="standardFieldLength">The standard length of the field.</param>
		public ID3v2InvalidFieldDataLengthException(ID3PlayCounterFrame parent, string fieldName, int actualFieldLength, int standardFieldLength) : base(parent, string.Format("The data for the {0} field is {1} bytes long, but it should be {2} bytes.  The field value cannot be determined.", fieldName, actualFieldLength, standardFieldLength), ID3ExceptionLevels.Error)
		{
		}
	}
}
