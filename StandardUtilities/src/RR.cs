using System;
using System.Net.Http;
using StandardPure;

namespace StandardUtilities
{
    /// <summary>
    /// Result of an operation: a text, an error flag, and optionally a value (tag), its JSON text
    /// and the HTTP response it came from. By convention a null RR means success without text
    /// ("returns null or an RR with the message"); use RRHelper (IsOk, IsNotOk, GetText, GetTag)
    /// which accept null.
    /// </summary>
    public class RR
    {
        public string Text { get; set; }
        public bool IsError { get; set; }
        public object Tag { get; set; }
        public string TagJson { get; set; }
        public HttpResponseMessage HttpResponseMessage { get; set; }

        public RR()
        {
        }

        public RR(bool isError)
        {
            IsError = isError;
        }

        /// <summary>
        /// Without isError, a result with a text is an error (new RR("Order is not set!")) and
        /// one without text is not. An error text is written to the info trace unless skipLog
        /// (texts meant only for the screen).
        /// </summary>
        public RR(string text = null, bool? isError = null, object tag = null, string tagJson = null, HttpResponseMessage httpResponseMessage = null, bool skipLog = false)
        {
            Text = text;
            IsError = isError ?? text != null;
            Tag = tag;
            TagJson = tagJson;
            HttpResponseMessage = httpResponseMessage;
            if (IsError && !skipLog && text != null)
            {
                TraceHelper.Info(text, typeof(RR));
            }
        }

        /// <summary>
        /// An error result with the exception's message as text and the exception as tag (not
        /// traced again: the catch that makes it traces the exception).
        /// </summary>
        public RR(Exception ex)
            : this(ex?.Message, true, ex, skipLog: true)
        {
        }
    }

    /// <summary>
    /// An RR that carries a typed result (Entity) beside its text and error flag.
    /// </summary>
    public class RR_Entity<T> : RR
    {
        public T Entity { get; set; }

        public RR_Entity(T entity, string text = null, bool isError = false)
            : base(text, isError, entity)
        {
            Entity = entity;
        }
    }

    /// <summary>
    /// Carries an RR to an event handler.
    /// </summary>
    public class RREventArgs : EventArgs
    {
        public RR rr;

        public RREventArgs(string text, bool isError = false, object tag = null)
        {
            rr = new RR(text, isError, tag, skipLog: true);
        }
    }
}
