/*
 * Drives the four project wizard steps without a form and checks the ScanProject they produce.
 * RunWizard passes each step's GoNext result into the next step's ShowFromPrev, then calls Finish
 * on every step. The test runs the wizard on a new project, saves it as XML, opens it again, and
 * runs the wizard over the opened project to check that the edited choices survive.
 */
using System;
using System.IO;
using System.Linq;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.Task;
using DuplicateMusicFinder2.UI.Wizards.CreateProject;
using FSLib.IO.SerializeHelper;
using FSLib.Windows.Dialogs;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Walks the wizard's steps forward as the wizard does, then finishes every step.
        /// </summary>
        static object RunWizard(ScanProject project)
        {
            // The order matters: each step receives what the previous step returned.
            IWizard[] steps = { new SetupTaskWelcome(), new DirectoryConfig(), new FileTypeConfig(), new SetupScanOptions() };
            object data = project;
            foreach (var step in steps)
            {
                step.ShowFromPrev(data);
                data = step.GoNext();
            }
            foreach (var step in steps)
                step.Finish();
            return data;
        }

        [Fact]
        public void WizardFillsAProjectThatSavesOpensAndEditsWithItsChoices()
        {
            ProgramEnvironment.EnsureStarted();
            var project = new ScanProject { SourceFolders = new[] { "/music/a", "/music/b" } };
            // Every step hands on the same object it was shown, rather than a copy.
            Assert.Same(project, RunWizard(project));
            Assert.Equal(new[] { "/music/a", "/music/b" }, project.SourceFolders);
            Assert.Equal(MediaInfoManager.Instance.Providers.Select(s => s.GetType().FullName).OrderBy(s => s), project.FileExtensions.OrderBy(s => s));
            // A new project gets all eight plug-ins enabled.
            Assert.Equal(8, project.EnabledMediaInfoProcessor.Length);
            Assert.True(project.EnableCache);

            project.FileExtensions = project.FileExtensions.Take(2).ToArray();
            project.EnabledMediaInfoProcessor = project.EnabledMediaInfoProcessor.Skip(5).ToArray();
            project.EnableCache = false;
            project.IgnoreGlobalWhiteList = true;
            project.ProcessorConfiguration = new SerializableDictionary<string, string> { { "mode", "fast" } };
            using (var dir = new TempDir())
            {
                var path = Path.Combine(dir.Path, "Scan.dsproj");
                // XmlSerilizeToFile is spelled as the library declares it. The round trip also
                // covers the SerializableDictionary inside the project.
                project.XmlSerilizeToFile(path);
                var opened = path.XmlDeserializeFromFile<ScanProject>();
                Assert.Equal(project.SourceFolders, opened.SourceFolders);
                Assert.Equal("fast", opened.ProcessorConfiguration["mode"]);

                // Editing shows the saved choices, so finishing keeps them.
                RunWizard(opened);
                Assert.Equal(project.SourceFolders, opened.SourceFolders);
                Assert.Equal(project.FileExtensions, opened.FileExtensions);
                Assert.Equal(project.EnabledMediaInfoProcessor, opened.EnabledMediaInfoProcessor);
                Assert.False(opened.EnableCache);
                Assert.True(opened.IgnoreGlobalWhiteList);
            }
        }
    }
}
