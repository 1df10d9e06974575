/*
 * Reads and writes an "IPLS" frame body: one encoding byte, followed by terminated strings that
 * alternate between involvement type and person name, one pair per participant. The byte
 * constructor loops over these pairs into an InvolvedPersonCollection and records problems in
 * Exceptions rather than throwing. GetFrameBytes writes the same layout back, skipping entries
 * whose IsSet is false.
 */
using System;
using System.IO;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// This class allow you to determine specific roles of people involved in the creation of the
    /// recording, i.e. recording engineer, or producer. Each entry is a pair of 1) The role 
    /// performed and 2) The name of the person performing the role. These pairs are repeated 
    /// to cover all participants.
    /// </summary>
    public class ID3InvolvedPeopleListFrame : ID3Frame
	{
		#region Constructors and Destructors

		#region Public Stuff ///////////////////////////////////////

		#region Constructors and Destructors ///////////////////////////////////////

		public ID3InvolvedPeopleListFrame()
		{
			_InvolvedPersonList = new InvolvedPersonCollection(this);
		}

		#endregion Constructors and Destructors ///////////////////////////////////////

		public ID3InvolvedPeopleListFrame(
			string personName,
			string involvementType)
		{
			_InvolvedPersonList = new InvolvedPersonCollection(this);

			// Add takes the name first and the involvement type second, which is the reverse of
			// their order in the frame body.
			_InvolvedPersonList.Add(personName, involvementType);
		}

		#endregion Public Stuff ///////////////////////////////////////

		internal ID3InvolvedPeopleListFrame(
            byte[] oFrameBytes)
        {
			_InvolvedPersonList = new InvolvedPersonCollection(this);

			// The first byte names the encoding used for every string in the frame, and the
			// strings start at index 1.
			this._TextEncodingType = (TextEncodingTypes)oFrameBytes[0];
			try
			{
				int textEndIndex;
				int index = 1;
				// Length of the terminator for this encoding, used to step past the end marker of
				// each string.
				int spliterLength = ID3Helper.GetEncodingSpliterLength(_TextEncodingType);

				do
				{
					textEndIndex = ID3Helper.FindTextEndIndex(oFrameBytes, index, this._TextEncodingType);

					if (textEndIndex > -1)
					{
						string involvementType = ID3Helper.GetID3FrameString(this,
							oFrameBytes, index, textEndIndex - index, this._TextEncodingType);

						index = textEndIndex + spliterLength;

						// Because textEndIndex is last set by this lookup, the loop runs again
						// only while the person name also ended in a terminator.
						textEndIndex = ID3Helper.FindTextEndIndex(oFrameBytes, index, this._TextEncodingType);

						string personName = ID3Helper.GetID3FrameString(this,
							oFrameBytes, index, textEndIndex - index, this._TextEncodingType);

						index = textEndIndex + spliterLength;

						// A blank name or type only adds a warning; the pair is still added to the
						// list.
						if (personName == string.Empty)
						{
							Exceptions.Add(new ID3v2InvolvedPersonNameMissingException(this));
						}

						if (involvementType == string.Empty)
						{
							Exceptions.Add(new ID3v2InvolvedPersonInvolvementTypeMissingException(this));
						}
						_InvolvedPersonList.Add(personName, involvementType);
					}
				}
				while (textEndIndex > -1);
			}
			catch (IndexOutOfRangeException)
			{
				// Pairs read before the failure stay in the list, and the bad data is reported as
				// an invalid-frame exception.
				Exceptions.Add(new ID3v2InvalidFrameDataException(this));
			}
			catch (ID3TagException ex)
			{
				// Helper exceptions are stored unchanged in Exceptions instead of leaving the
				// constructor.
				Exceptions.Add(ex);
			}
		}

		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

		public InvolvedPersonCollection InvolvedPersonList
		{
			get { return _InvolvedPersonList; }
			set { _InvolvedPersonList = value; }
		}

		public TextEncodingTypes TextEncodingType
		{
			get { return _TextEncodingType; }
			set { _TextEncodingType = value; }
		}

		public override string FrameDescription
		{
			get { return "Involved people list"; }
		}
		
		public override string FrameID
		{
			get { return FRAME_ID; }
		}

		public override string FrameName
		{
			get { return "Involved People"; }
		}

		public override FrameTypes FrameType
		{
			get { return FrameTypes.InvolvedPeopleList; }
		}

        public override Boolean IsSet
		{
			get 
			{
				// True once any entry reports IsSet; an empty list gives false.
				int count = 0;

				foreach (InvolvedPerson ip in InvolvedPersonList)
				{
					if (ip.IsSet)
					{
						count += 1;
					}
				}

				return count > 0;
			}
		}

		#endregion Public Properties ///////////////////////////////////////

		#region Private Members ///////////////////////////////////////

		private const String FRAME_ID = "IPLS";

		private TextEncodingTypes _TextEncodingType;

		private InvolvedPersonCollection _InvolvedPersonList;

		#endregion Private Members ///////////////////////////////////////

		internal override byte[] GetFrameBytes()
		{
			MemoryStream memStream = new MemoryStream();
			BinaryWriter strmWriter = new BinaryWriter(memStream);

			strmWriter.Write((byte)_TextEncodingType);

			byte[] invTypeBytes;
			byte[] personTypeBytes;

			// Entries that are not set are left out, so an unset person never produces an empty
			// pair in the output.
			foreach (InvolvedPerson ip in _InvolvedPersonList)
			{
				if (ip.IsSet)
				{
					invTypeBytes = ID3Helper.GetID3FrameStringBytes(this,
						ip.InvolvementType, _TextEncodingType);

					personTypeBytes = ID3Helper.GetID3FrameStringBytes(this,
						ip.PersonName, _TextEncodingType);

					strmWriter.Write(invTypeBytes);
					strmWriter.Write(personTypeBytes);
				}
			}

			return memStream.ToArray();
		}

        /// <summary>
        /// Joins entries with "; ", including those that are not set, so the result can list people
        /// that GetFrameBytes would skip.
        /// </summary>
        public override string ToString()
        {
            string text = string.Empty;

			foreach (InvolvedPerson ip in _InvolvedPersonList)
			{
				if (text != string.Empty)
				{
					text += "; ";
				}

				text += ip.ToString();
			}

			return text;
        }
	}
}
