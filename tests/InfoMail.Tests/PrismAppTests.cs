/*
 * Tests two parts of the PrismApp library. The event aggregator hands out one shared
 * StatusItemEvent that passes a published item to a subscriber. BindableOption fills a missing
 * options file with defaults, tracks changes made through property setters, and round-trips
 * through save and reload with the modified flag cleared.
 */
using System;
using System.IO;
using PrismApp.Events;
using Xunit;

namespace InfoMail.Tests
{
    public class PrismAppTests
    {
        [Fact]
        public void StatusItemEvent_DeliversPublishedItemToSubscriber()
        {
            StatusItemEvent evt = ApplEvent.EventInstance.EventAggregator.GetEvent<StatusItemEvent>();
            // Repeated GetEvent calls return the same instance, so publisher and subscriber meet
            // on one event.
            Assert.Same(evt, ApplEvent.EventInstance.EventAggregator.GetEvent<StatusItemEvent>());

            StatusItem received = null;
            evt.Subscribe(item => received = item);
            StatusItem sent = new StatusItem("info", "status", "result");
            evt.Publish(sent);

            // The subscriber receives the very object that was published.
            Assert.Same(sent, received);
        }

        [Fact]
        public void BindableOption_LoadDefaultsSaveAndReload()
        {
            // A unique temporary folder per run; the finally block removes it even when an
            // assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "PrismAppTests_" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "options.xml");
            try
            {
                // The file does not exist yet, so Load applies Default and writes the file without
                // counting it as a modification.
                TestOption opt = BindableOption.Load<TestOption>(file);
                Assert.Equal("abc", opt.Name);
                Assert.Equal(42, opt.Count);
                Assert.False(opt.IsModified);
                Assert.True(File.Exists(file));

                opt.Name = "xyz";
                opt.Count = 7;
                Assert.True(opt.IsModified);
                // Save reports success and clears the modified flag.
                Assert.True(opt.Save(file));
                Assert.False(opt.IsModified);

                TestOption reloaded = BindableOption.Load<TestOption>(file);
                Assert.Equal("xyz", reloaded.Name);
                Assert.Equal(7, reloaded.Count);
                Assert.False(reloaded.IsModified);
            }
            finally
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
        }

        public class TestOption : BindableOption
        {
            private string _name;
            private int _count;

            public string Name
            {
                get { return _name; }
                // Setting a property through SetProperty makes IsModified true.
                set { SetProperty(ref _name, value); }
            }

            public int Count
            {
                get { return _count; }
                set { SetProperty(ref _count, value); }
            }

            /// <summary>
            /// Default sets the fields directly, bypassing the setters, so applying defaults leaves
            /// IsModified false.
            /// </summary>
            public override void Default()
            {
                _name = "abc";
                _count = 42;
            }
        }
    }
}
