using System.Collections;


namespace FSLib.Media.TagInfo
{

	/// <summary>A collection of ID3 metadata exceptions.</summary>
	public class ID3MetaDataExceptionCollection : CollectionBase
	{
	
		/// <summary>Adds an ID3v2MetadataExceptionB to the end of the collection.</summary>
		/// <param name="exception">The ID3v2MetadataExceptionB to be added to the end of the collection.</param>
		public void Add(ID3MetaDataException exception)
		{
			// Null is dropped silently, so Count only goes up for real exceptions.
			if (exception != null)
			{
				this.List.Add(exception);
			}
		}


		/// <summary>Adds the elements of another ID3MetaDataExceptionCollection to the end of the collection.</summary>
		/// <param name="exceptions">An ID3MetaDataExceptionCollection containing the ID3v2MetadataExceptionB objects to be added to the end of the collection.</param>
		public void AddRange(ID3MetaDataExceptionCollection exceptions)
		{
			// Null items from the other collection are added here without the null check that Add
			// applies; a null argument throws when the loop starts.
			foreach (ID3MetaDataException item in exceptions)
			{
				this.List.Add(item);
			}
		}


		/// <summary>Adds the elements of another ID3TagExceptionCollection to the end of the collection.</summary>
		/// <param name="items">An ID3TagExceptionCollection containing the ID3v2MetadataExceptionB objects to be added to the end of the collection.</param>
		public void AddRange(ID3TagExceptionCollection items)
		{
			// These items go into the same list. ToArray then casts every element to
			// ID3MetaDataException, so each item must be of that type or derived from it.
			foreach (ID3TagException item in items)
			{
				this.List.Add(item);
			}
		}



		/// <summary>Copies the elements of the collection to a new array.</summary>
		/// <returns>A new array containing elements copied from the collection.</returns>
		public ID3MetaDataException[] ToArray()
		{
			// If the list holds an element that is not an ID3MetaDataException, this cast throws.
			return (ID3MetaDataException[])this.InnerList.ToArray(typeof(ID3MetaDataException));
		}


		///<summary>Constructs a new ID3MetaDataExceptionCollection.</summary>
		public ID3MetaDataExceptionCollection()
		{
		}


		///<summary>Gets the item at the specified index.</summary>
		public ID3MetaDataException this[int index]
		{
			get { return (ID3MetaDataException)(this.List[index]); }
		}
	}
}
