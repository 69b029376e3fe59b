namespace AxWENC2Lib {
    /// <summary>
    /// the server object that implement WENC2Lib event interface called back events defined in _DWEnc2 and dispatches to the container 
    /// </summary>
    public class AxWEnc2EventMulticaster: WENC2Lib._DWEnc2Events {
        private AxWEnc2 parent;

        /// <summary>
        /// Constructor to specify AxWEnc2 object 
        /// </summary>
        /// <param name="parent">The AxWEnc2 object.</param>
        public AxWEnc2EventMulticaster(AxWEnc2 parent) {
            // Parent must be non-null, because every PercentDone call dereferences it.
            this.parent = parent;
        }
        /// <summary>
        ///  Dispatches PercentDone event
        /// </summary>
        /// <param name="nPercent">Percentage of progress.</param>
        public virtual void PercentDone(double nPercent) {
          
            _DWEnc2Events_PercentDoneEvent e = new _DWEnc2Events_PercentDoneEvent(nPercent);
            // The control itself is passed as sender, so handlers subscribed on the control see it
            // as the event's source.
            parent.RaiseOnPercentDone(parent, e);
            
        }
        

    }
}
