/*
 * Connects .NET handlers for the PercentDone event to a COM object's connection point. The
 * constructor stores the object as a connection point container. The first handler added looks up
 * the connection point, and each handler gets its own sink helper, registered through Advise and
 * tracked by its cookie. Removing the last handler releases the connection point, so a later add
 * looks it up again.
 */
namespace WENC2Lib {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    /// <summary>
    ///<p>Event provider helper for DWEnc2Events</p>
    ///</summary>
    internal sealed partial class _DWEnc2Events_EventProvider : _DWEnc2Events_Event, IDisposable {
        
        /// <summary>
        /// Set from the constructor argument; Init asks it for the event interface's connection
        /// point.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per added handler, each keeping the cookie that Unadvise needs.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private UCOMIConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
            System.Guid iid;
			// DWEnc2Events Interface
			byte[] g= new byte[]{ 77, 230, 160, 143, 31, 62, 241, 65, 148, 68, 36, 255, 118, 96, 182, 127 };
            iid = new System.Guid(g);
            m_ConnectionPointContainer.FindConnectionPoint(ref iid, out pCP);
            m_ConnectionPoint = pCP;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
		/// <summary>
		///<p>Adding and removing event methods</p>
		///</summary>
        public event _DWEnc2Events_PercentDoneEventHandler PercentDone {
            add {
                lock(this) {
                    // This is null before the first add and again after the last handler is
                    // removed, so Init then finds the connection point again and starts a fresh
                    // list.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _DWEnc2Events_SinkHelper _SinkHelper = new _DWEnc2Events_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(_SinkHelper, out cookie);
                    _SinkHelper.m_dwCookie = cookie;
                    _SinkHelper.m_PercentDoneDelegate = value;
                    this.m_aEventSinkHelpers.Add(_SinkHelper);
                }
            }
            remove {
                lock(this) {
                    int EventSinkCount = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < EventSinkCount)) {
                        do {
                            _DWEnc2Events_SinkHelper _SinkHelper = ((_DWEnc2Events_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only the first helper whose delegate equals the given one is
                            // removed, because every match ends the loop.
                            if (((_SinkHelper.m_PercentDoneDelegate != null) 
                                        && _SinkHelper.m_PercentDoneDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
                                // The count was read before RemoveAt, so a count of 1 means the
                                // list is now empty. With three sinks the loop just breaks; with
                                // one, the connection point is released.
                                if ((EventSinkCount > 1)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < EventSinkCount));
                    }
                }
            }
        }
        
        public _DWEnc2Events_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((UCOMIConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // SuppressFinalize afterwards keeps the garbage collector from calling Finalize a
            // second time.
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
