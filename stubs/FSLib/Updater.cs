// Stand-in for the maker's general library (FSLib.App.SimpleUpdater), which can't be had here: a
// plain client for the update server. The document at UpdateUrl is this stand-in's own format:
// <update version="2.1.0" />, naming the newest version.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;

namespace FSLib.App.SimpleUpdater
{
    public class UpdateInfo
    {
        public string AppVersion { get; set; }
    }

    /// <summary>
    /// 检查更新；事件在调用者的线程中引发
    /// </summary>
    public class Updater
    {
        static readonly Updater _instance = new Updater();

        public static Updater Instance
        {
            get { return _instance; }
        }

        public string UpdateUrl { get; set; }
        public UpdateInfo UpdateInfo { get; private set; }
        public Exception Exception { get; private set; }

        public event EventHandler DownloadUpdateInfo;
        public event EventHandler NoUpdatesFound;
        public event EventHandler UpdatesFound;
        public event EventHandler Error;

        public static void CheckUpdateSimple()
        {
            CheckUpdateSimple(Instance.UpdateUrl);
        }

        public static void CheckUpdateSimple(string url)
        {
            Instance.Check(url);
        }

        void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        void Check(string url)
        {
            Raise(DownloadUpdateInfo);
            EventHandler result;
            try
            {
                if (string.IsNullOrEmpty(url))
                    throw new InvalidOperationException("没有设置更新地址");
                var request = WebRequest.Create(url);
                request.Timeout = 10000;
                var doc = new XmlDocument();
                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                {
                    doc.Load(stream);
                }
                UpdateInfo = new UpdateInfo { AppVersion = doc.DocumentElement.GetAttribute("version") };
                var newest = new Version(UpdateInfo.AppVersion);
                var current = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                Exception = null;
                result = newest > current ? UpdatesFound : NoUpdatesFound;
            }
            catch (Exception ex)
            {
                Exception = ex;
                result = Error;
            }
            Raise(result);
        }
    }
}
