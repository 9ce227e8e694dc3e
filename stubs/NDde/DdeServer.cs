// Stand-in for the DDE library (NDde) that GraphViewer's DDE server derives from. DDE is a
// Windows message protocol that can't be had here: this plain stand-in holds only the members
// GraphViewerServer overrides and calls. It registers nothing and no conversation ever reaches
// it, so the On... handlers are never called.
namespace NDde.Server
{
    /// <summary>
    /// A DDE conversation with a client, on one topic.
    /// </summary>
    public class DdeConversation
    {
        public string Topic { get; private set; }
    }

    /// <summary>
    /// A DDE server known under one service name; clients talk to it through the On... handlers.
    /// </summary>
    public abstract class DdeServer
    {
        public enum ExecuteResult
        {
            Processed
        }

        public enum PokeResult
        {
            Processed
        }

        /// <summary>
        /// The data answered to a request, or NotProcessed.
        /// </summary>
        public struct RequestResult
        {
            public static readonly RequestResult NotProcessed = new RequestResult(null);

            private byte[] mData;

            public RequestResult(byte[] data)
            {
                mData = data;
            }
        }

        protected DdeServer(string service)
        {
        }

        public virtual void Register()
        {
        }

        public virtual void Unregister()
        {
        }

        /// <summary>
        /// Tells the clients hot-linked to the topic and item that its value changed.
        /// </summary>
        public void Advise(string topic, string item)
        {
        }

        protected abstract bool OnBeforeConnect(string topic);

        protected abstract void OnAfterConnect(DdeConversation conversation);

        protected abstract void OnDisconnect(DdeConversation conversation);

        protected abstract bool OnStartAdvise(DdeConversation conversation, string item, int format);

        protected abstract void OnStopAdvise(DdeConversation conversation, string item);

        protected abstract ExecuteResult OnExecute(DdeConversation conversation, string command);

        protected abstract PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format);

        protected abstract RequestResult OnRequest(DdeConversation conversation, string item, int format);

        protected abstract byte[] OnAdvise(string topic, string item, int format);
    }
}
