/*
 * Works against the data folder in three ways. SettingManager changes are announced and persisted.
 * EventsManager keeps events across new manager instances through events.db. LogsManager entries
 * can be found by day and show up in FormLogs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelvoNix;
using MelvoNix.Settings;
using Xunit;

namespace MelvoNix.Tests
{
    /// <summary>
    /// What the program keeps in its data folder: settings, the event list and the log.
    /// </summary>
    public class StoreTests
    {
        [Fact]
        public void SettingIsSavedAnnouncedAndReadBackAndAutoloadGoesThroughTheRegistry()
        {
            var settings = new SettingManager();
            // Counts ChangeSetting raises, so the test can show that one assignment raises it
            // exactly once.
            var changed = 0;
            settings.ChangeSetting += (s, e) => changed++;

            settings.SurgardMainPort = 1234;
            Assert.Equal(1, changed);
            // A new SettingManager reads the value back from storage, not from the first instance.
            Assert.Equal(1234, new SettingManager().SurgardMainPort);

            settings.AutoloadSet(true);
            // Autoload is read back through a new instance, so the value had to be written out,
            // not only held in memory.
            Assert.True(new SettingManager().AutoloadCheck());
            settings.AutoloadSet(false);
            Assert.False(settings.AutoloadCheck());
        }

        [Fact]
        public void EventsAreStoredListedDeletedAndLoadedAgain()
        {
            // Deleting events.db makes the four added events the only stored ones.
            File.Delete(Path.Combine(PathCheck.PathData, "events.db"));
            var events = new EventsManager();
            var first = events.Add(new ItemEvent("0001", "E130", "01", "001") { ThreadIndex = 1 });
            var second = events.Add(new ItemEvent("0001", "E131", "01", "002") { ThreadIndex = 1 });
            var other = events.Add(new ItemEvent("0002", "E130", "01", "001") { ThreadIndex = 1 });
            var last = events.Add(new ItemEvent("0003", "E602", "00", "000") { ThreadIndex = 2 });
            Assert.Equal(("0001", "E130", "01", "001", 1), (first.Number, first.Code, first.Section, first.Zone, first.ThreadIndex));
            // GetEvent returns the same instance that Add gave back.
            Assert.Same(first, events.GetEvent(first.Index));

            Assert.True(events.Delete(other.Index));
            // A new EventsManager reloads from disk in the order the events were added, leaving
            // out the deleted one.
            Assert.Equal(new[] { first.Index, second.Index, last.Index }, new EventsManager().ListEvents.Select(e => e.Index));

            // Removes the events whose thread index is 1 and number is "0001". The event on thread
            // 2 is kept.
            events.DeleteFromObject(1, "0001");
            Assert.Equal(new[] { last.Index }, new EventsManager().ListEvents.Select(e => e.Index));

            events.DeleteAll();
            Assert.Empty(events.ListEvents);
            Assert.Empty(new EventsManager().ListEvents);
        }

        [Fact]
        public void LogIsListedForItsDayAndShownInTheLogWindow()
        {
            // The Guid makes the message unique, so earlier runs' entries cannot satisfy the
            // checks.
            var message = "test log " + Guid.NewGuid();
            LogsManager.Instance.WriteLog(message);

            // Days are selected with dd.MM.yyyy strings; the entry is listed under today and not
            // under yesterday.
            Assert.Contains(LogsManager.Instance.GetLogs(DateTime.Now.ToString("dd.MM.yyyy")), l => l.Message == message);
            Assert.DoesNotContain(LogsManager.Instance.GetLogs(DateTime.Now.AddDays(-1).ToString("dd.MM.yyyy")), l => l.Message == message);

            using (var form = new FormLogs())
            {
                form.Show();
                // DoEvents lets the shown form process its pending messages before its ListView is
                // read.
                Application.DoEvents();
                var list = form.Controls.OfType<ListView>().Single();
                // The second column of each row holds the log message.
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == message);
            }
        }
    }
}
