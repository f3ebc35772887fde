/*
 * Keeps a log of events as XML fragments, one event element per line, in a current file and one
 * archive file in a private data store directory. Initialize checks and repairs both files with
 * ParseEventsFromFile, which also restores the last id, the event count and the oldest-event time,
 * then starts a writer thread. Add only queues events; the writer peeks at each one, appends it to
 * the current file and dequeues it only after the write succeeds. When retention or, on one board
 * type, a size limit is reached, ArchiveEvents makes the current file the new archive. Query reads
 * the archive, then the current file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Transactions;
using System.Xml.Linq;
using TxF;
using Ion.Framework;
using Ion.Framework.Data;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using System.IO;

namespace Ion.Services.Core.Data
{
    #region EventRecorderData

    [Serializable, XmlDataProvider("EventRecorderData.xml", "")]
    public sealed class EventRecorderData : IDisposable
    {
        /// <summary>
        /// Shared by Initialize, Add, Query, ArchiveEvents and the writer thread's queue calls.
        /// </summary>
        private Object m_LockObject = new object();

        /// <summary>
        /// Identifies the private data store directory that holds both files.
        /// </summary>
        private Guid m_RecorderStoreGuid = new Guid("3D5B2743-5CF6-4b69-9231-5B4C0E5B4E5C");
        private DirectoryInfo m_RecorderStore;
        private string m_DatabaseFilePath;
        private string m_DatabaseFileArchivePath;
        private const string c_DatabaseFileName = "EventRecorderData.xml";
        private const string c_DatabaseFileNameArchive = "EventRecorderData.archive";
        /// <summary>
        /// Filled by Add and drained by the writer thread; an event stays at the head until it has
        /// been written.
        /// </summary>
        private SampleBlockingQueue<EventManagerArgs> m_EventQueue = new SampleBlockingQueue<EventManagerArgs>(5);
		/// <summary>
		/// -1 means no writer thread is running; Dispose checks it before stopping the thread.
		/// </summary>
		private int m_WriteEventsToFileThreadId = -1;
        private bool m_StopWriteEventsToFile = true;
        private RetentionType m_RetentionType = RetentionType.records;
        /// <summary>
        /// With records retention, this is the largest number of events the current file holds
        /// before it is archived. With days retention, it is the age, in whole days, of the oldest
        /// event that triggers archiving.
        /// </summary>
        private int m_Retention = 100;
        /// <summary>
        /// Counts events in the current file only; Initialize recounts them from that file, and
        /// each archive resets the count to 0.
        /// </summary>
        private int m_CurrentNbRecordedEvents = 0;
        /// <summary>
        /// Id of the last written event. It starts at -1, so an empty store gives its first event
        /// id 0. Parsing carries it across the archive and current files so that ids keep rising.
        /// </summary>
        private long m_LastId = -1;
        /// <summary>
        /// MinValue means unknown, which turns off the days-based archive check until an event is
        /// written or parsed.
        /// </summary>
        private DateTime m_OldestEvent = DateTime.MinValue;
        /// <summary>
        /// Latest position from the GPS manager, written with each event; null until one arrives.
        /// </summary>
        private IGpsPosition m_LastPosition;
        private bool m_IsInitialized = false;

        public EventRecorderData()
        {

        }

        /// <summary>
        /// Runs once until Dispose; a second call returns true at once. Whenever it returns, it
        /// returns true: failures while reading or repairing the files are logged and the writer
        /// thread starts anyway.
        /// </summary>
        public bool Initialize()
        {
            if (m_IsInitialized)
                return true;

            // Register client for the GPS manager
            try
            {
                // A GPS manager failure is ignored, so events are then recorded without a gps
                // attribute.
                GpsManager.GetInstance().OnNewGpsPosition += OnGpsDataUpdate;
            }
            catch
            {
            }

            lock (m_LockObject)
            {
                m_RecorderStore = EnvironmentInfo.GetPrivateDataStoreDirectory(m_RecorderStoreGuid, true);
                m_DatabaseFilePath = Path.Combine(m_RecorderStore.FullName, c_DatabaseFileName);

                m_DatabaseFileArchivePath = Path.Combine(m_RecorderStore.FullName, c_DatabaseFileNameArchive);

                try
                {
                    // Set by ParseEventsFromFile when it sees a gap in the ids.
                    bool missingEvents = false;

                    // Check for any events in the archive file
                    if (File.Exists(m_DatabaseFileArchivePath))
                    {
                        try
                        {
                            StringBuilder eventString = new StringBuilder();

                            // A true result means the file had structural errors, so it is
                            // replaced by the rebuilt text, which keeps only complete events.
                            // Except on the board type checked below, the original is first moved
                            // to a .bak file, replacing any older backup.
                            if (ParseEventsFromFile(m_DatabaseFileArchivePath, eventString, ref missingEvents))
                            {
                                IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "An error has been found when parsing the recorded events. The recorded event database will be recreated");
                                // We don't want to reset the ION-E database
                                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.eBoardInfoBoardException) != BoardInfoBoardType.eBoardInfoBoardTypeNEON100)
                                {
                                    string backupFilePath = m_DatabaseFileArchivePath + ".bak";
                                    if (File.Exists(backupFilePath))
                                        File.Delete(backupFilePath);

                                    File.Move(m_DatabaseFileArchivePath, backupFilePath);
                                }
                                File.WriteAllText(m_DatabaseFileArchivePath, eventString.ToString());
                            }

                            if (missingEvents)
                            {
                                IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "Missing events has been found when parsing the recorded events.");
                            }
                        }
                        catch (Exception e)
                        {
                            IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, e);
                            IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "Failed to load the Event Recorder database archive. The database will be backup.");
                            // Any exception while reading or repairing renames the archive with a
                            // local-time stamp and a .corrupt suffix. No new archive is created
                            // here; ArchiveEvents makes the next one.
                            File.Move(m_DatabaseFileArchivePath, m_DatabaseFileArchivePath + "." + DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss") + ".corrupt");
                        }
                    }

                    // Read Event Recorder Database, parse it and recompute the event counter
                    m_CurrentNbRecordedEvents = 0;
                    // The count was raised while parsing the archive, so it is cleared just above
                    // before the current file is parsed. m_LastId is not cleared, so ids continue
                    // after the archive's. A complete event in the current file replaces the
                    // oldest time taken from the archive.
                    if (TransactedFile.Exists(m_DatabaseFilePath))
                    {
                        try
                        {
                            StringBuilder eventString = new StringBuilder();
                            missingEvents = false;
                            // Cleared so the warning below reflects the current file only.
                            if (ParseEventsFromFile(m_DatabaseFilePath, eventString, ref missingEvents))
                            {
                                IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "An error has been found when parsing the recorded events. The recorded event database will be recreated");
                                // We don't want to reset the ION-E database
                                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.eBoardInfoBoardException) != BoardInfoBoardType.eBoardInfoBoardTypeNEON100)
                                {
                                    string backupFilePath = m_DatabaseFilePath + ".bak";
                                    if (File.Exists(backupFilePath))
                                        File.Delete(backupFilePath);

                                    File.Move(m_DatabaseFilePath, backupFilePath);
                                }

                                // Written through TransactedFile with CreateAlways so that the
                                // rebuilt content replaces the file.
                                using (StreamWriter writer = new StreamWriter(TransactedFile.CreateFileStream(m_DatabaseFilePath, TransactedFile.CreationOption.CreateAlways)))
                                    writer.Write(eventString.ToString());
                            }

                            if (missingEvents)
                            {
                                IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "Missing events has been found when parsing the recorded events.");
                            }
                        }
                        catch (Exception e)
                        {
                            IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, e);
                            IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "Failed to load the Event Recorder database. The database will be backup and a new one will be created.");
                            // The damaged current file is renamed as .corrupt and an empty one is
                            // created, so appending can resume on a fresh file.
                            File.Move(m_DatabaseFilePath, m_DatabaseFilePath + "." + DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss") + ".corrupt");
                            using (StreamWriter writer = new StreamWriter(TransactedFile.CreateFileStream(m_DatabaseFilePath, TransactedFile.CreationOption.CreateAlways)))
                                writer.Close();
                        }
                    }
                    else
                    {
                        // No current file yet: create an empty one.
                        using (StreamWriter writer = new StreamWriter(TransactedFile.CreateFileStream(m_DatabaseFilePath, TransactedFile.CreationOption.CreateAlways)))
                            writer.Close();
                    }
                }
                catch (Exception e)
                {
                    IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, e);
                }

                // Start the event manager writer thread
                m_StopWriteEventsToFile = false;
                m_WriteEventsToFileThreadId = ThreadManager.GetInstance().CreateThread("WriteEventsToFile", WriteEventsToFile, true, null);
            }

            m_IsInitialized = true;
            return true;
        }

        /// <summary>
        /// Read by the writer thread before each event, so a new value applies from the next write.
        /// </summary>
        public int Retention
        {
            get
            {
                return m_Retention;
            }
            set
            {
                m_Retention = value;
            }
        }

        /// <summary>
        /// Chooses whether Retention counts events or days; it is also read for each event.
        /// </summary>
        public RetentionType RetentionType
        {
            get
            {
                return m_RetentionType;
            }
            set
            {
                m_RetentionType = value;
            }
        }

        /// <summary>
        /// Sets the stop flag, which the writer loop checks on every pass, then asks the thread
        /// manager to stop the thread, passing 1000. Clearing m_IsInitialized at the end lets
        /// Initialize run again.
        /// </summary>
        public void Dispose()
        {
            if (m_WriteEventsToFileThreadId != -1)
            {
                m_StopWriteEventsToFile = true;
                ThreadManager.GetInstance().StopThread(m_WriteEventsToFileThreadId, 1000);
                m_WriteEventsToFileThreadId = -1;
            }

            // Remove client for the GPS manager
            try
            {
                GpsManager.GetInstance().OnNewGpsPosition -= OnGpsDataUpdate;
            }
            catch
            {
            }

            m_IsInitialized = false;
        }

        /// <summary>
        /// A non EventManagerArgs argument is not queued and false is returned.
        /// </summary>
        public bool Add(string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;
            if (args == null)
                return false;

            // Enqueue the event manager arguments
            lock (m_LockObject)
            {
                // Only queued here; the writer thread started by Initialize does the writing, so
                // nothing is written before Initialize.
                m_EventQueue.Enqueue(args);
            }

			return true;
		}

		/// <summary>
		/// Runs the XPath query against the archive, then the current file, so older events come
		/// first. Because this is an iterator, it takes the lock only when enumeration starts and
		/// holds it until the enumeration ends or is disposed, which blocks Add and the writer
		/// thread's queue calls meanwhile.
		/// </summary>
		public IEnumerable<XElement> Query(string xpath)
		{
			lock (m_LockObject)
			{
                if (File.Exists(m_DatabaseFileArchivePath))
                {
                    foreach (XElement element in XmlFragmentXPathReader.Query(m_DatabaseFileArchivePath, xpath))
                        yield return element;
                }

                if (TransactedFile.Exists(m_DatabaseFilePath))
                {
                    foreach (XElement element in XmlFragmentXPathReader.Query(m_DatabaseFilePath, xpath))
				        yield return element;
                }
			}
		}

		public IEnumerable<XElement> Query(string topic, DateTime startDate, DateTime endDate)
		{
			string xpath = null;
			if (topic == "*")
			{
                xpath = string.Format("/event[@ticks >= {0} and @ticks <= {1}]", startDate.Ticks, endDate.Ticks);
			}
			else
			{
                xpath = string.Format("/event[@ticks >= {0} and @ticks <= {1} and @topic={2}]", startDate.Ticks, endDate.Ticks, ToXPathLiteral(topic));
			}

			// This lock is released as soon as the lazy iterator is returned; the reading of the
			// files is guarded by the lock inside Query(xpath).
			lock (m_LockObject)
			{
                return Query(xpath);
			}
		}

        #region Private Methods

        /// <summary>
        /// Quotes a value as an XPath string literal. It uses single quotes unless the value holds
        /// one, and double quotes in that case. When the value holds both, it builds a concat()
        /// that inserts each single quote as a double-quoted piece. For example, it's becomes
        /// "it's" and a'b"c becomes concat('a',"'",'b"c'). Null gives an empty literal.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                return "''";

            if (!value.Contains("'"))
                return "'" + value + "'";

            if (!value.Contains("\""))
                return "\"" + value + "\"";

            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Writer loop that runs until m_StopWriteEventsToFile is set. Each pass peeks at the head
        /// of the queue, archives if retention is reached, writes the event and only then dequeues
        /// it, so a failed write leaves the event queued for the next pass.
        /// </summary>
        private void WriteEventsToFile()
        {
            while (!m_StopWriteEventsToFile)
            {
                try
                {
                    EventManagerArgs args = null;

                    // Try to get an event in the queue
                    lock (m_LockObject)
                    {
                        // Peeks without removing, so the event is not lost if writing fails; a
                        // null result skips the write for this pass.
                        args = m_EventQueue.PeekBlock(200);
                    }

                    if (args != null)
                    {
                        // Archive event file
                        if (m_RetentionType == RetentionType.records)
                        {
                            // Example with Retention 100: after 100 writes the count is 100, so
                            // the 101st event first moves those 100 events to the archive and then
                            // becomes the first event of a fresh file.
                            if (m_CurrentNbRecordedEvents >= m_Retention)
                                ArchiveEvents();
                        }
                        else if (m_RetentionType == RetentionType.days)
                        {
                            // Compares the whole days between now and the oldest event. With
                            // Retention 7, an oldest event 7 days and 2 hours old triggers
                            // archiving, and the oldest time is then reset to now.
                            if (m_OldestEvent != DateTime.MinValue && DateTime.Now.Subtract(m_OldestEvent).Days >= m_Retention)
                            {
                                ArchiveEvents();
                                m_OldestEvent = DateTime.Now;
                            }
                        }

                        try
                        {
                            // The id is m_LastId + 1, which is committed only after the append
                            // succeeds, so a retried event keeps the same id.
                            XElement eventNode = new XElement("event",
                                new XAttribute("id", (m_LastId + 1).ToString()),
                                new XAttribute("timestamp", args.Timestamp.ToString(CultureInfo.InvariantCulture)),
                                new XAttribute("ticks", args.Timestamp.Ticks.ToString()),
                                new XAttribute("topic", args.TopicName),
                                new XAttribute("source", args.Source));

                            // Is there a gps position
                            if (m_LastPosition != null)
                            {
                                // Latitude and longitude with six decimals each, formatted with
                                // the current culture.
                                eventNode.Add(new XAttribute("gps", String.Format("({0:F6}, {1:F6})", m_LastPosition.Latitude, m_LastPosition.Longitude)));
                            }

                            foreach (KeyValuePair<string, object> parameter in args.Args)
                            {
                                // Each argument becomes a child element; null values are written
                                // as empty text.
                                eventNode.Add(new XElement("argument",
                                    new XAttribute("name", parameter.Key),
                                    StringUtility.ToXml(parameter.Value != null ? parameter.Value.ToString() : string.Empty)
                                    ));
                            }

                            // Add this event to the file
                            FileTxF.AppendTextToFile(m_DatabaseFilePath, Encoding.UTF8.GetBytes(string.Format("{0}\r\n", eventNode.ToString())));

                            lock (m_LockObject)
                            {
                                // Removed from the queue only now that it is in the file.
                                m_EventQueue.Dequeue();
                            }

                            m_LastId++;
                            m_CurrentNbRecordedEvents++;
                            // Starts the days-retention clock at the first write when no oldest
                            // time was parsed.
                            if (m_OldestEvent == DateTime.MinValue)
                                m_OldestEvent = DateTime.Now;

                            // Write archive if the file is bigger than 35 MB
                            if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.eBoardInfoBoardException) == BoardInfoBoardType.eBoardInfoBoardTypeNEON100 && new FileInfo(m_DatabaseFilePath).Length > 35 * 1024 * 1024)
                            {// 35 * 1024 * 1024 = 36 700 160
                                // Archive the current Data
                                try
                                {
                                    // Only on the board type checked above, a current file over 35
                                    // MB is archived after the write, whatever the retention
                                    // settings.
                                    ArchiveEvents();
                                    IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelWarning, "Archive the events because the file goes over 35 MB");
                                }
                                catch (Exception e)
                                {
                                    IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, e);
                                }
                            }
                        }
                        catch (Exception) 
                        {
                            IonLogger.GetInstance().Log(TraceModule.eTraceModuleServices, TraceLevel.eTraceLevelError, "Error writing event: {0} - topic: {1} - source: {2} - timestamp: {3}", m_LastId + 1, args.TopicName, args.Source, args.Timestamp.ToString(CultureInfo.InvariantCulture));
                            // The event stays queued, so the loop retries it after this pause.
                            System.Threading.Thread.Sleep(100);
                        }
                    }

                    // Yields the processor between passes.
                    System.Threading.Thread.Sleep(0);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Inside one transaction scope, deletes the old archive, moves the current file onto the
        /// archive name, creates an empty current file and resets the count. Only one archive
        /// generation is kept, so each call discards the events archived before.
        /// </summary>
        private void ArchiveEvents()
        {
            lock (m_LockObject)
            {
                // These are the same paths that Initialize stored in m_DatabaseFilePath and
                // m_DatabaseFileArchivePath.
                string sourceFile = Path.Combine(m_RecorderStore.FullName, c_DatabaseFileName);
                string destFile = Path.Combine(m_RecorderStore.FullName, c_DatabaseFileNameArchive);

                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Rewrite the Recorded events
                    if (File.Exists(destFile))
                        FileTxF.Delete(destFile);

                    FileTxF.MoveFile(sourceFile, destFile);

                    using (TransactedFile.CreateFileStream(m_DatabaseFilePath, TransactedFile.CreationOption.CreateAlways))
                        ;
                    m_CurrentNbRecordedEvents = 0;
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Scans the file byte by byte with a three-state machine and appends each complete event
        /// to eventString, one per line, with its id renumbered where needed. Returns true when it
        /// meets NUL bytes or broken or misplaced tags; the caller then writes eventString back
        /// over the file. Gaps in the ids set missingEvents instead. It also updates m_LastId,
        /// m_CurrentNbRecordedEvents and m_OldestEvent from the events it keeps.
        /// </summary>
        private bool ParseEventsFromFile(string filename, StringBuilder eventString, ref bool missingEvents)
        {
            byte[] fileContent = File.ReadAllBytes(filename);
            bool hasError = false;
            bool isOldestEvent = true;
            StringBuilder _buffer = new StringBuilder();
            StringBuilder _bufferId = new StringBuilder();
            // In start_event the parser is outside an event and drops bytes. In end_id it reads
            // the id digits into _bufferId. In end_event it copies the rest of the element into
            // _buffer.
            ParsingState state = ParsingState.start_event;

            for (int i = 0; i < fileContent.Length; i++)
            {
                //Check the char by skipping the NUL byte
                if (fileContent[i] == 0x00)
                {
                    // A NUL byte is dropped and marks the file as damaged, so the file is
                    // rewritten without it.
                    hasError = true;
                    continue;
                }

                // Each byte is taken as one character; the result is decoded as UTF-8 at the end.
                char _char = (char)fileContent[i];

                switch (_char)
                {
                    case '/':
                        // A self-closing "/>" ends an event only in end_event; anywhere else the
                        // partial event is abandoned.
                        if (fileContent[i + 1] == '>')
                        {
                            if (state == ParsingState.end_event)
                            {
                                for (int j = i; j < i + 2; j++)
                                    _buffer.Append((char)fileContent[j]);

                                eventString.AppendLine(_buffer.ToString());
                                // Skips the '>' already copied.
                                i += 1;
                                state = ParsingState.start_event;
                            }
                            else
                            {
                                state = ParsingState.start_event;
                                hasError = true;
                                continue;
                            }
                        }
                        else
                            _buffer.Append((char)fileContent[i]);
                        break;
                    case '"':
                        // This is the quote that closes the id value.
                        if (state == ParsingState.end_id)
                        {
                            long id = 0;
                            if (long.TryParse(_bufferId.ToString(), out id))
                            {
                                // Renumber an id lower than the last one, flag a gap in the ids
                                if (m_LastId > 0 && m_LastId + 1 != id)
                                {
                                    // Example: with m_LastId 10, id 7 is rewritten as 11, while id
                                    // 14 is kept and sets missingEvents. With m_LastId 0 or -1, no
                                    // check is made.
                                    if (id < m_LastId)
                                        id = m_LastId + 1;
                                    else
                                        missingEvents = true;
                                }

                                _buffer.Append(id.ToString());
                                _buffer.Append((char)fileContent[i]);
                                m_LastId = id;
                                state = ParsingState.end_event;
                            }
                            else
                            {
                                // A non-numeric id abandons the event and flags an error.
                                state = ParsingState.start_event;
                                hasError = true;
                            }
                        }
                        else
                            _buffer.Append((char)fileContent[i]);
                        break;
                    case '<':
                        // Opening tag: the bytes from here must read <event id=" with the space
                        // assumed at i + 6, because only i + 7 onward is checked.
                        if (fileContent[i + 1] == 'e' && fileContent[i + 2] == 'v' && fileContent[i + 3] == 'e' && fileContent[i + 4] == 'n' && fileContent[i + 5] == 't')
                        {
                            _buffer.Remove(0, _buffer.Length);
                            _bufferId.Remove(0, _bufferId.Length);

                            //Check if it has beginning line
                            if (state != ParsingState.start_event)
                            {
                                // An earlier event was never closed; it is dropped, since the
                                // buffers were just cleared, and the file is flagged.
                                state = ParsingState.start_event;
                                hasError = true;
                            }

                            if (fileContent[i + 7] == 'i' && fileContent[i + 8] == 'd' && fileContent[i + 9] == '=' && fileContent[i + 10] == '"')
                            {   
                                for (int j = i; j < i + 11; j++)
                                    _buffer.Append((char)fileContent[j]);

                                // Jumps past the 11 bytes already copied; the loop's i++ then
                                // moves to the first id digit.
                                i += 10;
                                state = ParsingState.end_id;
                            }
                            else
                            {
                                //Error
                                state = ParsingState.start_event;
                                hasError = true;
                            }
                        }
                        else if (fileContent[i + 1] == '/' && fileContent[i + 2] == 'e' && fileContent[i + 3] == 'v' && fileContent[i + 4] == 'e' && fileContent[i + 5] == 'n' && fileContent[i + 6] == 't')
                        {
                            //Check if it has beginning line
                            if (state != ParsingState.end_event)
                            {
                                state = ParsingState.start_event;
                                hasError = true;
                            }
                            else
                            {
                                // Copies the 8 bytes of </event> and emits the finished line.
                                for (int j = i; j < i + 8; j++)
                                    _buffer.Append((char)fileContent[j]);

                                string eventLine = _buffer.ToString();

                                // If it is the oldest event, add it in the parameters
                                if (isOldestEvent)
                                {
                                    // Takes the ticks value as token 7 after splitting on spaces,
                                    // '=' and quotes. The tokens are <event, id, the id,
                                    // timestamp, the date part, the time part, ticks and then the
                                    // value, so this relies on the invariant timestamp holding
                                    // exactly one space.
                                    long oldestEventTicks = Convert.ToInt64(eventLine.Split(new char[] { ' ', '=', '"' }, StringSplitOptions.RemoveEmptyEntries)[7]);
                                    m_OldestEvent = new DateTime(oldestEventTicks);
                                    isOldestEvent = false;
                                }

                                eventString.AppendLine(eventLine);
                                // Only complete events are counted.
                                m_CurrentNbRecordedEvents++;
                                // Skips the rest of </event>; the loop's i++ lands after the '>'.
                                i += 7;
                                state = ParsingState.start_event;
                            }
                        }
                        else
                        {
                            // Any other '<' is ordinary content.
                            _buffer.Append((char)fileContent[i]);
                        }
                        break;
                    default:
                        // In end_id every other byte is an id character and stays out of _buffer,
                        // because the id is appended only after renumbering.
                        if (state == ParsingState.end_id)
                            _bufferId.Append((char)fileContent[i]);

                        switch (state)
                        {
                            case ParsingState.start_event:
                            case ParsingState.end_id:
                                break;
                            default:
                                _buffer.Append((char)fileContent[i]);
                                break;
                        }
                        break;
                }
            }

            // The text was rebuilt one byte per character; decode it back as UTF-8.
            string rawEvents = eventString.ToString();
            // Every character is an original byte, an ASCII digit or a line break added here, so
            // casting back to byte loses nothing before UTF-8 decoding.
            byte[] eventBytes = new byte[rawEvents.Length];
            for (int k = 0; k < rawEvents.Length; k++)
                eventBytes[k] = (byte)rawEvents[k];
            eventString.Length = 0;
            eventString.Append(Encoding.UTF8.GetString(eventBytes, 0, eventBytes.Length));

            return hasError;
        }

        /// <summary>
        /// Called by the GPS manager; the writer thread only reads this reference, so each event
        /// gets whichever position was set last.
        /// </summary>
        private void OnGpsDataUpdate(IGpsPosition Position)
        {
            m_LastPosition = Position;
        }

        #endregion
    }

    #endregion
}
