using System;
using System.Text;
using NDde.Server;

namespace GraphViewer.DDE
{
  // Implementation of the DdeServer. Connection and execute requests
  // are passed on to the event handlers, and a status time is
  // advised to all clients once per second.
  public class GraphViewerServer : DdeServer
  {
      #region delegates
    /// <summary>
    /// Returning false refuses the conversation; with no subscriber every topic is refused.
    /// </summary>
    public delegate bool BeforeConnectHandler(string topic);
    public delegate void AfterConnectHandler(DdeConversation conversation);
    /// <summary>
    /// The handler's result is returned to the client as is, so it decides whether the command
    /// counts as processed.
    /// </summary>
    public delegate ExecuteResult ExecuteHandler(DdeConversation conversation,string command);
#endregion

    #region events
    public event BeforeConnectHandler BeforeConnect;

    public event AfterConnectHandler AfterConnect;

    
    public event ExecuteHandler Execute;



    #endregion

    private System.Timers.Timer _Timer = new System.Timers.Timer();

    public GraphViewerServer(string service) : base(service)
    {
      // Create a status timer.
      _Timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerElapsed);
      // Update once per second.
      _Timer.Interval = 1000;
    }

    /// <summary>
    /// Runs on a thread-pool thread, not the UI thread; advising every topic and item makes each
    /// hot-linked client receive a fresh time through OnAdvise.
    /// </summary>
    private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs args)
    {
      // Let's tell the whole world that the clock has changed.
       Advise("*", "*");
    }

    /// <summary>
    /// Registration comes before the timer starts, so no advise fires for a server that is not yet
    /// known.
    /// </summary>
    public override void Register()
    {
      // Make us known on the network.
      base.Register();

      // Make it all happen.
      _Timer.Start();
    }

    /// <summary>
    /// The timer is stopped first so no advise fires after the server has gone.
    /// </summary>
    public override void Unregister()
    {
      // Make it all stop.
      _Timer.Stop();


      // Unregister.
      base.Unregister();
    }

    protected override bool OnBeforeConnect(string topic)
    {
      bool result=false;
      if (BeforeConnect!=null)
      {
          result = BeforeConnect(topic);
      }
  

      // Indicate if a conversation can be established.
      return result;
    }

    protected override void OnAfterConnect(DdeConversation conversation)
    {
        if (AfterConnect!=null)
           AfterConnect(conversation);
  
    }

    protected override void OnDisconnect(DdeConversation conversation)
    {
      // Do nothing.
    }

    /// <summary>
    /// Format 1 is the clipboard text format; any other format is refused, which keeps OnAdvise
    /// from ever being asked for one it returns null for.
    /// </summary>
    protected override bool OnStartAdvise (DdeConversation conversation, string item, int format)
    {
      // Allow hot links of only the text format on all items.
      return (format == 1);
    }

    protected override void OnStopAdvise(DdeConversation conversation, string item)
    {
      // Do nothing.
    }

    /// <summary>
    /// With no Execute subscriber every command is still reported as processed.
    /// </summary>
    protected override ExecuteResult OnExecute(DdeConversation conversation, string command)
    {
      // Pass the command on to the Execute handler, if there is one.
      ExecuteResult result_local = ExecuteResult.Processed;

 	  if (Execute!=null)
          result_local =Execute(conversation,command);


      return result_local;

    }

    protected override PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format)
    {
      // Poked data is acknowledged as processed and otherwise ignored.
      return PokeResult.Processed;
    }

    protected override RequestResult OnRequest(DdeConversation conversation, string item, int format)
    {
      // We only understand the text format, so any other formats will cause
      // the request to be acknowledged as not processed to the client.
      if (format == 1)
      {
        // The reply is ASCII and null-terminated as DDE text expects; non-ASCII characters in the
        // local time string become '?'.
        return new RequestResult(
          Encoding.ASCII.GetBytes("Time=" + System.DateTime.Now.ToString() + "\0"));
      }
      return RequestResult.NotProcessed;
    }

    protected override byte[] OnAdvise(string topic, string item, int format)
    {
      // We only understand the text format, for all topics and items, so
      // any other formats will cause the value to be ignored.
      if (format == 1)
      {
          return Encoding.ASCII.GetBytes("Time=" + System.DateTime.Now.ToString() + "\0");
      }
      return null;
    }
  }
}
