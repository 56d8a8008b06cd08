// Stand-in for the FullSerializer core's result types (the library's core is absent; its converters are in src/FullSerializer): ProcessResult and ConvertResult.
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    /// <summary>
    /// The outcome of a (de)serialization step: success or failure plus any messages. Merging two
    /// results fails if either failed; AddMessages only keeps the other's messages (a failed item
    /// inside a collection becomes a warning, not a failure of the whole).
    /// </summary>
    public struct ProcessResult
    {
        private bool _failed;
        private List<string> _messages;

        public static ProcessResult Success => default(ProcessResult);

        public static ProcessResult Warn(string message) { var r = new ProcessResult(); r._messages = new List<string> { message }; return r; }
        public static ProcessResult Fail(string message) { var r = new ProcessResult(); r._failed = true; r._messages = new List<string> { message }; return r; }

        public bool Failed => _failed;
        public bool Succeeded => !_failed;
        public IEnumerable<string> Messages => _messages ?? (IEnumerable<string>)Array.Empty<string>();
        public string FormattedMessages => _messages == null ? string.Empty : string.Join(",\n", _messages);

        /// <summary>Keeps the other result's messages without taking on its failure.</summary>
        public void AddMessages(ProcessResult other)
        {
            if (other._messages == null || other._messages.Count == 0) return;
            var list = new List<string>(_messages ?? new List<string>()); // copy: structs may share a list
            list.AddRange(other._messages);
            _messages = list;
        }

        public static ProcessResult Merge(ProcessResult a, ProcessResult b)
        {
            ProcessResult r = a;
            r.AddMessages(b);
            r._failed = a._failed || b._failed;
            return r;
        }
        public static ProcessResult operator +(ProcessResult a, ProcessResult b) { return Merge(a, b); }

        /// <summary>Throws when the result failed; warnings pass.</summary>
        public ProcessResult AssertSuccess()
        {
            if (_failed) throw AsException;
            return this;
        }

        public Exception AsException
        {
            get
            {
                if (!_failed) throw new InvalidOperationException("Only a failed result can be converted to an exception");
                return new Exception(FormattedMessages);
            }
        }

        public override string ToString() { return (_failed ? "Failed: " : "Success") + (_messages == null ? "" : " " + FormattedMessages); }
    }

    /// <summary>
    /// The result type of the direct (field-by-field) converters, ConverterBase&lt;T&gt;. Same
    /// meaning as ProcessResult, into which it converts both ways.
    /// </summary>
    public struct ConvertResult
    {
        internal ProcessResult Inner;

        public static ConvertResult Success => default(ConvertResult);
        public static ConvertResult Fail(string message) { return ProcessResult.Fail(message); }
        public bool Failed => Inner.Failed;

        public static ConvertResult Merge(ConvertResult a, ConvertResult b) { return ProcessResult.Merge(a.Inner, b.Inner); }
        public static ConvertResult operator +(ConvertResult a, ConvertResult b) { return Merge(a, b); }

        public static implicit operator ConvertResult(ProcessResult r) { return new ConvertResult { Inner = r }; }
        public static implicit operator ProcessResult(ConvertResult r) { return r.Inner; }
        public override string ToString() { return Inner.ToString(); }
    }
}
