/*
 * Abstracts file access by URI: opening streams, reading size and modification time, and listing
 * files and subfolders, with start and stop hooks.
 */
using System;
using System.IO;

namespace DuplicateMusicFinder2.IOSys
{
    /// <summary>
    /// 存储提供者接口。
    /// </summary>
    public interface IStorageProvider
    {
        Stream Open(string uri);
        bool GetInfo(string uri, out long size, out DateTime lastModifyTime);
        string[] GetFiles(string uri);
        string[] GetDirectories(string uri);

        void Startup();
        void Shutdown();
    }
}
