/*
 * Managed bindings for a COM server: a dual interface that reads and writes per-index
 * configuration strings and reads per-index connection status, plus a dispatch event source with
 * two parameterless events. When code subscribes to an event on the coclass, the runtime hands the
 * subscription to the event provider. The provider looks up the server's connection point for the
 * event interface and advises a new sink helper for each handler. The server then calls the sink,
 * which forwards the call to its one delegate. Removing a handler unadvises a sink that holds it,
 * using the cookie stored when it was advised, and Dispose unadvises every sink still listed.
 */
namespace OPCTypeLibrary
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	///A class that sinks the COM events in the typed interface.
	///</summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ICAENHVServicesEvents_SinkHelper : _ICAENHVServicesEvents
	{
		/// <summary>
		/// Cookie that Advise returns for this sink; Unadvise needs it to detach the sink.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// A sink built by the provider gets only one of these two delegates, so the other event
		/// reaches that sink and is ignored.
		/// </summary>
		public _ICAENHVServicesEvents_ServerShutDownEventHandler m_ServerShutDownDelegate;
		public _ICAENHVServicesEvents_ChangeNotifyEventHandler m_ChangeNotifyDelegate;

		internal _ICAENHVServicesEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ServerShutDownDelegate = null;
			m_ChangeNotifyDelegate = null;
		}

		/// <summary>
		/// Invoked by the server through dispatch id 1; does nothing when no delegate is set.
		/// </summary>
		public void ServerShutDown()
		{
			if( m_ServerShutDownDelegate != null )
				m_ServerShutDownDelegate();
		}

		public void ChangeNotify()
		{
			if( m_ChangeNotifyDelegate != null )
				m_ChangeNotifyDelegate();
		}
	}
}
namespace OPCTypeLibrary
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices.ComTypes;

	/// <summary>
	/// Serves _ICAENHVServicesEvents_Event: one sink helper per handler, on the server's connection point.
	///</summary>
	internal sealed class _ICAENHVServicesEvents_EventProvider : _ICAENHVServicesEvents_Event, IDisposable
	{
		/// <summary>
		/// Found once in the constructor; every advise and unadvise goes through it.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Sinks currently advised, kept so that removal and Dispose can recover their cookies; the
		/// same handler may appear in several sinks.
		/// </summary>
		private List<_ICAENHVServicesEvents_SinkHelper> m_aEventSinkHelpers = new List<_ICAENHVServicesEvents_SinkHelper>();

		public _ICAENHVServicesEvents_EventProvider(object pointContainer)
		{
			// The event interface's GUID selects which connection point the container returns.
			Guid iid = typeof(_ICAENHVServicesEvents).GUID;
			((IConnectionPointContainer)pointContainer).FindConnectionPoint(ref iid, out m_ConnectionPoint);
		}

		private void Advise(_ICAENHVServicesEvents_SinkHelper sink)
		{
			// The cookie is written into the sink before it is listed; if Advise throws, the sink
			// is never added.
			m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
			m_aEventSinkHelpers.Add(sink);
		}

		private void Unadvise(Predicate<_ICAENHVServicesEvents_SinkHelper> isHandlersSink)
		{
			// Find returns the first match, so a handler added twice must be removed twice.
			_ICAENHVServicesEvents_SinkHelper sink = m_aEventSinkHelpers.Find(isHandlersSink);
			if( sink == null )
				return;
			m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			m_aEventSinkHelpers.Remove(sink);
		}

		public event _ICAENHVServicesEvents_ServerShutDownEventHandler ServerShutDown
		{
			// Adding handler h twice creates two sinks and two server connections, so h runs twice
			// for each event.
			add { Advise(new _ICAENHVServicesEvents_SinkHelper { m_ServerShutDownDelegate = value }); }
			// A null handler matches no sink, so removing null changes nothing.
			remove { Unadvise(sink => value != null && sink.m_ServerShutDownDelegate == value); }
		}

		public event _ICAENHVServicesEvents_ChangeNotifyEventHandler ChangeNotify
		{
			add { Advise(new _ICAENHVServicesEvents_SinkHelper { m_ChangeNotifyDelegate = value }); }
			remove { Unadvise(sink => value != null && sink.m_ChangeNotifyDelegate == value); }
		}

		public void Dispose()
		{
			// Every listed sink is detached before the list is cleared, so later removals find
			// nothing.
			foreach( _ICAENHVServicesEvents_SinkHelper sink in m_aEventSinkHelpers )
				m_ConnectionPoint.Unadvise(sink.m_dwCookie);
			m_aEventSinkHelpers.Clear();
		}
	}
}
namespace OPCTypeLibrary
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// CAENHVServicesClass 
	///</summary>
	[Guid("77559D2E-C5B1-42EE-A353-21BFE4147D70")]
	[CoClass(typeof(CAENHVServicesClass))]
	public interface CAENHVServices : ICAENHVServices, _ICAENHVServicesEvents_Event
	{
	}

	/// <summary>
	/// CAENHVServicesClass 
	///</summary>
	[ComImport, Guid("77559D2E-C5B1-42EE-A353-21BFE4147D70"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces(typeof(_ICAENHVServicesEvents))]
	public class CAENHVServicesClass : ICAENHVServices, CAENHVServices, _ICAENHVServicesEvents_Event
	{
		/// <summary>
		/// These extern members have no managed body; the runtime forwards each call to the COM
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_EntryConfig(int i);
		/// <summary>
		/// Shares dispatch id 3 with the getter because both are accessors of one indexed property.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern void set_EntryConfig(int i, [In, MarshalAs(UnmanagedType.BStr)] string pVal);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(6)]
		public virtual extern ConnStatTypes get_ConnectionStatus(int i);

		/// <summary>
		/// Subscriptions on these events are routed by the runtime to the event provider named on
		/// _ICAENHVServicesEvents_Event.
		/// </summary>
		public virtual extern event _ICAENHVServicesEvents_ServerShutDownEventHandler ServerShutDown;
		public virtual extern event _ICAENHVServicesEvents_ChangeNotifyEventHandler ChangeNotify;
	}
}
namespace OPCTypeLibrary
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// ICAENHVServices 
	///</summary>
	[ComImport, Guid("CF4BE501-E51A-4521-AC66-D927FA02CFA4"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface ICAENHVServices
	{
		// Properties:
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_EntryConfig(int i);
		[DispId(3)]
		void set_EntryConfig(int i, [In, MarshalAs(UnmanagedType.BStr)] string pVal);

		[DispId(6)]
		ConnStatTypes get_ConnectionStatus(int i);
	}
}
namespace OPCTypeLibrary
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Dispatch interface through which the server raises its events.
	///</summary>
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("225A9E89-2473-4486-803F-1D65CBA8AF75"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface _ICAENHVServicesEvents
	{
		/// <summary>
		/// The server calls these methods by dispatch id, so the ids must match its event
		/// interface.
		/// </summary>
		[DispId(1)]
		void ServerShutDown();
		[DispId(2)]
		void ChangeNotify();
	}

	/// <summary>
	/// Events of the source interface _ICAENHVServicesEvents on the CoClass CAENHVServicesClass.
	///</summary>
	[ComVisible(false), ComEventInterface(typeof(_ICAENHVServicesEvents), typeof(_ICAENHVServicesEvents_EventProvider))]
	public interface _ICAENHVServicesEvents_Event
	{
		event _ICAENHVServicesEvents_ServerShutDownEventHandler ServerShutDown;
		event _ICAENHVServicesEvents_ChangeNotifyEventHandler ChangeNotify;
	}

	[ComVisible(false)]
	public delegate void _ICAENHVServicesEvents_ServerShutDownEventHandler();

	[ComVisible(false)]
	public delegate void _ICAENHVServicesEvents_ChangeNotifyEventHandler();
}
