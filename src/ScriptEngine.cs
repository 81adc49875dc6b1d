// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
// This encapsulates the script engine 
// All comamnds are called with 2 strings: 
//      parms -Argument betwen ( and ) if any 
//      args - The rest of the line 
// All commands return a string - The result
// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;

namespace SolriRo
{
/// <summary>
/// Runs a line-oriented script on its own worker thread and dispatches each line's first word to a
/// keyword handler. Labels and ON handlers are indexed once, in the constructor. Replies and events
/// arrive from CommandStation on other threads. Replies are queued for WAITFOR and the query
/// keywords. Events with a matching ON line are queued and entered between script lines, like a
/// GOSUB.
/// </summary>
public class ScriptEngine
    {
    /// <summary>
    /// parms is the text between the first '(' and ')' after the keyword, or null when there are
    /// none. args is the rest of the line. Results are text, and success or failure is written as
    /// bool.ToString(), that is "True" or "False".
    /// </summary>
    private delegate string KeywordHandler(string parms, string args);
    /// <summary>
    /// Maps each command word to its handler; EXIT, JUMP and CALL share handlers with STOP, GOTO
    /// and GOSUB. Execute clears it when a run ends.
    /// </summary>
    private Dictionary<string, KeywordHandler> keywords = new Dictionary<string, KeywordHandler>();
    /// <summary>
    /// Label text including its trailing colon, mapped to the zero-based index of the line that
    /// declares it.
    /// </summary>
    private Dictionary<string, int> labels = new Dictionary<string, int>();
    /// <summary>
    /// Event name from an "ON name" line, mapped to that line's index; a dispatched event starts
    /// running on the line after it.
    /// </summary>
    private Dictionary<string, int> onHandlers = new Dictionary<string, int>();
    /// <summary>
    /// Script variables keyed by name without the '$'; values are always kept as strings.
    /// </summary>
    private Dictionary<string, string> vars = new Dictionary<string, string>();
    /// <summary>
    /// Line indexes to go back to, pushed by GOSUB and by event dispatch and popped by RETURN.
    /// </summary>
    private Stack<int> returnstack = new Stack<int>();
    /// <summary>
    /// Events whose handlers are running; the top one supplies $$EVENT, $$PARMS and $$ARGS.
    /// </summary>
    private Stack<OnEvent> eventstack = new Stack<OnEvent>();
    /// <summary>
    /// Releases a paused Execute loop; Run, Resume and EnqueueEvent set it.
    /// </summary>
    private AutoResetEvent pauseEvent = new AutoResetEvent(false);
    /// <summary>
    /// Incoming lines that were not the echo of our own command; WaitForHandler consumes them, and
    /// all changes happen under lock(messages).
    /// </summary>
    private Queue<string> messages = new Queue<string>();
    /// <summary>
    /// Set whenever Instance_Parse queues a message, and reset when WaitForHandler or FLUSH empties
    /// the queue.
    /// </summary>
    private AutoResetEvent messageEvent = new AutoResetEvent(false);
    /// <summary>
    /// Signalled when the echo of echoMessage arrives. The same object is also the lock that guards
    /// echoMessage.
    /// </summary>
    private AutoResetEvent echoEvent = new AutoResetEvent(false);
    /// <summary>
    /// Events waiting for dispatch; EnqueueEvent adds only events that have an ON handler.
    /// </summary>
    private Queue<OnEvent> onEvents = new Queue<OnEvent>();

    /// <summary>
    /// returnsp holds the return stack depth from before the event was dispatched, so ReturnHandler
    /// can tell when that event's handler has finished.
    /// </summary>
    private struct OnEvent { public string name, parms, args; public int returnsp; }

    private Thread executerThread;
    /// <summary>
    /// Checked by Execute before each line; set by Pause and cleared by Resume and Run.
    /// </summary>
    private bool paused;
    /// <summary>
    /// Milliseconds the paused loop waits before resuming on its own; -1 waits until it is
    /// signalled.
    /// </summary>
    private int pauseTimeout;
    /// <summary>
    /// Ends both loops in Execute; set by STOP/EXIT, by Stop, by reaching the last line, or by a
    /// thread interrupt.
    /// </summary>
    private bool stop;
    private bool debug = false;
    private Random randomizer = new Random();

    /// <summary>
    /// The whole script, one entry per line, including blank and comment lines so that indexes
    /// match the label table.
    /// </summary>
    private string[] lines;
    /// <summary>
    /// Index of the line being run. Jump handlers set it one below their target, because Execute
    /// increments it after every line.
    /// </summary>
    private int line;

    /// <summary>
    /// The exact command text whose echo WriteCOMPort is waiting for; it is null when nothing is
    /// awaited.
    /// </summary>
    private string echoMessage;
    /// <summary>
    /// Set by "NOWAIT ON"; while true, WriteCOMPort writes without waiting for an echo.
    /// </summary>
    private bool noWait;
    private AutoResetEvent bootEvent = new AutoResetEvent(false);

    /// <summary>
    /// Thrown by WriteCOMPort when a write fails or no echo comes. Execute catches it, and an "ON
    /// USBError" line can handle it as an event.
    /// </summary>
    private class USBError : Exception
        {
        public USBError() { }
        public USBError(string message) : base(message) { }
        }

    /// <summary>
    /// A PRINTLABEL line is forwarded to the subscriber with its parms and args, and the
    /// subscriber's string becomes the line's result.
    /// </summary>
    public delegate string PrintLabelEventHandler(string parms, string args);

    /// <summary>
    /// Raised on the calling thread for Started, Paused and Resumed, and on the worker thread for
    /// Terminated.
    /// </summary>
    public event StateChangeEventHandler Started, Paused, Resumed, Terminated;
    public delegate void StateChangeEventHandler();
    /// <summary>
    /// Raised just before a keyword or assignment runs, with the current line index and its raw
    /// text.
    /// </summary>
    public event ExecuteLineEventHandler ExecuteLine;
    public delegate void ExecuteLineEventHandler(int line, string command);

    public event PrintLabelEventHandler PrintLabel;

    /// <summary>
    /// Indexes every label and every ON line first, then registers the keywords and subscribes to
    /// CommandStation events. Events can therefore be queued before Run, if a handler exists. On a
    /// duplicate label or ON name the first declaration is kept and the later one is only logged.
    /// </summary>
    public ScriptEngine(string[] lines, bool debug=false)
        {
        int line = 0;
        foreach(string command in lines)
            {
            // Splits into at most two pieces, so parms[1] holds everything after the first word:
            // "ON POWER" gives the key "POWER".
            String[] parms = command.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if(parms.Length > 0)
                {
                // The key keeps its colon, for example "loop:"; GotoHandler appends a colon to
                // targets written without one so they match.
                if(parms[0][parms[0].Length - 1] == ':')
                    {
                    if(labels.ContainsKey(parms[0])) CommandStation.Instance.Log("[DRS] L:ERROR: label '" + parms[0] + "' already declared at line " + labels[parms[0]].ToString());
                    else labels.Add(parms[0], line);
                    }
                // The "ON" check is case-sensitive. Any text after the event name becomes part of
                // the key.
                if (parms.Length > 1 && parms[0].Trim() == "ON")
                    {
                    if (onHandlers.ContainsKey(parms[1])) CommandStation.Instance.Log("[DRS] L:ERROR: ON '" + parms[1] + "' already declared at line " + onHandlers[parms[1]].ToString());
                    else onHandlers.Add(parms[1], line);
                    }
                }
            // Counted for every line, blank or comment too, so the stored indexes are direct
            // positions in lines.
            line++;
            }
        keywords.Add("VAR", new KeywordHandler(VarHandler));
        keywords.Add("ASSIGN", new KeywordHandler(AssignHandler));
        keywords.Add("STOP", new KeywordHandler(StopHandler));
        keywords.Add("EXIT", new KeywordHandler(StopHandler));
        keywords.Add("PAUSE", new KeywordHandler(PauseHandler));
        keywords.Add("GOTO", new KeywordHandler(GotoHandler));
        keywords.Add("JUMP", new KeywordHandler(GotoHandler));
        keywords.Add("GOSUB", new KeywordHandler(GoSubHandler));
        keywords.Add("CALL", new KeywordHandler(GoSubHandler));
        keywords.Add("RETURN", new KeywordHandler(ReturnHandler));
        keywords.Add("IF", new KeywordHandler(IfHandler));
        keywords.Add("FLUSH", new KeywordHandler(FlushHandler));
        keywords.Add("SEND", new KeywordHandler(SendHandler));
        keywords.Add("WAITFOR", new KeywordHandler(WaitForHandler));
        keywords.Add("CONNECT", new KeywordHandler(ConnectHandler));
        keywords.Add("SSID", new KeywordHandler(SSIDHandler));
        keywords.Add("NOWAIT", new KeywordHandler(NoWaitHandler));
        keywords.Add("LOG", new KeywordHandler(LogHandler));
        keywords.Add("PRODUCT", new KeywordHandler(ProductHandler));
        keywords.Add("VERSION", new KeywordHandler(VersionHandler));
        keywords.Add("APPVERSION", new KeywordHandler(AppVersionHandler));
        keywords.Add("SERIAL", new KeywordHandler(SerialHandler));
        keywords.Add("POWER", new KeywordHandler(PowerHandler));
        keywords.Add("TURNOUT", new KeywordHandler(TurnoutHandler));
        keywords.Add("FEEDBACK", new KeywordHandler(FeedbackHandler));
        keywords.Add("FEEDBACKINT", new KeywordHandler(FeedbackIntHandler));
        keywords.Add("LOCO", new KeywordHandler(LocoHandler));
        keywords.Add("SPEED", new KeywordHandler(SpeedHandler));
        keywords.Add("DIRECTION", new KeywordHandler(DirectionHandler));
        keywords.Add("FUNCTION", new KeywordHandler(FunctionHandler));
        keywords.Add("CURRENT", new KeywordHandler(CurrentHandler));
        keywords.Add("READCV", new KeywordHandler(ReadCVHandler));
        keywords.Add("WRITECV", new KeywordHandler(WriteCVHandler));
        keywords.Add("READSO", new KeywordHandler(ReadSOHandler));
        keywords.Add("WRITESO", new KeywordHandler(WriteSOHandler));
        keywords.Add("MESSAGE", new KeywordHandler(MessageHandler));
        keywords.Add("PROMPT", new KeywordHandler(PromptHandler));
        keywords.Add("INPUT", new KeywordHandler(InputHandler));
        keywords.Add("SOUND", new KeywordHandler(SoundHandler));
        keywords.Add("RANDOM", new KeywordHandler(RandomHandler));
        keywords.Add("DCODE", new KeywordHandler(DCodeHandler));
        keywords.Add("DATE", new KeywordHandler(DateHandler));
        keywords.Add("TIME", new KeywordHandler(TimeHandler));
        keywords.Add("SECONDS", new KeywordHandler(SecondsHandler));
        keywords.Add("SUBSTRING", new KeywordHandler(SubStringHandler));
        keywords.Add("EXECUTE", new KeywordHandler(ExecuteHandler));
        keywords.Add("PRINTLABEL", new KeywordHandler(PrintLabelHandler));
        keywords.Add("FWUPDATE", new KeywordHandler(FWUpdateHandler));
        keywords.Add("FWRESET", new KeywordHandler(FWResetHandler));
        keywords.Add("IMPORT", new KeywordHandler(ImportHandler));
        keywords.Add("UPLOAD", new KeywordHandler(UploadHandler));
        keywords.Add("DEFAULTS", new KeywordHandler(DefaultsHandler));

        // These subscriptions feed EnqueueEvent; Execute removes them when the run ends.
        CommandStation.Instance.PowerChanged += new CommandStation.PowerEventHandler(Instance_PowerChanged);
        CommandStation.Instance.TurnoutChanged += new CommandStation.TurnoutEventHandler(Instance_TurnoutChanged);
        CommandStation.Instance.FeedbackChanged += new CommandStation.FeedbackEventHandler(Instance_FeedbackChanged);
        CommandStation.Instance.ShortChanged += new CommandStation.ShortEventHandler(Instance_ShortChanged);
        CommandStation.Instance.USBConnected += new CommandStation.USBConnectEventHandler(Instance_USBConnected);
        CommandStation.Instance.USBDisconnected += new CommandStation.USBConnectEventHandler(Instance_USBDisconnected);
        this.debug = debug;
        this.lines = lines;
        }

    void YD9401_ReBooted(bool done)
        {
        if (done) bootEvent.Set();
        else bootEvent.Reset();
        }

    /// <summary>
    /// Only the text before the first '-' of the device name is passed on, so "A-B" becomes "A".
    /// </summary>
    void Instance_USBDisconnected(string device)
        {
        EnqueueEvent(new OnEvent() { name = "USBDISCONNECT", args = device.Split(new char[] { '-' })[0] });
        }

    void Instance_USBConnected(string device)
        {
        EnqueueEvent(new OnEvent() { name = "USBCONNECT", args = device.Split(new char[] { '-' })[0] });
        }

    /// <summary>
    /// The bus number becomes the event's args.
    /// </summary>
    void Instance_ShortChanged(string sender, int bus)
        {
        EnqueueEvent(new OnEvent() { name = "SHORT", args = bus.ToString() });
        }

    /// <summary>
    /// A nonzero address makes the event BLOCKENTER when state is the enum's zero value and
    /// BLOCKLEAVE otherwise, with the feedback number in args and the address in parms. Address 0
    /// raises FEEDBACK with the state's name in parms.
    /// </summary>
    void Instance_FeedbackChanged(string sender, int feedback, OnOff state, ContactSet.BUS_t bus, int address, char polarity)
        {
        if (address != 0)
            {
            EnqueueEvent(new OnEvent() { name = state == 0 ? "BLOCKENTER" : "BLOCKLEAVE", args = feedback.ToString(), parms = address.ToString() });
            }
        else
            EnqueueEvent(new OnEvent() { name = "FEEDBACK", args = feedback.ToString(), parms = state.ToString() });
        }

    void Instance_TurnoutChanged(string sender, int turnout, ThrownClosed state, OnOff output)
        {
        if (output == OnOff.On)
            EnqueueEvent(new OnEvent() { name = "TURNOUT", args = turnout.ToString(), parms = state == ThrownClosed.Closed ? "|*" : "/*" });
        else
            EnqueueEvent(new OnEvent() { name = "TURNOUT", args = turnout.ToString(), parms = state == ThrownClosed.Closed ? "||" : "//" });
        }

    void Instance_PowerChanged(string sender, OnOff state)
        {
        EnqueueEvent(new OnEvent() { name = "POWER", args = state.ToString() });
        }

    /// <summary>
    /// Writes one command and normally blocks until the station echoes it. It either returns true
    /// or throws USBError: on a failed write outside demo mode, or when no echo arrives within 2000
    /// ms.
    /// </summary>
    private bool WriteCOMPort(string message, bool doNotWait = false)
        {
        lock (echoEvent)
            {
            echoMessage = message;
            // In demo mode a failed write is not an error.
            if (!CommandStation.Instance.WriteCOMPort(message, "[DEM]") && !CommandStation.Instance.IsDemo)
                {
                // Cleared before throwing, so a late line with the same text is queued as an
                // ordinary message rather than taken as the echo.
                echoMessage = null;
                throw new USBError("Cannot write to " + CommandStation.Instance.ConnectVia.ToString());
                }
            // Releases the lock while waiting, so Instance_Parse can take it, compare with
            // echoMessage and signal. Re-entering afterwards keeps the enclosing lock balanced.
            Monitor.Exit(echoEvent);
            // Short-circuit: the 2000 ms wait happens only when the call, the NOWAIT setting and
            // demo mode all allow it.
            bool echoed = (doNotWait || noWait || CommandStation.Instance.IsDemo) || echoEvent.WaitOne(2000, true);
            Monitor.Enter(echoEvent);
            // Cleared after the wait, so later lines with the same text go to the message queue.
            echoMessage = null;
            if(!echoed) throw new USBError("No echo from " + CommandStation.Instance.ConnectVia.ToString() + " received");
            }
        return true;
        }

    /// <summary>
    /// The current line still finishes; Execute leaves its loops at the next check of stop.
    /// </summary>
    private string StopHandler(string parms, string args)
        {
        stop = true;
        return true.ToString();
        }

    /// <summary>
    /// The timeout comes from the parentheses, else from the rest of the line, else -1 (wait until
    /// resumed or an event arrives). Non-numeric text raises FormatException, which is logged and
    /// answered with "False".
    /// </summary>
    private string PauseHandler(string parms, string args)
        {
        try
            {
            int timeout = !string.IsNullOrEmpty(parms) ? int.Parse(parms) : !string.IsNullOrEmpty(args) ? int.Parse(args) : -1;
            Pause(timeout);
            return true.ToString();
            }
        catch (FormatException ex)
            {
            CommandStation.Instance.Log("[DRS] L:ERROR: " + ex.Message + " at line " + line.ToString());
            return false.ToString();
            }
        }

    /// <summary>
    /// parms comes first because EvalLine leaves it null without parentheses. "GOTO loop" looks up
    /// "loop:" and sets line to one less, so Execute's increment lands on the label line itself. An
    /// unknown label returns "False" and the script carries on below.
    /// </summary>
    private string GotoHandler(string parms, string args)
        {
        string target = parms ?? args;
        if(string.IsNullOrEmpty(target)) return false.ToString();
        if (target[target.Length - 1] != ':') target += ":";
        if (!labels.ContainsKey(target)) return false.ToString();
        line = labels[target] - 1;
        return true.ToString();
        }

    /// <summary>
    /// Pushes the index of the GOSUB line; after RETURN restores it, Execute's increment continues
    /// on the next line.
    /// </summary>
    private string GoSubHandler(string parms, string args)
        {
        returnstack.Push(line);
        return GotoHandler(parms, args);
        }

    /// <summary>
    /// With nothing to return to, RETURN acts as STOP. After popping, if the top event was
    /// dispatched at the new stack depth, its handler has finished and the event is removed.
    /// </summary>
    private string ReturnHandler(string parms, string args)
        {
        if (returnstack.Count > 0) line = returnstack.Pop();
        else return StopHandler(parms, args);
        // Example: an event dispatched with an empty return stack has returnsp 0. Its RETURN pops
        // the single entry, the depth becomes 0, and the event is removed.
        if (eventstack.Count > 0 && eventstack.Peek().returnsp == returnstack.Count) eventstack.Pop();
        return true.ToString();
        }

    /// <summary>
    /// Only the exact text "ON" enables it; anything else, including nothing, turns it off. The
    /// argument text is returned as the result.
    /// </summary>
    private string NoWaitHandler(string parms, string args)
        {
        noWait = !string.IsNullOrEmpty(args) && args == "ON";
        return args;
        }

    /// <summary>
    /// "SEND(NOWAIT) text" skips the echo wait for this one write only; otherwise it waits as
    /// usual. CommandSet is put in front of the text.
    /// </summary>
    private string SendHandler(string parms, string args)
        {
        bool doNotWait = !string.IsNullOrEmpty(parms) && parms == "NOWAIT";
        return WriteCOMPort(CommandStation.Instance.CommandSet + args, doNotWait).ToString();
        }

    /// <summary>
    /// Drops every queued reply, so a following WAITFOR only sees lines that arrive afterwards.
    /// </summary>
    private string FlushHandler(string parms, string args)
        {
        lock (messages)
            {
            messageEvent.Reset();
            messages.Clear();
            }
        return true.ToString();
        }

    /// <summary>
    /// "WAITFOR(ms) pattern" takes queued lines oldest first and discards each one that does not
    /// match. It returns the first matching line, or "False" on timeout. Without parentheses the
    /// timeout is -1 and it waits indefinitely. Several handlers call it with their own timeout
    /// text and pattern.
    /// </summary>
    private string WaitForHandler(string parms, string args)
        {
        try
            {
            int timeout = !string.IsNullOrEmpty(parms) ? int.Parse(parms) : -1;
            // Start time as milliseconds since midnight, used only by the loop's elapsed-time
            // test.
            double start = DateTime.Now.TimeOfDay.TotalMilliseconds;

            do
                {
                if(messages.Count == 0)
                    {
                    // Each wait may take the full timeout. If the queue is still empty afterwards,
                    // the call ends with "False" and does not loop again.
                    messageEvent.WaitOne(timeout);
                    if (messages.Count == 0) return false.ToString();
                    }
                string msg;
                lock (messages)
                    {
                    msg = messages.Dequeue();
                    // Resetting once the queue is empty makes the next wait block until
                    // Instance_Parse adds a line.
                    if (messages.Count == 0) messageEvent.Reset();
                    }
                // args is a regular expression, so characters such as '[', '.' and '*' keep their
                // regex meaning.
                if (Regex.Match(msg, args).Success)
                    {
                    if (debug) CommandStation.Instance.Log("WaitFor: Found[" + args + "] in [" + msg + "]");
                    return msg;
                    }
                } while (timeout == -1 || DateTime.Now.TimeOfDay.TotalMilliseconds - start < timeout);
            return false.ToString();
            }
        catch (FormatException ex)
            {
            CommandStation.Instance.Log("[DRS] L:ERROR: " + ex.Message + " at line " + line.ToString());
            return false.ToString();
            }
        }

    /// <summary>
    /// Receives every line from CommandStation while a run is active. A line equal to the awaited
    /// echo signals WriteCOMPort and is not queued. Every other line is queued for WaitForHandler.
    /// </summary>
    private void Instance_Parse(string incoming)
        {
        lock(echoEvent)
            {
            if(incoming == echoMessage)
                {
                echoEvent.Set();
                return;
                }
            }
        lock (messages)
            {
            messages.Enqueue(incoming);
            messageEvent.Set();
            }
        }

    private string ConnectHandler(string parms, string args)
        {
        return false.ToString();
        }

    private string SSIDHandler(string parms, string args)
        {
        return false.ToString();
        }

    private string LogHandler(string parms, string args)
        {
        // A literal backslash-n in the script text becomes a real line break.
        CommandStation.Instance.Log("[DRS] L:" + args.Replace("\\n", "\n"));
        return true.ToString();
        }

    /// <summary>
    /// "POWER" or "POWER ?" sends a query and returns the reply text after its first colon. Any
    /// other argument is sent as "P:" followed by the argument. Any parms value becomes the WaitFor
    /// timeout.
    /// </summary>
    private string PowerHandler(string parms, string args)
        {
        if (string.IsNullOrEmpty(args) || args == "?")
            {
            if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:P"))
                {
                // Matches a bracket holding any two characters and a 0, then "P:". For a reply
                // "[ab0] P:1" the result is "1".
                string result = WaitForHandler(parms, @"\[..0\]\s*P:");
                if (result != false.ToString()) return result.Substring(result.IndexOf(':')+1);
                else return result;
                }
            else return false.ToString();
            }
        else
            {
            return WriteCOMPort(CommandStation.Instance.CommandSet + "P:" + args).ToString();
            }
        }
        
    private string ProductHandler(string parms, string args)
        {
        return "IB 3";
        }

    /// <summary>
    /// Queries with "Q:V" and returns the first whitespace-separated word after the reply's colon.
    /// For "[ab0] V:1.2 X9" that is "1.2". Any argument other than "?" returns "False" without a
    /// query.
    /// </summary>
    private string VersionHandler(string parms, string args)
        {
        if (string.IsNullOrEmpty(args) || args == "?")
            {
            if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:V"))
                {
                string result = WaitForHandler(parms, @"\[..0\]\s*V:");
                if (result != false.ToString())
                    {
                        string[] sArgs = result.Substring(result.IndexOf(':') + 1).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (sArgs.Length != 0) return sArgs[0];
                    }
                }
            }

            return false.ToString();
        }

    private string AppVersionHandler(string parms, string args)
        {
        return Application.ProductVersion.Substring(0, Application.ProductVersion.LastIndexOf('.'));
        }

    /// <summary>
    /// Uses the same "Q:V" reply as VersionHandler but returns its second word, "X9" in the example
    /// there.
    /// </summary>
    private string SerialHandler(string parms, string args)
        {
        if (string.IsNullOrEmpty(args) || args == "?")
            {
            if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:V"))
                {
                string result = WaitForHandler(parms, @"\[..0\]\s*V:");
                if (result != false.ToString())
                    {
                    string[] sArgs = result.Substring(result.IndexOf(':')+1).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (sArgs.Length > 1) return sArgs[1];
                    }
                }
            }

        return false.ToString();
        }

    /// <summary>
    /// "TURNOUT(ms) n ?" queries turnout n. "TURNOUT(ms) n |" or "/" sends the starred command,
    /// waits ms, sends the doubled one and waits again, 50 ms by default. A numeric second word is
    /// sent as "T:n value", and the method then reaches the final "False".
    /// </summary>
    private string TurnoutHandler(string parms, string args)
        {
        try
            {        
            int delay = !string.IsNullOrEmpty(parms) ? int.Parse(parms) : 50;
            if (!string.IsNullOrEmpty(args))
                {
                string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (sArgs.Length > 0)
                    {
                    if (sArgs.Length == 1 || sArgs[1] == "?")
                        {
                        if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:T:" + sArgs[0]))
                            {
                            // parms doubles as the reply timeout. Without parentheses WaitFor gets
                            // null and waits indefinitely, even though the delay falls back to 50.
                            string result = WaitForHandler(parms, @"\[..0\]\s*T:");
                            if (result != false.ToString())
                                {
                                    // Returns the second word after the colon; in "[ab0] T:5 |"
                                    // that is "|".
                                    string[] sResult = result.Substring(result.IndexOf(':')+1).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                    if (sResult.Length > 1) return sResult[1];
                                }
                            }
                        }
                    else if (sArgs[1] == "|" || sArgs[1] == "/")
                        {
                        if (WriteCOMPort(CommandStation.Instance.CommandSet + "T:" + sArgs[0] + " " + sArgs[1] + "*"))
                            {
                            Thread.Sleep(delay);
                            if (WriteCOMPort(CommandStation.Instance.CommandSet + "T:" + sArgs[0] + " " + sArgs[1] + sArgs[1]))
                                {
                                Thread.Sleep(delay);
                                return true.ToString();
                                }
                            }
                        }
                    else
                        {
                        int newDelay = -1;
                        if(int.TryParse(sArgs[1], out newDelay)) WriteCOMPort(CommandStation.Instance.CommandSet + "T:" + sArgs[0] + " " + newDelay.ToString());
                        }
                    }
                }
            return false.ToString();
            }
        catch (FormatException ex)
            {
            CommandStation.Instance.Log("[DRS] L:ERROR: " + ex.Message + " at line " + line.ToString());
            return false.ToString();
            }
        }

    /// <summary>
    /// parms may hold "delay,prefix": delay (default 50) is used only as the reply timeout here.
    /// The prefix, a regex, replaces the default bracket pattern before "\s*F:". The query uses
    /// lowercase "Q:f:", and a set accepts only 0 or 1.
    /// </summary>
    private string FeedbackIntHandler(string parms, string args)
        {
        try
            {
            string[] fArgs = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',', ':' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };
            int delay = fArgs.Length > 0 ? int.Parse(fArgs[0]) : 50;
            string addr = fArgs.Length > 1 ? fArgs[1] + @"\s*F:" : @"\[..0\]\s*F:";

            if (!string.IsNullOrEmpty(args))
                {
                string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (sArgs.Length > 0)
                    {
                    if (sArgs.Length == 1 || sArgs[1] == "?")
                        {
                        if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:f:" + sArgs[0]))
                            {
                            string result = WaitForHandler(delay.ToString(), addr);
                            if (result != false.ToString())
                                {
                                // Splits on ':' or tab: for "[ab0] F:12:1" the text after the
                                // first colon is "12:1", and the result is "1".
                                string[] sResult = result.Substring(result.IndexOf(':') + 1).Split(new char[] { ':', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                if (sResult.Length > 1) return sResult[1];
                                }
                            }
                        }
                    else if (sArgs[1] == "1" || sArgs[1] == "0")
                        {
                        if (WriteCOMPort(CommandStation.Instance.CommandSet + "f:" + sArgs[0] + ":" + sArgs[1]))
                            {
                            return true.ToString();
                            }
                        }
                    }
                }

            return false.ToString();
            }
        catch (FormatException ex)
            {
            CommandStation.Instance.Log("[DRS] L:ERROR: " + ex.Message + " at line " + line.ToString());
            return false.ToString();
            }
        }

    /// <summary>
    /// Same parsing and defaults as FeedbackIntHandler, but sends the uppercase "Q:F:" and "F:"
    /// commands.
    /// </summary>
    private string FeedbackHandler(string parms, string args)
        {
        try
            {
            string[] fArgs = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',', ':' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };
            int delay = fArgs.Length > 0 ? int.Parse(fArgs[0]) : 50;
            string addr = fArgs.Length > 1 ? fArgs[1] + @"\s*F:" : @"\[..0\]\s*F:";

            if (!string.IsNullOrEmpty(args))
                {
                string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (sArgs.Length > 0)
                    {
                    if (sArgs.Length == 1 || sArgs[1] == "?")
                        {
                        if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:F:" + sArgs[0]))
                            {
                            string result = WaitForHandler(delay.ToString(), addr);
                            if (result != false.ToString())
                                {
                                    string[] sResult = result.Substring(result.IndexOf(':') + 1).Split(new char[] { ':', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                    if (sResult.Length > 1) return sResult[1];
                                }
                            }
                        }
                    else if (sArgs[1] == "1" || sArgs[1] == "0")
                        {
                        if (WriteCOMPort(CommandStation.Instance.CommandSet + "F:" + sArgs[0] + ":" + sArgs[1]))
                            {
                            return true.ToString();
                            }
                        }
                    }
                }

            return false.ToString();
            }
        catch (FormatException ex)
            {
            CommandStation.Instance.Log("[DRS] L:ERROR: " + ex.Message + " at line " + line.ToString());
            return false.ToString();
            }
        }

    /// <summary>
    /// "LOCO n" or "LOCO n ?" returns the reply after "A:" with its first word (the address)
    /// removed. Any other form sends "A:" followed by the whole argument text.
    /// </summary>
    private string LocoHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(args))
            {
            string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (sArgs.Length > 0)
                {
                if (sArgs.Length == 1 || sArgs[1] == "?")
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:A:" + sArgs[0]))
                        {
                        string result = WaitForHandler(parms, @"\[..0\]\s*A:");
                        if (result != false.ToString())
                            {
                                string[] sResult = result.Substring(result.IndexOf(':') + 1).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                if (sResult.Length > 1) return sResult[1];
                            }
                        }
                    }
                else
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "A:" + args)) return true.ToString();
                    }
                }
            }

        return false.ToString();
        }

    /// <summary>
    /// Reads the word that follows the first " S" in the loco reply; in "...A:3 S 40 D 1" that is
    /// "40". Setting sends "A:n S value".
    /// </summary>
    private string SpeedHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(args))
            {
            string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (sArgs.Length > 0)
                {
                if (sArgs.Length == 1 || sArgs[1] == "?")
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:A:" + sArgs[0]))
                        {
                        string result = WaitForHandler(parms, @"\[..0\]\s*A:");
                        if (result != false.ToString())
                            {
                                string[] sResult = result.Substring(result.IndexOf(" S") + 2).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                if (sResult.Length > 0) return sResult[0];
                            }
                        }
                    }
                else
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "A:" + sArgs[0] + " S " + sArgs[1])) return true.ToString();
                    }
                }
            }

        return false.ToString();
        }

    /// <summary>
    /// Like SpeedHandler, but reads the word after the first " D" and sets with "A:n D value".
    /// </summary>
    private string DirectionHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(args))
            {
            string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (sArgs.Length > 0)
                {
                if (sArgs.Length == 1 || sArgs[1] == "?")
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:A:" + sArgs[0]))
                        {
                        string result = WaitForHandler(parms, @"\[..0\]\s*A:");
                        if (result != false.ToString())
                            {
                                string[] sResult = result.Substring(result.IndexOf(" D") + 2).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                if (sResult.Length > 0) return sResult[0];
                            }
                        }
                    }
                else
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "A:" + sArgs[0] + " D " + sArgs[1])) return true.ToString();
                    }
                }
            }

        return false.ToString();
        }

    /// <summary>
    /// Like SpeedHandler with " F", but the reply pattern is narrower: the bracket must start with
    /// C or Y, then S or U, then 0.
    /// </summary>
    private string FunctionHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(args))
            {
            string[] sArgs = args.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (sArgs.Length > 0)
                {
                if (sArgs.Length == 1 || sArgs[1] == "?")
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:A:" + sArgs[0]))
                        {
                        string result = WaitForHandler(parms, @"\[[CY][SU]0\]\s*A:");
                        if (result != false.ToString())
                            {
                                string[] sResult = result.Substring(result.IndexOf(" F") + 2).Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                if (sResult.Length > 0) return sResult[0];
                            }
                        }
                    }
                else
                    {
                    if (WriteCOMPort(CommandStation.Instance.CommandSet + "A:" + sArgs[0] + " F " + sArgs[1])) return true.ToString();
                    }
                }
            }

        return false.ToString();
        }

    /// <summary>
    /// The area comes from the rest of the line, else from the parentheses, else TRACK. Names are
    /// case-sensitive, and any other name returns "False".
    /// </summary>
    private string CurrentHandler(string parms, string args)
        {
        if (string.IsNullOrEmpty(args)) args = parms;
        if (string.IsNullOrEmpty(args)) args = "TRACK";
        switch (args)
            {
            case "TRACK":
                return CommandStation.Instance.Track_Current.ToString();
            case "LOCONET":
                return CommandStation.Instance.LNET_Current.ToString();
            case "PROG":
                return CommandStation.Instance.Prog_Current.ToString();
            default:
                return false.ToString();
            }
        }

    /// <summary>
    /// "READCV(mode) cv" uses SVC when the mode is empty or "SVC". A mode beginning POM or LN is
    /// passed on unchanged; any other mode is logged and gives "False". It waits up to 5000 ms for
    /// the matching reply.
    /// </summary>
    private string ReadCVHandler(string parms, string args)
        {
        string pMode = string.IsNullOrEmpty(parms) || parms == "SVC" ? "SVC" : (parms.StartsWith("POM") || parms.StartsWith("LN")) ? parms : "ERROR";
        if (pMode != "ERROR")
            {
            if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:X:" + pMode + " CV " + args))
                {
                // For READCV 29 in SVC mode the pattern is \[...]\s*X:SVC:0+\s+CV\s+29=; a reply
                // "... CV 29=6 ok" yields "6". The ":0+" part applies to SVC only.
                string expect = @"\[...]\s*X:" + pMode + (pMode == "SVC" ? ":0+" : "") + @"\s+CV\s+" + args + "=";
                string result = WaitForHandler("5000", expect);
                if (result != false.ToString())
                    {
                    result = result.Substring(result.IndexOf('=') + 1);
                    result = result.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }

                // On timeout result is still "False", which Trim leaves unchanged.
                return result.Trim();
                }
            }
        else CommandStation.Instance.Log("[DRS] L:ERROR: invalid programming mode: " + pMode);
        return false.ToString();
        }

    /// <summary>
    /// Accepts "cv=value" or "cv value", since space, tab and '=' all separate. Exactly two parts
    /// are required. It returns the value the station reports back for that CV.
    /// </summary>
    private string WriteCVHandler(string parms, string args)
        {
        string pMode = string.IsNullOrEmpty(parms) || parms == "SVC" ? "SVC" : (parms.StartsWith("POM") || parms.StartsWith("LN")) ? parms : "ERROR";
        if (pMode != "ERROR")
            {
            string[] cvargs = args.Split(new char[] { ' ', '\t', '=' }, StringSplitOptions.RemoveEmptyEntries);
            if (cvargs.Length == 2)
                {
                if (WriteCOMPort(CommandStation.Instance.CommandSet + "X:" + pMode + " CV " + cvargs[0] + "=" + cvargs[1]))
                    {
                    string expect = @"\[...]\s*X:" + pMode + (pMode == "SVC" ? ":0+" : "") + @"\s+CV\s+" + cvargs[0] + "=";
                    string result = WaitForHandler("5000", expect);
                    if (result != false.ToString())
                        {
                        result = result.Substring(result.IndexOf('=') + 1);
                        result = result.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0];
                        }

                    return result.Trim();
                    }
                }
            else CommandStation.Instance.Log("[DRS] L:ERROR: invalid CV parameter(s): " + args);
            }
        else CommandStation.Instance.Log("[DRS] L:ERROR: invalid programming mode: " + pMode);
        return false.ToString();
        }

    /// <summary>
    /// "READSO n" asks for value n and returns the text after '=' in the reply, up to the first
    /// space or tab. It waits up to 5000 ms.
    /// </summary>
    private string ReadSOHandler(string parms, string args)
        {
        if (WriteCOMPort(CommandStation.Instance.CommandSet + "Q:X:SO:" + args))
            {
            string expect = @"\[...]\s*X:SO:" + args + "=";
            string result = WaitForHandler("5000", expect);
            if (result != false.ToString())
                {
                result = result.Substring(result.IndexOf('=') + 1);
                result = result.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0];
                }

            return result.Trim();
            }

        return false.ToString();
        }

    /// <summary>
    /// "WRITESO n=v" or "n v" writes the value and returns the value echoed in the reply; any count
    /// of parts other than two is logged.
    /// </summary>
    private string WriteSOHandler(string parms, string args)
        {
        string[] soArgs = args.Split(new char[] { ' ', '\t', '=' }, StringSplitOptions.RemoveEmptyEntries);
        if (soArgs.Length == 2)
            {
            if (WriteCOMPort(CommandStation.Instance.CommandSet + "X:SO:" + soArgs[0] + "=" + soArgs[1]))
                {
                string expect = @"\[...]\s*X:SO:" + soArgs[0] + "=";
                string result = WaitForHandler("5000", expect);
                if (result != false.ToString())
                    {
                    result = result.Substring(result.IndexOf('=') + 1);
                    result = result.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0];
                    }

                return result.Trim();
                }
            }
        else CommandStation.Instance.Log("[DRS] L:ERROR: invalid SO parameter(s): " + args);
        return false.ToString();
        }

    /// <summary>
    /// "VAR(initial) name" declares a variable with the already-expanded parms as its value,
    /// without arithmetic. Redeclaring is logged and keeps the old value. It returns "True" in
    /// every case.
    /// </summary>
    private string VarHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(args))
            {
            String[] sArgs = args.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);

            if (sArgs.Length >= 1)
                if (vars.ContainsKey(sArgs[0])) CommandStation.Instance.Log("[DRS] L:ERROR: variable '" + sArgs[0] + "' already declared");
                else vars.Add(sArgs[0], string.IsNullOrEmpty(parms) ? string.Empty : parms);
            }
            return true.ToString();
        }

    /// <summary>
    /// Recursive: each side of the split is evaluated again. "10 - 2 - 3" splits at the last '-'
    /// into "10 - 2" and "3", giving 8 - 3 = 5. "2 * 3 + 4" gives 6 + 4 = 10. Operators need a
    /// space on both sides, so "2+3" stays as it is. Text operands joined by '+' are concatenated:
    /// "a + 1" gives "a1".
    /// </summary>
    private string EvalMath(string expression)
        {
        // The last '+' or '-', else the last '*', '/' or ':', splits the expression: left to right, '*' '/' ':' before '+' '-'
        Match match = Regex.Match(expression, @"\s\+\s|\s\-\s", RegexOptions.RightToLeft);
        if (!match.Success) match = Regex.Match(expression, @"\s\*\s|\s\/\s|\s\:\s", RegexOptions.RightToLeft);
        if (match.Success)
            {
            string eOperator = match.Value.Trim();
            string[] operands = new string[2];
            operands[0] = expression.Substring(0, match.Index);
            operands[1] = expression.Substring(match.Index + match.Length);

            decimal op1, op2;
            string o1 = EvalMath(operands[0]), o2 = EvalMath(operands[1]);
            // Dividing by zero raises DivideByZeroException; Execute catches it and the rest of
            // the line is abandoned.
            if (decimal.TryParse(o1, out op1) && decimal.TryParse(o2, out op2))
                {
                switch (eOperator)
                    {
                    case "*":
                        expression = (op1 * op2).ToString();
                        break;
                    case ":":
                    case "/":
                        expression = (op1 / op2).ToString();
                        break;
                    case "+":
                        expression = (op1 + op2).ToString();
                        break;
                    case "-":
                        expression = (op1 - op2).ToString();
                        break;
                    }
                }
            else
                {
                // Other operators on text leave the expression unchanged after logging.
                if(eOperator == "+") expression = o1 + o2;
                else CommandStation.Instance.Log("[DRS] L:ERROR: cannot apply '*', '/', ':' or '-' to strings");
                }
            }
        return expression;
        }

    /// <summary>
    /// Here parms is the expression and args the variable name; AssignLine passes them in that
    /// order. Undeclared names are only logged, and the result is always "True".
    /// </summary>
    private string AssignHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(args))
            {
            String[] sArgs = args.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);

            if (sArgs.Length >= 1)
                {
                if (!vars.ContainsKey(sArgs[0])) CommandStation.Instance.Log("[DRS] L:ERROR: variable '" + sArgs[0] + "' not declared");
                else vars[sArgs[0]] = EvalMath(string.IsNullOrEmpty(parms) ? string.Empty : parms);
                }
            }
            return true.ToString();
        }

    /// <summary>
    /// "SUBSTRING(start,length) text" uses zero-based positions: SUBSTRING(2,3) on "abcdefg" gives
    /// "cde", and SUBSTRING(2) gives "cdefg". Positions out of range throw, and Execute catches
    /// that.
    /// </summary>
    private string SubStringHandler(string parms, string args)
        {
        string[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',', ':' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };
        if (sParms.Length == 1) return args.Substring(int.Parse(sParms[0]));
        else if (sParms.Length == 2) return args.Substring(int.Parse(sParms[0]), int.Parse(sParms[1]));
        else return false.ToString();
        }

    /// <summary>
    /// Expands variables, then compares around the first space-surrounded operator. Two numbers are
    /// compared as decimals, anything else as strings with CompareTo. The resulting text is then
    /// read as a truth value: "True" or "False", an integer where nonzero is true, or any non-empty
    /// text as true.
    /// </summary>
    private bool EvalCondition(string condition)
        {
        string expression = ExpandVars(condition);
        int intResult = 0;
        bool boolResult = false;
        // With n = 5, "$n > 3" becomes "5 > 3" and the result is "True". Without an operator, "0"
        // is false, "abc" is true and "" is false.
        Match match = Regex.Match(expression, @"\s<\s|\s>\s|\s=\s|\s<=\s|\s>=\s|\s<>\s|\s!=\s|\s==\s");
        if (match.Success)
            {
            string eOperator = match.Value.Trim();
            // Splitting on the matched text: if that operator occurs twice there are three parts,
            // the text stays uncompared, and being non-empty it then counts as true.
            string[] operands = Regex.Split(expression, match.Value);
            if (operands.Length == 2)
                {
                decimal op1, op2;
                if (decimal.TryParse(operands[0], out op1) && decimal.TryParse(operands[1], out op2))
                    {
                       switch (eOperator)
                       {
                       case "<":
                           expression = op1 < op2 ? true.ToString() : false.ToString();
                           break;
                       case ">":
                           expression = op1 > op2 ? true.ToString() : false.ToString();
                           break;
                       case "<=":
                           expression = op1 <= op2 ? true.ToString() : false.ToString();
                           break;
                       case ">=":
                           expression = op1 >= op2 ? true.ToString() : false.ToString();
                           break;
                       case "=":
                       case "==":
                           expression = op1 == op2 ? true.ToString() : false.ToString();
                           break;
                       case "<>":
                       case "!=":
                           expression = op1 != op2 ? true.ToString() : false.ToString();
                           break;
                        }
                    }
                else
                    {
                    switch (eOperator)
                        {
                        case "<":
                            expression = operands[0].CompareTo(operands[1]) < 0 ? true.ToString() : false.ToString();
                            break;
                        case ">":
                            expression = operands[0].CompareTo(operands[1]) > 0 ? true.ToString() : false.ToString();
                            break;
                        case "<=":
                            expression = operands[0].CompareTo(operands[1]) <= 0 ? true.ToString() : false.ToString();
                            break;
                        case ">=":
                            expression = operands[0].CompareTo(operands[1]) >= 0 ? true.ToString() : false.ToString();
                            break;
                        case "=":
                        case "==":
                            expression = operands[0].CompareTo(operands[1]) == 0 ? true.ToString() : false.ToString();
                            break;
                        case "<>":
                        case "!=":
                            expression = operands[0].CompareTo(operands[1]) != 0 ? true.ToString() : false.ToString();
                            break;
                        }
                    }
                }
            }

        // bool.TryParse ignores case, so "true" and "TRUE" both count.
        if (bool.TryParse(expression, out boolResult)) expression = boolResult.ToString();
        else if (int.TryParse(expression, out intResult)) expression = (intResult != 0).ToString();
        else { expression = (!string.IsNullOrEmpty(expression)).ToString(); }
        return expression == true.ToString();
        }

    /// <summary>
    /// "IF(condition) command" runs the rest of the line through EvalLine as a line of its own and
    /// returns its result. A false condition gives "False".
    /// </summary>
    private string IfHandler(string parms, string args)
        {
        if (!string.IsNullOrEmpty(parms) && !string.IsNullOrEmpty(args))
            {
            if (EvalCondition(parms)) return EvalLine(args);
            }
        else CommandStation.Instance.Log("[DRS] L:ERROR: missing condition or argument at line " + line.ToString());
        return false.ToString();
        }

    private string MessageHandler(string parms, string args)
        {
        string[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',', ':' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };
        // Names are parsed without regard to case. An unknown name throws ArgumentException, which
        // Execute catches, so the box is not shown.
        MessageBoxButtons? buttons = sParms.Length > 0 ? Enum.Parse(typeof(MessageBoxButtons), sParms[0], true) as MessageBoxButtons? : MessageBoxButtons.OK;
        MessageBoxIcon? icon = sParms.Length > 1 ? Enum.Parse(typeof(MessageBoxIcon), sParms[1], true) as MessageBoxIcon? : MessageBoxIcon.Information;
        MessageBoxDefaultButton? defbuttons = sParms.Length > 2 ? Enum.Parse(typeof(MessageBoxDefaultButton), sParms[2], true) as MessageBoxDefaultButton? : MessageBoxDefaultButton.Button1;
        // Called off the UI thread, the whole handler runs again on the UI thread and returns that
        // result. The result is the clicked button's name, such as "OK" or "Yes".
        if (CommandStation.Instance.SolriRo.InvokeRequired)
            return (string)CommandStation.Instance.SolriRo.Invoke(new Func<string>(() => MessageHandler(parms, args)));
        return MessageBox.Show(args.Replace("\\n", "\n").Replace("\\t", "\t"), "IB 3 Script", buttons.HasValue ? (MessageBoxButtons)buttons : MessageBoxButtons.OK, icon.HasValue ? (MessageBoxIcon)icon : MessageBoxIcon.Asterisk, defbuttons.HasValue ? (MessageBoxDefaultButton)defbuttons : MessageBoxDefaultButton.Button1).ToString();
        }

    /// <summary>
    /// A single parms word Close, Progress or NoProgress controls the shared MessageForm. Otherwise
    /// parms is "icon:timeout:caption", split on ':' only; empty fields keep their defaults. The
    /// line returns "True" once MessageForm.Show returns.
    /// </summary>
    private string PromptHandler(string parms, string args)
        {
        String[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ':' }) : new string[] { };
        if (sParms.Length == 1 && sParms[0].Trim().Equals("Close", StringComparison.OrdinalIgnoreCase))
            {
            MessageForm.UnShow();
            return true.ToString();
            }
        else if (sParms.Length == 1 && sParms[0].Trim().Equals("Progress", StringComparison.OrdinalIgnoreCase))
            {
            MessageForm.Progress(true);
            return true.ToString();
            }
        else if (sParms.Length == 1 && sParms[0].Trim().Equals("NoProgress", StringComparison.OrdinalIgnoreCase))
            {
            MessageForm.Progress(false);
            return true.ToString();
            }
        MessageBoxIcon? icon = sParms.Length > 0 && !string.IsNullOrEmpty(sParms[0]) ? Enum.Parse(typeof(MessageBoxIcon), sParms[0], true) as MessageBoxIcon? : MessageBoxIcon.Asterisk;
        string timeout = sParms.Length > 1 && !string.IsNullOrEmpty(sParms[1]) ? sParms[1] : string.Empty;
        string caption = sParms.Length > 2 && !string.IsNullOrEmpty(sParms[2]) ? sParms[2] : "IB 3 Script";
        MessageForm.Show(args.Replace("\\n", "\n").Replace("\\t", "\t"), timeout, caption, icon.HasValue ? (MessageBoxIcon)icon : MessageBoxIcon.None, null);
        return true.ToString();
        }

    /// <summary>
    /// "INPUT(icon:default:caption) prompt" returns the string InputForm.Show gives back, then
    /// closes the form.
    /// </summary>
    private string InputHandler(string parms, string args)
        {
        String[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ':' }) : new string[] { };
        MessageBoxIcon? icon = sParms.Length > 0 && !string.IsNullOrEmpty(sParms[0]) ? Enum.Parse(typeof(MessageBoxIcon), sParms[0], true) as MessageBoxIcon? : MessageBoxIcon.Asterisk;
        string defaultText = sParms.Length > 1 && !string.IsNullOrEmpty(sParms[1]) ? sParms[1] : string.Empty;
        string caption = sParms.Length > 2 && !string.IsNullOrEmpty(sParms[2]) ? sParms[2] : "IB 3 Script";
        string ret = InputForm.Show(args.Replace("\\n", "\n").Replace("\\t", "\t"), defaultText, caption, icon.HasValue ? (MessageBoxIcon)icon : MessageBoxIcon.None);
        InputForm.UnShow();
        return ret;
        }

    /// <summary>
    /// Only Hand, Question, Exclamation and Asterisk make a sound. Because MessageBoxIcon gives
    /// Error and Stop the value of Hand, Warning that of Exclamation, and Information that of
    /// Asterisk, those names play too. None plays nothing.
    /// </summary>
    private string SoundHandler(string parms, string args)
        {
        MessageBoxIcon? type = !string.IsNullOrEmpty(parms) ? Enum.Parse(typeof(MessageBoxIcon), parms, true) as MessageBoxIcon? : MessageBoxIcon.Asterisk;
        switch(type)
            {
            case MessageBoxIcon.Hand:
                System.Media.SystemSounds.Hand.Play();
                break;
            case MessageBoxIcon.Question:
                System.Media.SystemSounds.Question.Play();
                break;
            case MessageBoxIcon.Exclamation:
                System.Media.SystemSounds.Exclamation.Play();
                break;
            case MessageBoxIcon.Asterisk:
                System.Media.SystemSounds.Asterisk.Play();
                break;
            }
        return true.ToString();
        }

    /// <summary>
    /// Random.Next excludes the upper bound: RANDOM(6) gives 0 to 5, RANDOM(1,7) gives 1 to 6, and
    /// no parms gives 0 to int.MaxValue - 1. A minimum above the maximum throws.
    /// </summary>
    private string RandomHandler(string parms, string args)
        {
        string[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { };
        int rmin = 0, rmax = int.MaxValue;
        if (sParms.Length == 1) rmax = int.Parse(sParms[0]);
        else
            {
            if (sParms.Length > 0) rmin = int.Parse(sParms[0]);
            if (sParms.Length > 1) rmax = int.Parse(sParms[1]);
            }
        return randomizer.Next(rmin, rmax).ToString();
        }

    private string DateHandler(string parms, string args)
        {
        return DateTime.Now.ToString("yyyy-MM-dd");
        }

    private string DCodeHandler(string parms, string args)
        {
        // Two letters: month 1 gives 'A' up to month 12 giving 'L'; a year ending in digit 4 gives
        // 'D'.
        return "" + (char)(DateTime.Now.Month - 1 + 'A') + (char)(DateTime.Now.Year % 10 - 1 + 'A');
        }

    private string TimeHandler(string parms, string args)
        {
        return DateTime.Now.ToString("HH:mm");
        }

    private string SecondsHandler(string parms, string args)
        {
        // Whole seconds since midnight: 01:00:05 gives 3605.
        return ((int)DateTime.Now.TimeOfDay.TotalSeconds).ToString();
        }

    private string PrintLabelHandler(string parms, string args)
        {
        if (PrintLabel != null) return PrintLabel(parms, args);
        else return false.ToString();
        }

    /// <summary>
    /// "EXECUTE(seconds,dir) command" starts the command through the shell and waits 30 seconds by
    /// default. It returns "True" only for exit code 0 within the time. On timeout the process is
    /// killed and the result is "False".
    /// </summary>
    private string ExecuteHandler(string parms, string args)
        {
        // The two empty entries make the missing-parms case fall to the 30-second default and an
        // empty working directory.
        string[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { "", "" };
        int timeout = sParms.Length > 0 && !string.IsNullOrEmpty(sParms[0]) ? int.Parse(sParms[0]) : 30;
        string workDir = sParms.Length > 1 ? sParms[1] : string.Empty;
        using (System.Diagnostics.Process exe = new System.Diagnostics.Process() { StartInfo = new System.Diagnostics.ProcessStartInfo(args) { WorkingDirectory = workDir, UseShellExecute = true } })
            if (exe.Start())
                if (exe.WaitForExit(timeout * 1000)) return (exe.ExitCode == 0 ? true.ToString() : false.ToString());
                else exe.Kill();
        return false.ToString();
        }

    private string FWUpdateHandler(string parms, string args)
        {
        // bool.Parse accepts "true" or "false" in any case; other text throws, and Execute catches
        // it.
        bool force = !string.IsNullOrEmpty(parms) ? bool.Parse(parms) : false;
        return USB_Props.Instance.UpdateFirmware(force).ToString();
        }

    private string FWResetHandler(string parms, string args)
        {
        bool force = !string.IsNullOrEmpty(parms) ? bool.Parse(parms) : false;
        return USB_Props.Instance.FactoryReset(force).ToString();
        }

    /// <summary>
    /// Runs on the UI thread through Invoke. A leading true or false in parms becomes
    /// ImportSettings' first argument.
    /// </summary>
    private string ImportHandler(string parms, string args)
        {
        if(CommandStation.Instance.SolriRo.InvokeRequired)
            return CommandStation.Instance.SolriRo.Invoke((Func<string>)(()=>ImportHandler(parms, args))).ToString();

        string[] sParms = !string.IsNullOrEmpty(parms) ? parms.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { "", "" };
        bool ignore = !string.IsNullOrEmpty(sParms[0]) ? bool.Parse(sParms[0]) : false;
        return CommandStation.Instance.SolriRo.ImportSettings(ignore, args).ToString();
        }

    /// <summary>
    /// Sends a header with parms, the path and the file size, then the file in 32-byte pieces, each
    /// as uppercase hex in brackets. Every piece waits for its echo. A 70-byte file goes as pieces
    /// of 32, 32 and 6.
    /// </summary>
    private string UploadHandler(string parms, string args)
        {
        FileStream stream = new FileStream(args, FileMode.Open);
        BinaryReader reader = new BinaryReader(stream);
        long size = stream.Length, remainder = stream.Length;

        try
            {
            WriteCOMPort(CommandStation.Instance.CommandSet + "U:P:O:" + parms + ":" + args + " " + size.ToString());
            while (remainder > 0)
                {
                byte[] data = reader.ReadBytes(32);
                string hex = string.Empty;
                // Two hex digits per byte, so byte 10 becomes "0A".
                for (int t = 0; t != data.Length; t++) hex += data[t].ToString("X2");
                WriteCOMPort(CommandStation.Instance.CommandSet + "U:P:D [" + hex + "]");
                remainder -= data.Length;
                }
            }
        finally
            {
            // Closed in finally, so a USBError during sending still releases the file before
            // Execute handles the exception.
            reader.Close();
            stream.Close();
            }
        // The closing command is written directly, without waiting for an echo.
        CommandStation.Instance.WriteCOMPort(CommandStation.Instance.CommandSet + "U:P:C", "[DEM]");
        return true.ToString();
        }

    private string DefaultsHandler(string parms, string args)
        {
        return false.ToString();
        }

    /// <summary>
    /// Called on CommandStation's threads, so the queue is locked. Events without an ON handler are
    /// dropped. A paused script is woken so it can take the event at once.
    /// </summary>
    private void EnqueueEvent(OnEvent onEvent)
        {
        if (onHandlers.ContainsKey(onEvent.name))
            {
            lock (onEvents) onEvents.Enqueue(onEvent);
            if (paused) pauseEvent.Set();
            }
        }

    public bool Run()
        {
        paused = false;
        pauseEvent.Set();
        stop = false;
        if (!IsRunning)
            {
            // An empty script starts no thread and returns false.
            if (lines == null || lines.Length == 0) return false;
            messages.Clear();
            CommandStation.Instance.Parse += new CommandStation.ParseEventHandler(Instance_Parse);
            line = 0;
            executerThread = new Thread(new ThreadStart(Execute));
            // Invoke blocks until the UI thread answers with itself, so Run must not be called
            // while the UI thread is blocked.
            executerThread.CurrentUICulture = ((Thread)CommandStation.Instance.SolriRo.Invoke(new Func<Thread>(() => Thread.CurrentThread))).CurrentUICulture;
            executerThread.Start();
            if (Started != null) Started();
            }
        else
            {
            if (Resumed != null) Resumed();
            }
        return executerThread != null ? executerThread.IsAlive : false;
        }

    /// <summary>
    /// Takes effect at the next line boundary. A timeout above 100 ms also triggers garbage
    /// collection.
    /// </summary>
    public void Pause(int timeout = -1)
        {
        if (IsRunning)
            {
            // shake some memory
            if (timeout > 100) { GC.Collect(); GC.Collect(); GC.Collect(); }
            pauseEvent.Reset();
            pauseTimeout = timeout;
            paused = true;
            if (Paused != null) Paused();
            }
        }

    public void Resume()
        {
        if (IsRunning)
            {
            pauseEvent.Set();
            paused = false;
            if (Resumed != null) Resumed();
            }
        }

    /// <summary>
    /// Interrupt wakes the worker out of any wait or sleep with ThreadInterruptedException. The
    /// stop flag ends the loop if the worker is not waiting.
    /// </summary>
    public void Stop()
        {
        Thread thread = executerThread;
        if (thread != null && thread.IsAlive)
            {
            thread.Interrupt();
            stop = true;
            }
        }

    public bool IsRunning
        {
        get { return (executerThread != null) ? executerThread.IsAlive : false; }
        }

    /// <summary>
    /// Replaces $name with the variable's value, and $$EVENT, $$PARMS and $$ARGS with the current
    /// event's fields (nothing when there is none). Unknown names become nothing. With n = 5,
    /// "count $n done" gives "count 5 done".
    /// </summary>
    private string ExpandVars(string input)
        {
        if (string.IsNullOrEmpty(input) || input.IndexOf('$') == -1) return input;
        // Names use letters, digits and underscores, so "$n." stops before the dot.
        Match match = Regex.Match(input, @"\$[\$A-Za-z0-9_]+");
        string expanded = string.Empty;
        int last = 0;
        while (match.Success)
            {
            string vname = match.Value.Substring(1);
            if (match.Index > last) expanded += input.Substring(last, match.Index - last);
            // vname still starts with the second '$', as in "$EVENT".
            if (vname[0] == '$')
                switch (vname)
                    {
                    case "$EVENT":
                        if (eventstack.Count > 0) expanded += eventstack.Peek().name;
                        break;
                    case "$PARMS":
                        if (eventstack.Count > 0) expanded += eventstack.Peek().parms;
                        break;
                    case "$ARGS":
                        if (eventstack.Count > 0) expanded += eventstack.Peek().args;
                        break;
                    }
            else if (vars.ContainsKey(vname)) expanded += vars[vname];
            else if (keywords.ContainsKey(vname)) return expanded + EvalLine(vname + input.Substring(match.Index + match.Length));
            last = match.Index + match.Length;
            match = match.NextMatch();
            }
        if (last < input.Length) expanded += input.Substring(last);
        return expanded;
        }

    /// <summary>
    /// Splits a line into keyword, parms and args and dispatches it, trying keywords first, then
    /// variable names, then labels. "SEND(NOWAIT) X:1" gives token SEND, parms "NOWAIT" and args
    /// "X:1". A line whose start does not match returns "False" without logging.
    /// </summary>
    private string EvalLine(string currentline)
        {
        string result = false.ToString();
        // Parentheses cannot nest: parms ends at the first ')', and the ')' must be followed by
        // whitespace or the end of the line.
        Match match = Regex.Match(currentline, @"^[A-Za-z0-9_]+(\([^\)]*\)(\s+|$)|(:|\s+|$))");
        if (debug) CommandStation.Instance.Log("Script: " + currentline);
        if (match.Success)
            {
            string token = match.Value.Trim();

            int parmStart = token.IndexOf('('), parmEnd = token.IndexOf(')');
            string parms = null;
            string args = currentline.Substring(match.Index + match.Length).Trim();
            if (parmStart != -1 && parmEnd != -1)
                {
                parms = token.Substring(parmStart + 1, parmEnd - parmStart - 1).Trim();
                token = token.Substring(0, parmStart);
                }

            if (debug) CommandStation.Instance.Log("Script: token: [" + token + "]\n        parms: [" + parms + "]\n        args:  [" + args + "]");

            // Always reports lines[line], the script line, even when this call comes from an IF
            // body or from ExpandVars.
            if(ExecuteLine != null) ExecuteLine(line, lines[line]);

            if (keywords.ContainsKey(token))
                {
                // Both parts are expanded just before the call; a null parms stays null.
                result = keywords[token](ExpandVars(parms), ExpandVars(args));
                }
            else if (vars.ContainsKey(token))
                {
                // A line starting with a declared variable's name is treated as "name =
                // expression".
                result = AssignLine(currentline);
                }
            else if (labels.ContainsKey(token))
                {
                if (debug) CommandStation.Instance.Log("Script: Label [" + token + "] encountered on line " + line.ToString() + " (" + labels[token].ToString() + ")");
                result = true.ToString();
                }
            else
                {
                CommandStation.Instance.Log("[DRS] L:ERROR: Unknown script keyword, label or variable: " + token + " at line: " + line.ToString());
                }
            }
        return result;
        }

    /// <summary>
    /// Splits at the first '=' into name and expression, expands both, then evaluates through
    /// AssignHandler. With n = 5, "$n = $n + 1" reaches here as "n = $n + 1", becomes "5 + 1", and
    /// stores "6".
    /// </summary>
    private string AssignLine(string currentline)
        {
        string result = false.ToString();
        if (debug) CommandStation.Instance.Log("Script: " + currentline);
        string[] asgParms = currentline.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (asgParms.Length != 2) CommandStation.Instance.Log("[DRS] L:ERROR: missing '=' in assignment at line: " + line.ToString());
        else
            {
            if (ExecuteLine != null) ExecuteLine(line, lines[line]);
            result = AssignHandler(ExpandVars(asgParms[1].Trim()), ExpandVars(asgParms[0].Trim()));
            }

        return result;
        }

    /// <summary>
    /// Runs on the worker thread. The inner loop steps through lines; the outer loop lets the
    /// script continue after an exception. After each line, at most one queued event is taken and
    /// entered like a GOSUB. When the loops end, everything is torn down.
    /// </summary>
    private void Execute()
        {
        // Set for the whole run and cleared again at the end.
        CommandStation.Instance.NoPrevCheck = true;
        while (!stop)
            {
            try
                {
                while (!stop && line < lines.Length)
                    {
                    if (paused)
                        {
                        if (debug) CommandStation.Instance.Log("Script: pausing(" + pauseTimeout + ")");
                        // Wakes on a signal or after pauseTimeout; either way Resume clears the
                        // pause and raises Resumed.
                        pauseEvent.WaitOne(pauseTimeout);
                        Resume();
                        }
                    else
                        {
                        // A line starting with '#' is skipped without trimming; an indented '#' is
                        // caught after the trim.
                        if (lines[line].Length != 0 && lines[line][0] != '#')
                            {
                            string currentline = lines[line].Trim();
                            if (currentline.Length != 0)
                                {
                                if (currentline[0] == '#')
                                    {
                                    if (debug) CommandStation.Instance.Log("Script: Comment => " + currentline);
                                    }
                                else if (currentline[0] == '$')
                                    {
                                    // A leading '$' marks an assignment; the '$' is removed before
                                    // parsing.
                                    AssignLine(currentline.Substring(1));
                                    }
                                else
                                    {
                                    EvalLine(currentline);
                                    }
                                }
                            }
                        // Done - Move to next line    
                        line++;
                        // Possible handle event
                        if (onEvents.Count > 0)
                            {
                            OnEvent onEvent;
                            lock (onEvents) onEvent = onEvents.Dequeue();
                            if (onHandlers.ContainsKey(onEvent.name))
                                {
                                // Records the current return depth, so the matching RETURN pops
                                // this event.
                                onEvent.returnsp = returnstack.Count;
                                eventstack.Push(onEvent);
                                // The line just run; after RETURN, Execute's increment resumes at
                                // the line that was due next.
                                returnstack.Push(line - 1);
                                // Starts at the line after the ON line; no increment follows
                                // before it runs.
                                line = onHandlers[onEvent.name] + 1;
                                }
                            }
                        // Running past the last line ends the script.
                        if (line == lines.Length) stop = true;
                        }
                    }
                }
            catch (ThreadAbortException)
                {
                stop = true;
                }
            catch (ThreadInterruptedException)
                {
                stop = true;
                }
            catch (Exception ex)
                {
                // The exception's type name, such as USBError or FormatException, can be handled
                // by an ON line with that name. The message arrives in $$ARGS.
                if (onHandlers.ContainsKey(ex.GetType().Name))
                    {
                    EnqueueEvent(new OnEvent() { name = ex.GetType().Name, args = ex.Message });
                    }
                else
                    CommandStation.Instance.Log("[DRS] L:ERROR: " + ex.Message + "\n" + ex.StackTrace);
                // The failing line is abandoned, and the script continues with the next one.
                line++;
                if (line == lines.Length) stop = true;
                }
            }
        // Stop's interrupt may still be pending when it came outside a wait: take it before the waits below
        try { Thread.Sleep(0); } catch (ThreadInterruptedException) { }
        // Nulling the thread makes IsRunning false. Unsubscribing and clearing all tables ends
        // this instance's run.
        executerThread = null;
        CommandStation.Instance.Parse -= new CommandStation.ParseEventHandler(Instance_Parse);
        CommandStation.Instance.PowerChanged -= new CommandStation.PowerEventHandler(Instance_PowerChanged);
        CommandStation.Instance.TurnoutChanged -= new CommandStation.TurnoutEventHandler(Instance_TurnoutChanged);
        CommandStation.Instance.FeedbackChanged -= new CommandStation.FeedbackEventHandler(Instance_FeedbackChanged);
        CommandStation.Instance.ShortChanged -= new CommandStation.ShortEventHandler(Instance_ShortChanged);
        CommandStation.Instance.USBConnected -= new CommandStation.USBConnectEventHandler(Instance_USBConnected);
        CommandStation.Instance.USBDisconnected -= new CommandStation.USBConnectEventHandler(Instance_USBDisconnected);
        keywords.Clear();
        labels.Clear();
        onHandlers.Clear();
        vars.Clear();
        returnstack.Clear();
        eventstack.Clear();
        messages.Clear();
        onEvents.Clear();
        MessageForm.UnShow();

        CommandStation.Instance.Log("[DRS] L:Script terminated");

        // Terminated is raised on the worker thread, not on the UI thread.
        if (Terminated != null) Terminated();
        CommandStation.Instance.NoPrevCheck = false;
        }
    }
}
