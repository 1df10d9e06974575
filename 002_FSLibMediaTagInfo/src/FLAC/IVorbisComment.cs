namespace FSLib.Media.TagInfo.FLAC
{
    /// <summary>
    /// 以 Vorbis 注释保存标签的文件（FLAC、Ogg Vorbis）
    /// </summary>
    public interface IVorbisComment
    {
        string Title { get; }
        string Artist { get; }
        string Album { get; }
        long Length { get; }
    }
}
