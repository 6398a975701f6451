/*
 * Exercises the configurator window and the COM event plumbing of the OPC server library under
 * xUnit. The window test seeds two entries through Program.opcService, checks the grid and title,
 * edits cells and presses Apply. The event test wraps this class in the library's event provider
 * and traces how subscribing, raising and unsubscribing become Advise and Unadvise calls recorded
 * in sinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using OPCTypeLibrary;
using Xunit;

namespace OPServerConfigurator.Tests
{
    // One class, as the stand-in's table is one per process; also the server's connection point.
    public class ConfiguratorTests : IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// Advised sinks, keyed by the cookie returned from Advise.
        /// </summary>
        private Dictionary<int, object> sinks = new Dictionary<int, object>();
        /// <summary>
        /// Last cookie issued; it is pre-incremented, so the first Advise gets 1.
        /// </summary>
        private int cookies;

        void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // Fails the test if the provider asks for any interface but the event interface.
            Assert.Equal(typeof(_ICAENHVServicesEvents).GUID, riid);
            ppCP = this;
        }
        void IConnectionPoint.Advise(object pUnkSink, out int pdwCookie) => sinks.Add(pdwCookie = ++cookies, pUnkSink);
        /// <summary>
        /// Fails if the cookie was never issued or was already removed, so a double unadvise is
        /// caught.
        /// </summary>
        void IConnectionPoint.Unadvise(int dwCookie) => Assert.True(sinks.Remove(dwCookie));
        void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        void IConnectionPoint.GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
        void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
        void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();

        [Fact]
        public void WindowListsTheEntriesAndApplyWritesThemBack()
        {
            // The form reads its entries through this static field, so it is set and seeded before
            // the form is built.
            Program.opcService = new CAENHVServicesClass();
            Program.opcService.set_EntryConfig(0, "first");
            Program.opcService.set_EntryConfig(1, "second");
            using (Form1 form = new Form1("1.2.3"))
            {
                form.Show();
                Assert.EndsWith(" 1.2.3", form.Text);
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                Assert.Equal("second", grid.Rows[1].Cells[0].Value);
                Assert.Equal("ConnectionKo", grid.Rows[1].Cells[1].Value);

                // Blanking the first row checks that Apply moves non-empty entries up: rows "" and
                // "edited" become entry 0 "edited" and entry 1 "".
                grid.Rows[0].Cells[0].Value = "";
                grid.Rows[1].Cells[0].Value = "edited";
                form.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal("edited", Program.opcService.get_EntryConfig(0));
                Assert.Equal("", Program.opcService.get_EntryConfig(1));
                Assert.Equal(2, grid.Rows.Count);
            }
        }

        [Fact]
        public void EventsReachTheirHandlersThroughTheProviderThatTheAttributeNames()
        {
            Type provider = typeof(_ICAENHVServicesEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
            // The provider's constructor is not public, so reflection builds it with this object
            // as the connection-point container.
            _ICAENHVServicesEvents_Event events = (_ICAENHVServicesEvents_Event)Activator.CreateInstance(provider,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
            string calls = "";
            _ICAENHVServicesEvents_ServerShutDownEventHandler shutDown = () => calls += "S";
            events.ServerShutDown += shutDown;
            events.ChangeNotify += () => calls += "C";
            foreach (_ICAENHVServicesEvents sink in sinks.Values)
            {
                sink.ServerShutDown();
                sink.ChangeNotify();
            }
            Assert.Equal("SC", calls);

            events.ServerShutDown -= shutDown;
            // Each subscription advised its own sink, with cookies 1 and 2, and removing the first
            // handler unadvised only cookie 1.
            Assert.Equal(new[] { 2 }, sinks.Keys);
            ((IDisposable)events).Dispose();
            // Disposing the provider unadvised the remaining sink.
            Assert.Empty(sinks);
        }
    }
}
