namespace FSLib.Localize.Chinese
{
    /// <summary>
    /// 转换方向
    /// </summary>
    public enum ChineseConversionDirection
    {
        /// <summary>
        /// 简体转化为繁体
        /// </summary>
        SimplifiedToTraditional = 0,
        /// <summary>
        /// 繁体转化为简体
        /// </summary>
        TraditionalToSimplified = 1,
    }
}
