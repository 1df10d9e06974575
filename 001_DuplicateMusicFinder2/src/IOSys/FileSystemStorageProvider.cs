/*
 * Reads media files and lists folders directly from the local disk behind the storage provider
 * interface. Failures are logged and turned into a null stream or empty arrays rather than thrown,
 * so callers must check for those results instead of catching exceptions. Startup and Shutdown are
 * empty because plain file access needs no session.
 */
using System;
using System.IO;
using log4net;
using FSLib.Extension;

namespace DuplicateMusicFinder2.IOSys {
	/// <summary>
	/// 文件系统的访问
	/// </summary>
	public class FileSystemStorageProvider : IStorageProvider {

		private ILog log = LogManager.GetLogger( typeof( FileSystemStorageProvider ) );

		#region IStorageProvider 成员

		/// <summary>
		/// 打开一个媒体文件
		/// </summary>
		public Stream Open( string uri ) {
			try {
				// Opens the file read-only but still lets other processes read it. The caller owns
				// the returned stream and must dispose it.
				return new FileStream( uri, FileMode.Open, FileAccess.Read, FileShare.Read );
			} catch ( Exception ex ) {
				log.Error( "访问文件 {0} 失败：{1}".FormatWith( uri, ex.Message ) );
				// Null tells the caller the file could not be opened; the reason is recorded only
				// in the log.
				return null;
			}
		}

		/// <summary>
		/// 取得文件信息
		/// </summary>
		public bool GetInfo( string uri, out long size, out DateTime lastModifyTime ) {
			var fi = new FileInfo( uri );
			// Out parameters must be assigned even when the file is missing, so they get
			// placeholders first. On a false return, size is 0 and the time is simply the current
			// time.
			size = 0;
			lastModifyTime = DateTime.Now;
			if ( !fi.Exists )
				return false;
			size = fi.Length;
			// FileInfo.LastWriteTime is expressed in local time.
			lastModifyTime = fi.LastWriteTime;
			return true;
		}

		/// <summary>
		/// 取得文件列表
		/// </summary>
		public string[] GetFiles( string uri ) {

			try {
				// Returns top-level files only; subfolders come separately from GetDirectories.
				return Directory.GetFiles( uri );
			} catch ( Exception ex ) {
				log.Error( "访问文件夹 {0} 失败：{1}".FormatWith( uri, ex.Message ) );
				// An empty array on failure lets callers iterate the result without a null check.
				return new string[ 0 ];
			}
		}

		/// <summary>
		/// 取得文件夹列表
		/// </summary>
		public string[] GetDirectories( string uri ) {
			try {
				return Directory.GetDirectories( uri );
			} catch ( Exception ex ) {
				log.Error( "访问文件夹 {0} 失败：{1}".FormatWith( uri, ex.Message ) );
				return new string[ 0 ];
			}
		}

		/// <summary>
		/// 启动访问
		/// </summary>
		public void Startup() {

		}

		/// <summary>
		/// 关闭访问
		/// </summary>
		public void Shutdown() {

		}

		#endregion
	}
}
