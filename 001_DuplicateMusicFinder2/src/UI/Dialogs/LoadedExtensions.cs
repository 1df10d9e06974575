/*
 * Dialog that, when it loads, lists the loaded media-info providers and processing plugins, one
 * row per instance with name, author, assembly file name and full type name, plus a description
 * and icon for providers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using DuplicateMusicFinder2.Media;
namespace DuplicateMusicFinder2.UI.Dialogs
{
    public partial class LoadedExtensions : Form
    {

        public LoadedExtensions()
        {
            InitializeComponent();
        }

        private void LoadedExtensions_Load(object sender, EventArgs e)
        {
            this.LoadMediaInfoProvider();
            this.LoadMediaInfoProcessPlugin();

        }

        void LoadMediaInfoProvider()
        {
            IMediaInfoProvider[] providers = MediaInfoManager.Instance.Providers;
            Type ty;
            string fileName;
            ListViewItem item;

            foreach (var s in providers)
            {
                ty = s.GetType();
                fileName = ty.Name;
                // Icons are keyed by the short type name so the item below finds its icon through
                // ImageKey; two providers with the same short name would share one key.
                this.imgListMediaProvider.Images.Add(fileName, s.Image);
                item = new ListViewItem(s.Name) { ImageKey = fileName };
                item.SubItems.AddRange(new string[] { s.Author, s.Desc, ty.Assembly.Location.AsPathInfo().FileName, ty.FullName });
                lvMediaReader.Items.Add(item);
            }
        }

        void LoadMediaInfoProcessPlugin()
        {
            IPlugin[] plugins = PluginManager.Instance.AllPlugins;
            Type ty;
            ListViewItem item;
            foreach (var s in plugins)
            {
                ty = s.GetType();
                item = new ListViewItem(s.Name);
                // Sub-item order must match the four column headers; plugins get no icon.
                item.SubItems.AddRange(new[] { s.Author, ty.Assembly.Location.AsPathInfo().FileName, ty.FullName });
                lvPlugins.Items.Add(item);
            }
        }


    }
}
