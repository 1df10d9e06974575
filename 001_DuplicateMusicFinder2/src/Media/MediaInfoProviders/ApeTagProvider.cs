/*
 * Reads APEv2 tags from ape, tak and tta files into a MediaInfo, returning null when the file has
 * no valid tag.
 */
using FSLib.Media.TagInfo.APEV2;
namespace DuplicateMusicFinder2.Media.MediaInfoProviders
{
	class ApeTagProvider : MediaBase, IMediaInfoProvider
	{
		public MediaInfo GetInfo(string fullPath)
		{
			APEV2Tag ape = new APEV2Tag(fullPath);
			if (!ape.HasValidAPEV2Tag)
			{
				// Returning null lets MediaInfoManager try the next provider for this file.
				return null;
			}
			MediaInfo info = new MediaInfo()
			{
				Album = ape.Album,
				OrginalTitle = ape.Title,
				OrginalArtist = ape.Artist,
				FilePath = fullPath,
				FileSize = ape.FileLength,
				IsLoseless = true,
			};
			// One-element copies give plugins arrays to edit while the Orginal fields keep the raw
			// tag text.
			info.Title = new string[] { info.OrginalTitle };
			info.Artist = new string[] { info.OrginalArtist };
			return info;
		}
		public override string[] SupportedExtensions
		{
			get
			{
				return new[] { "ape", "tak", "tta" };
			}
		}
	}
}
